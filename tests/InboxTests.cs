using System;
using System.IO;
using System.Linq;
using System.Xml;
using TORRIFEN.DAO.GameServer;
using TORRIFEN.Scripts.Utility;
using UnityEngine;
using Xunit;

public class InboxTests : EngineTest
{
	public InboxTests()
	{
		Boot();
	}

	/// <summary>An inbox row as the inbox list makes it from its prefab.</summary>
	private static T Row<T>() where T : Component
	{
		// The prefab path is built from the component's type name, so each entry type needs a
		// prefab under Prefabs/Entries with the same name.
		GameObject row = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Entries/" + typeof(T).Name, typeof(GameObject)));
		T entry = row.GetComponent<T>();
		// The row is activated so its Unity callbacks run on later frames, as the timer checks
		// below need.
		row.SetActive(true);
		return entry;
	}

	[Fact]
	public void RowsShowTheMessageAgeAndTimeLeftAndReportExpiryOnce()
	{
		InboxEntry gift = Row<InboxEntry>();
		// An age of 5.5 minutes shows as "5 minutes ago", so the age is cut down to whole minutes.
		gift.SetMessage(new InboxMessage(new ItemInboxRepositoryData.Item { GameEntityId = Guid.NewGuid(), Created = DateTime.UtcNow.AddMinutes(-5.5), ShortMsg = "A gift from player2" }), false);
		InboxEntry notice = Row<InboxEntry>();
		int expiries = 0;
		notice.OnInboxMessageExpired += entry => expiries++;
		// The half units keep each displayed whole value from dropping during the frame: 26.5
		// hours shows as "26 hours ago", and 2 hours 5.5 minutes shows as "2H 5m".
		notice.SetMessage(new InboxMessage { receiveDate = DateTime.UtcNow.AddHours(-26.5), expireDate = DateTime.UtcNow.AddHours(2).AddMinutes(5.5) }, true);
		// One frame is needed before the labels are filled.
		EngineLoop.Frame();

		Assert.Equal(new[] { "A gift from player2", "5 minutes ago" }, new[] { gift.labelTitle.text, gift.labelTimeReceived.text });
		Assert.False(gift.labelTimeLeft.gameObject.activeSelf);
		Assert.Equal(new[] { "You have a message", "26 hours ago", "2H 5m" }, new[] { notice.labelTitle.text, notice.labelTimeReceived.text, notice.labelTimeLeft.text });

		// 90.5 seconds shows as "1m 30s", which shows the time-left label is refreshed on later
		// frames.
		notice.inboxMessage.expireDate = DateTime.UtcNow.AddSeconds(90.5);
		EngineLoop.Frame();
		Assert.Equal("1m 30s", notice.labelTimeLeft.text);
		notice.inboxMessage.expireDate = DateTime.UtcNow.AddSeconds(-1);
		// Several frames pass after expiry, yet the expired event must fire only once.
		EngineLoop.Frames(3);
		Assert.Equal("Expired", notice.labelTimeLeft.text);
		Assert.True(notice.isExpired);
		Assert.Equal(1, expiries);
	}

	[Fact]
	public void TheMainMenuCountsPlayer1sTwoWaitingItemsAndTheFooterShowsMail()
	{
		// Marking this progression step complete before login is part of the setup for the
		// footer's daily-bonus notification that the wait below requires.
		PlayerProgression.SetCompleted(PlayerPrefsKey.SawBonusBlip);
		// The request count is taken before login, so only this login's GetItemInbox request
		// satisfies the wait.
		int since = StandIns.GameServer.received.Count;
		FrontEndCommand.SetLogin("player1", "golf123");
		RunUntil(() => Operations(since).Contains("GetItemInbox") && Find<TopFooterNavPanel>() != null && Find<TopFooterNavPanel>().dailyBonusNotification.activeSelf);
		Assert.Equal(2, ItemInboxRepositoryManager.GetInboxMailCount());
	}

	[Fact]
	public void EntitiesOfAListAreParsedWithTheirComponentsAndShownAsDetails()
	{
		Guid packId = Guid.NewGuid();
		string xml = "<Items>"
			+ "<e gameEntityId=\"" + packId + "\" componentsBitField=\"13\" gameEntityFamilyId=\"7\"><components>"
			+ "<ItemInboxStorePackComponent count=\"3\" packColor=\"Gold\" />"
			+ "<ItemInboxTransactionComponent description=\"not flagged\"><note /></ItemInboxTransactionComponent>"
			+ "<ItemInboxGiftReceivedComponent gameObjectId=\"ball_pack_sale\" personalMessage=\"Enjoy\"><from userName=\"player2\" experienceLevel=\"4\" /></ItemInboxGiftReceivedComponent>"
			+ "<ItemInboxPromotionEarnedComponent exists=\"true\"><promotion name=\"p4\" items=\"a,b\"><detailedItems><e><gameObjects><e id=\"a\" /><e id=\"b\" /></gameObjects></e></detailedItems></promotion></ItemInboxPromotionEarnedComponent>"
			+ "</components><mainComponent created=\"2024-05-01T10:00:00\" expires=\"2024-05-08T10:00:00\" subject=\"Weekly pack\" /></e>"
			+ "<e gameEntityId=\"" + Guid.NewGuid() + "\" componentsBitField=\"0\" gameEntityFamilyId=\"7\"><components /><mainComponent created=\"2024-05-02T10:00:00\" subject=\"Welcome\" /></e>"
			+ "</Items>";
		XmlReader reader = XmlReader.Create(new StringReader(xml));
		// The reader must be positioned on an entity element before ParseServerGameEntity is
		// called.
		reader.ReadToFollowing("e");
		ItemInboxServerGameEntity pack = (ItemInboxServerGameEntity)ServerGameEntityHelper.ParseServerGameEntity(reader);
		// The first entity contains nested e elements, so this lands on the second top-level
		// entity only if parsing consumed the whole first element. The "Welcome" check confirms it
		// did.
		reader.ReadToFollowing("e");
		ServerGameEntity welcome = ServerGameEntityHelper.ParseServerGameEntity(reader);

		Assert.Equal(packId, pack.id);
		// The transaction component is in the XML but not among the expected keys, and the kept
		// components are listed in document order.
		Assert.Equal(new[] { "ItemInboxStorePackComponent", "ItemInboxGiftReceivedComponent", "ItemInboxPromotionEarnedComponent" }, pack.components.Keys);
		Assert.Equal("player2", ((ItemInboxGiftReceivedComponentData)pack.components["ItemInboxGiftReceivedComponent"]).From.UserName);
		Promotion promotion = ((ItemInboxPromotionEarnedComponentData)pack.components["ItemInboxPromotionEarnedComponent"]).Promotion;
		Assert.Equal(new[] { "a", "b" }, promotion.DetailedItems.Single().GameObjects.Select(o => o.Id));
		ItemInboxMainComponentData main = (ItemInboxMainComponentData)pack.mainComponentData;
		// Expires is nullable, and the second entity's mainComponent leaves it out.
		Assert.Equal(("Weekly pack", new DateTime(2024, 5, 8, 10, 0, 0)), (main.Subject, main.Expires.Value));
		Assert.Equal("Welcome", ((ItemInboxMainComponentData)welcome.mainComponentData).Subject);
		// An empty components element yields an empty dictionary, not a null one.
		Assert.Empty(welcome.components);

		InboxDetailEntry detail = Row<InboxDetailEntry>();
		// The name and count come from the store-pack component's packColor and count attributes.
		detail.SetMessage(pack);
		Assert.Equal(new[] { "Gold Pack", "x3" }, new[] { detail.labelName.text, detail.labelLevel.text });
		// The detail row loads the gold pack image from the server over later frames, so the wait
		// lasts until that request arrives.
		RunUntil(() => StandIns.GameServer.received.Exists(r => r.EndsWith("/assets/community/images/torrifen/proshop/assets/gear/packs/generic_bundle_box_gold_large.jpg")));
	}
}
