/*
 * Tests the equipment screen and the shop's item-detail entries for a player whose server state is
 * set before logging in. The constructor boots the game, gives player1 two pieces of equipped gear
 * on the server and logs in, so each test starts from that profile. The screen is opened through
 * EquipmentCommand and driven by UICamera.Notify clicks and frames. Checks cover what the panels
 * show and which server operations arrived, read through Operations from a count taken before the
 * action. Small builders make labels, attribute rows and ball data in the shape a prefab or the
 * shop holds them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORRIFEN.DAO.ProShop;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EquipmentTests : EngineTest
{
	public EquipmentTests()
	{
		Boot();
		// This is set before LogIn, so the profile fetched at login already includes the gear.
		StandIns.GameServer.users["player1"] = new StandIns.GameServer.UserState { equippedGear = new[] { "cap_tour", "glove_links" } };
		LogIn();
	}

	private static string[] Listed(EquipmentSelectionPanel list)
	{
		// Gives the names of the grid's direct children, in order. The tests compare these with
		// item ids, so each entry is named after its item.
		return list.grid.transform.Cast<Transform>().Select(t => t.name).ToArray();
	}

	private static EquipmentPanel OpenEquipment(EquipmentCommand equipment)
	{
		equipment.Run();
		// The panel appears only after the command has run over frames, so the test waits for one
		// and takes the first found.
		RunUntil(() => Object.FindObjectsOfType<EquipmentPanel>().Length > 0);
		return Object.FindObjectsOfType<EquipmentPanel>()[0];
	}

	private static UILabel Label(Transform parent)
	{
		GameObject label = new GameObject("label");
		label.transform.parent = parent;
		return label.AddComponent<UILabel>();
	}

	/// <summary>An attribute row as a prefab holds it: description and value labels under one row object.</summary>
	private static GearAttribute Row(Transform parent)
	{
		GameObject row = new GameObject("row");
		row.transform.parent = parent;
		// Three labels sit under a single row object. A test can then tell that a row is hidden
		// from its parent's active state.
		return new GearAttribute { description = Label(row.transform), currentValue = Label(row.transform), oldValue = Label(row.transform) };
	}

	private static PlayerInventory.BallData Ball(float distance, float durability)
	{
		// Only the option type and the display's Distance and Durability are filled in; everything
		// else stays at its default.
		return new PlayerInventory.BallData { optionType = EquipmentOption.OptionType.Ball, ballSetDef = new BallSetDef { inventoryDisplay = new BallSetDef.InventoryDisplay { Distance = distance, Durability = durability } } };
	}

	private static void CloseTheErrorDialog()
	{
		ErrorDialogPanel dialog = null;
		// The dialog shows up only after the failed reply, so frames run until it can be found.
		RunUntil(() => (dialog = Find<ErrorDialogPanel>()) != null);
		UICamera.Notify(dialog.closeButton.gameObject, "OnClick", null);
		RunUntil(() => Find<ErrorDialogCommand>() == null);
		EngineLoop.Frames(5);
	}

	/// <summary>A shop entry made from its prefab, as the shop screen adds it.</summary>
	private static T Entry<T>() where T : Component
	{
		// Loads from the Shop resources folder by type name, for example
		// Shop/ApparelAttributesEntry.
		return Prefab<T>("Shop/" + typeof(T).Name);
	}

	[Fact]
	public void EquipmentScreenShowsTheBagEquipsAndSavesOnClose()
	{
		StandIns.GameServer.users["player1"].bags.Add("bag_tour");
		// The request count before the screen opens, so Operations returns only this test's calls,
		// starting with GetInventory.
		int from = StandIns.GameServer.received.Count;
		EquipmentCommand equipment = TypedBaseCommand<EquipmentCommand>.Create(null);
		EquipmentPanel panel = OpenEquipment(equipment);
		EquipmentEquippedPanel bag = panel.equipmentEquippedPanel;
		EquipmentSelectionPanel list = panel.equipmentSelectionPanel;
		// Before any change, the starter items fill all four slots, both in the slot data and in
		// the slot ids.
		Assert.Equal(new[] { "bag_starter", "ball_starter", "putter_starter", "ironset_starter" }, new[] { bag.bagSlot.bagData.id, bag.ballSlot.ballData.id, bag.putterSlot.clubData.id, bag.ironSetSlot.clubSetData.id });
		Assert.Equal(new[] { "bag_starter", "ball_starter", "putter_starter", "ironset_starter" }, new[] { bag.bagSlot.id, bag.ballSlot.id, bag.putterSlot.id, bag.ironSetSlot.id });
		Assert.Equal(new[] { "bag_starter", "bag_tour" }, Listed(list));

		// Centring the list on an entry selects it, and the banner then shows that item's display
		// name.
		list.centerOnChild.CenterOn(list.grid.transform.Find("bag_tour"));
		Assert.Equal("Tour Bag", panel.equipmentBannerPanel.itemName.text);
		UICamera.Notify(list.equipButton.gameObject, "OnClick", null);
		RunUntil(() => bag.bagSlot.bagData.id == "bag_tour");
		// Equipping the new bag unequips the old one in the command's own inventory.
		Assert.False(equipment.playerInventory.items.Single(i => i.id == "bag_starter").isEquipped);

		UICamera.Notify(panel.ballTab.gameObject, "OnClick", null);
		RunUntil(() => Listed(list).SequenceEqual(new[] { "ball_starter" }) && panel.showBenefitsCheckbox.gameObject.activeSelf);
		UICamera.Notify(panel.showBenefitsCheckbox.gameObject, "OnClick", null);
		EquipmentBallSpecs.SingleBallSpecs specs = panel.equipmentSpecsPanel.ballSpecs.singleSpecs.ballSpecsSingle;
		// The spec labels fill over later frames once the benefits box is ticked, so the test
		// waits for the distance label.
		RunUntil(() => specs.distanceLabel.text == "+4");
		Assert.Equal(("+3", "+5", "Unlimited"), (specs.spinLabel.text, specs.feelLabel.text, specs.durationLabel.text));
		Assert.True(OptionsLogic.EquipmentBenefits);
		// A real difference of -1 turns red; it is no unlimited marker.
		panel.equipmentSpecsPanel.UpdateSpecsView(Ball(4, 3), Ball(5, 4));
		// Worked case: the first ball is Ball(4, 3) and the second Ball(5, 4), so distance 4 − 5
		// and durability 3 − 4 both read -1 in red.
		Assert.Equal(("-1", Color.red, "-1", Color.red), (specs.distanceLabel.text, specs.distanceLabel.color, specs.durationLabel.text, specs.durationLabel.color));
		// Durability -1 on the first ball is the unlimited marker: the label reads Unlimited in a
		// clear colour instead of a difference.
		panel.equipmentSpecsPanel.UpdateSpecsView(Ball(4, -1), Ball(5, 4));
		Assert.Equal(("Unlimited", Color.clear), (specs.durationLabel.text, specs.durationLabel.color));

		UICamera.Notify(panel.ButtonClose.gameObject, "OnClick", null);
		RunUntil(() => Object.FindObjectsOfType<EquipmentSavedPanel>().Length > 0);
		// The time is taken when the saved panel appears, to check that it stays up for at least
		// two seconds before the command completes.
		float shownAt = Time.time;
		Assert.Equal("Your equipment is saved.", Object.FindObjectsOfType<EquipmentSavedPanel>()[0].messageLabel.text);
		RunUntil(() => equipment.isComplete);
		Assert.True(Time.time - shownAt >= 2f);
		Assert.Empty(Object.FindObjectsOfType<EquipmentSavedPanel>());
		// Exactly three operations arrive: the inventory fetch, the one sent by the equip click,
		// and a single save on close.
		Assert.Equal(new[] { "GetInventory", "EquipBag", "SaveBag" }, Operations(from));
		StandIns.GameServer.UserState saved = StandIns.GameServer.users["player1"];
		Assert.Equal(("bag_tour", 1, "ball_starter"), (saved.equippedBag, saved.equippedBagSetNumber, saved.equippedBall));
		// The driver is saved although it was never shown in a slot. The saved club list is
		// putter, driver, iron set, in that order.
		Assert.Equal(new[] { "putter_starter", "driver_starter", "ironset_starter" }, saved.equippedClubs);
	}

	[Fact]
	public void AFailedEquipOrSaveKeepsTheScreenOpen()
	{
		StandIns.GameServer.UserState user = StandIns.GameServer.users["player1"];
		user.bags.Add("bag_tour");
		EquipmentCommand equipment = TypedBaseCommand<EquipmentCommand>.Create(null);
		EquipmentPanel panel = OpenEquipment(equipment);
		EquipmentSelectionPanel list = panel.equipmentSelectionPanel;
		// The bag is removed on the server after the list was built, so the equip request for it
		// fails and shows the error dialog.
		user.bags.Remove("bag_tour");
		list.centerOnChild.CenterOn(list.grid.transform.Find("bag_tour"));
		UICamera.Notify(list.equipButton.gameObject, "OnClick", null);
		CloseTheErrorDialog();
		Assert.False(equipment.isComplete);

		// With no balls on the server, the save on close fails too. The command keeps running
		// until Cancel ends it.
		user.balls.Clear();
		UICamera.Notify(panel.ButtonClose.gameObject, "OnClick", null);
		CloseTheErrorDialog();
		Assert.False(equipment.isComplete);
		UICamera.Notify(panel.ButtonCancel.gameObject, "OnClick", null);
		RunUntil(() => equipment.isComplete);
	}

	[Fact]
	public void CancelAndAnInGameCloseLeaveWithoutSavingAndExpiredRentalsHideCancel()
	{
		// Both ways out, the in-game close and the menu cancel, must leave without sending
		// anything beyond GetInventory.
		foreach ((EquipmentCommand.OpenAs openAs, string button) in new[] { (EquipmentCommand.OpenAs.InGame, "ButtonClose"), (EquipmentCommand.OpenAs.Menu, "ButtonCancel") })
		{
			int from = StandIns.GameServer.received.Count;
			EquipmentCommand equipment = TypedBaseCommand<EquipmentCommand>.Create(null);
			equipment.openAs = openAs;
			EquipmentPanel panel = OpenEquipment(equipment);
			UICamera.Notify(button == "ButtonClose" ? panel.ButtonClose.gameObject : panel.ButtonCancel.gameObject, "OnClick", null);
			RunUntil(() => equipment.isComplete);
			Assert.Equal(new[] { "GetInventory" }, Operations(from));
			// The command is destroyed and frames run until its panel is gone, so the next pass
			// finds only its own panel.
			equipment.Destroy();
			RunUntil(() => Object.FindObjectsOfType<EquipmentPanel>().Length == 0);
		}

		StandIns.GameServer.users["player1"].expiredClubs.Add("driver_starter");
		// An expired rental among the player's clubs hides the Cancel button.
		Assert.False(OpenEquipment(TypedBaseCommand<EquipmentCommand>.Create(null)).ButtonCancel.gameObject.activeSelf);
	}

	[Fact]
	public void ItemDetailsShowStockSoldOutCardProgressAndStats()
	{
		// One info prefab is passed to every entry. Each entry shows the long description in the
		// first child of its infoLocator.
		GameObject infoPrefab = (GameObject)Resources.Load<GameObject>("Shop/ItemInfo");
		ApparelAttributesEntry apparel = Entry<ApparelAttributesEntry>();
		// Rows are added by hand, as a prefab would hold them. For this cap, Init fills the first
		// two and hides the third row's object.
		apparel.attributes.AddRange(Enumerable.Range(0, 3).Select(i => Row(apparel.attributesGrid.transform)));
		apparel.Init(new TopShopData { selectedItem = new Item { pathName = "cap_tour", isLimitedApparelItem = true, itemsRemaining = 0, descriptionLong = "A tour cap." } }, infoPrefab);
		Assert.Equal(("0", true), (apparel.remainingCount.text, apparel.soldOutSection.activeSelf));
		// Progress for this item reads 0 of 20, with an empty slider.
		Assert.Equal(("0/20", 0f), (apparel.progressCount.text, apparel.progressSlider.value));
		Assert.Equal(new[] { "XP Bonus +3%", "Driver Distance +3" }, apparel.attributes.Take(2).Select(a => a.description.text + " " + a.currentValue.text));
		Assert.False(apparel.attributes[2].description.transform.parent.gameObject.activeSelf);
		Assert.False(apparel.infoLocator.transform.GetChild(0).gameObject.activeSelf);

		ApparelAttributesEntry maxed = Entry<ApparelAttributesEntry>();
		maxed.Init(new TopShopData { selectedItem = new Item { pathName = "glove_links", isLimitedApparelItem = true, itemsRemaining = 2, descriptionLong = "Links gloves." } }, infoPrefab);
		// With items remaining, the sold-out section is hidden. Progress for this item reads
		// Maxed, with a full slider in the maxed green.
		Assert.Equal(("2", false, "Maxed", 1f), (maxed.remainingCount.text, maxed.soldOutSection.activeSelf, maxed.progressCount.text, maxed.progressSlider.value));
		Assert.Equal(ColorLogic.GreenMaxedApparel, maxed.progressSlider.foregroundWidget.color);
		Assert.Equal("Links gloves.", maxed.infoLocator.transform.GetChild(0).GetComponent<UILabel>().text);
		Assert.True(maxed.infoLocator.transform.GetChild(0).gameObject.activeSelf);

		ApparelAttributesEntry ball = Entry<ApparelAttributesEntry>();
		ball.Init(new TopShopData { selectedItem = new Item { name = "Tour Balls", descriptionLong = "Long balls." } }, infoPrefab);
		// An item with no pathName and no limited flag shows no progress, no remaining count and
		// no attributes.
		Assert.Equal((false, false, false), (ball.progressSection.activeSelf, ball.remainingSection.activeSelf, ball.attributesGrid.gameObject.activeSelf));

		AccessoriesAttributeEntry accessory = Entry<AccessoriesAttributeEntry>();
		accessory.Init(new TopShopData { selectedItem = new Item { descriptionLong = "A sturdy umbrella." } }, infoPrefab);
		// The accessory entry also puts its description, active, in the first child of its
		// infoLocator.
		Transform info = accessory.infoLocator.transform.GetChild(0);
		Assert.Equal(("A sturdy umbrella.", true), (info.GetComponent<UILabel>().text, info.gameObject.activeSelf));
	}
}
