/*
 * Drives single game features against the shared StandIns.GameServer: GDPR and Facebook-like
 * requests sent through ExecuteRequestCommand, the sponsor popup from its prefab, scroll-view
 * recentering and a camera viewport built from two corner transforms. Coroutine and callback
 * checks advance engine frames with RunUntil until a flag set at their end turns true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PrivacyAndSocialTests : EngineTest
{
	[Fact]
	public void GdprAndFacebookLikeRequestsAreSentAndTheirRepliesRead()
	{
		Boot();
		LogIn();
		GDPRRequest unknown = new GDPRRequest();
		RunToEnd(ExecuteRequestCommand.Create(null, unknown, ""));
		// The flag is static server state, so it is reset in finally, keeping later tests from
		// seeing GDPR apply even if this request fails.
		StandIns.GameServer.gdprApplies = true;
		GDPRRequest gdpr = new GDPRRequest();
		try
		{
			RunToEnd(ExecuteRequestCommand.Create(null, gdpr, ""));
		}
		finally
		{
			StandIns.GameServer.gdprApplies = false;
		}
		FacebookLikeRequest like = new FacebookLikeRequest { facebookLikePressed = true, scorecardFBLikeShown = true };
		ExecuteRequestCommand send = ExecuteRequestCommand.Create(null, like, "");
		RunToEnd(send);

		// The request sent before the flag was set reads false; the one sent after reads true.
		Assert.Equal((false, true), (unknown.response.boolValue.Value, gdpr.response.boolValue.Value));
		Assert.Equal(ExecuteRequestCommand.Result.Success, send.result);
		Assert.Equal(new[] { true, false, true }, StandIns.GameServer.users["player1"].facebookLike);
		Assert.Contains("GET /v1/gdpr", StandIns.GameServer.received);
	}

	[Fact]
	public void SponsorPopupPlaysWithTheLogoAndTheCost()
	{
		Boot();
		GearConfigRepository.Init();
		GearConfigRepository.instance.Add(new GearConfig { setBonuses = new List<GearConfig.SetBonus>(), sponsorDefs = new List<SponsorDef> { new SponsorDef { code = "acme" } } });
		PlayerPrefs.SetString("sponsor.lastSponsorCode", "acme");
		GameObject go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Panels/SponsorAutoActivation", typeof(GameObject)));
		SponsorAutoActivation popup = go.GetComponent<SponsorAutoActivation>();
		go.SetActive(true);
		bool played = false;
		// played is set by the action handed to Then with the animation, so RunUntil steps frames
		// until it has finished; true with cost 50 is expected to read as a renewal showing -50.
		popup.StartCoroutine(Then(popup.AnimateInAndWait(true, 50), () => played = true));
		RunUntil(() => played);

		Assert.Equal(new[] { "Sponsorship renewed", "-50" }, new[] { popup.activeLabel.text, popup.costLabel.text });
		Assert.True(popup.costObject.activeSelf);
		// The logo is expected to be fetched as acme_medium.png, named from the sponsor code.
		RunUntil(() => StandIns.GameServer.received.Exists(r => r.EndsWith("/sponsors/acme_medium.png")));

		played = false;
		// False with zero cost is expected to read as an activation with the cost object hidden.
		popup.StartCoroutine(Then(popup.AnimateInAndWait(false, 0), () => played = true));
		RunUntil(() => played);
		Assert.Equal(new[] { "Sponsorship activated", "0" }, new[] { popup.activeLabel.text, popup.costLabel.text });
		Assert.False(popup.costObject.activeSelf);
	}

	[Fact]
	public void RecenterSpringsTheScrollViewAlongItsAxisToTheChild()
	{
		GameObject view = new GameObject("ScrollView");
		view.transform.parent = new GameObject("UI Root").transform;
		view.AddComponent<UIPanel>();
		UIScrollView scrollView = view.AddComponent<UIScrollView>();
		GameObject grid = new GameObject("Grid");
		grid.transform.parent = view.transform;
		CenterOnGivenChild center = grid.AddComponent<CenterOnGivenChild>();
		GameObject course = new GameObject("Course3");
		course.transform.parent = grid.transform;
		course.transform.localPosition = new Vector3(300f, 40f, 0f);
		bool finished = false;
		center.onFinished = () => finished = true;

		// The default horizontal movement shifts the view only along x, so the child at x 300 ends
		// at -300 while its y of 40 is ignored.
		center.Recenter(course);
		RunUntil(() => finished);
		Assert.Equal(new Vector3(-300f, 0f, 0f), view.transform.localPosition);
		Assert.Same(course, center.centeredObject);

		scrollView.movement = UIScrollView.Movement.Vertical;
		finished = false;
		// Vertical movement shifts only y, so the x of -300 from the first recentering stays and y
		// becomes -40.
		center.Recenter(course);
		RunUntil(() => finished);
		Assert.Equal(new Vector3(-300f, -40f, 0f), view.transform.localPosition);
		center.CenterOn(null, Vector3.zero);
		Assert.Null(center.centeredObject);
	}

	[Fact]
	public void ViewportCameraFollowsItsCornersAndTurnsOffWhenTheyAreHidden()
	{
		Camera source = new GameObject("Main Camera").AddComponent<Camera>();
		GameObject topLeft = new GameObject("TopLeft");
		topLeft.transform.position = new Vector3(-1f, 0.5f, 0f);
		GameObject bottomRight = new GameObject("BottomRight");
		bottomRight.transform.position = new Vector3(0.5f, -0.5f, 0f);
		GameObject go = new GameObject("ViewportCamera");
		Camera camera = go.AddComponent<Camera>();
		UIViewport viewport = go.AddComponent<UIViewport>();
		viewport.sourceCamera = source;
		viewport.topLeft = topLeft.transform;
		viewport.bottomRight = bottomRight.transform;
		viewport.fullSize = 2f;

		EngineLoop.Frame();
		// The asserted orthographic size of 1 equals fullSize 2 times the rect height of 0.5.
		Assert.Equal(new Rect(280f / 1280f, 0.25f, 540f / 1280f, 0.5f), camera.rect);
		Assert.Equal(1f, camera.orthographicSize);
		Assert.True(camera.enabled);
		topLeft.SetActive(false);
		EngineLoop.Frame();
		Assert.False(camera.enabled);
	}
}
