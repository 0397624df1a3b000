using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// On the course. The hole runs from tee T1 at the origin down course y (the engine's +z) to pin
/// P1 100 feet away, with a green 40 feet square around the pin that rises toward the tee.
/// </summary>
public class CourseTests : EngineTest
{
	private static readonly Vector3 pin = new Vector3(0, -100, 0);

	public CourseTests()
	{
		Boot();
	}

	private static void LogIn()
	{
		RunToEnd(UserNameLoginCommand.Create(null, "player1", "golf123"));
	}

	/// <summary>A placeholder prefab made and shown, as the scene would hold it.</summary>
	private static T Prefab<T>(string path) where T : Component
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(TORRIFENResources.Load(path, typeof(GameObject)));
		go.SetActive(true);
		return go.GetComponent<T>();
	}

	private static HoleDef.CoverageDef Coverage(string id, string tags, float x, float y, float z)
	{
		return new HoleDef.CoverageDef { id = id, tags = tags, imageWidth = 2560, imageHeight = 1440, cameraPos = new HoleDef.Position { x = x, y = y, z = z } };
	}

	/// <summary>The round the game would set up for the hole, the ball lying at the given point.</summary>
	private static GameSession Round(Vector3 ball, Player player = null)
	{
		string green = string.Concat(Enumerable.Range(0, 16 * 8).Select(i => i / 8 >= 2 && i / 8 < 6 && i % 8 >= 2 && i % 8 < 6 ? '1' : '0'));
		string heights = string.Join(" ", Enumerable.Range(0, 16 * 8).Select(i => (i / 8 * 0.5f).ToString(System.Globalization.CultureInfo.InvariantCulture)));
		HoleDef hole = new HoleDef
		{
			id = "H1",
			teeDefs = new[] { new TeeDef { id = "T1", coverageId = "tee1", avatarScale = 1.25f } },
			renderObjects = new[] { new HoleDef.Position { id = "T1" }, new HoleDef.Position { id = "P1", y = pin.y } }
		};
		GameSession round = new GameSession { courseId = "C1", courseMode = CourseMode.Full };
		round.HoleSessions.Add(new HoleSession { HoleDef = hole, PinId = "P1" });
		round.ActiveHoleData = new HoleData
		{
			coverageDefs = new[]
			{
				Coverage("tee1", "ground,forward", 0, 20, 6), Coverage("fairway", "ground,forward", 0, -40, 6),
				Coverage("green", "green,reverse", 0, -130, 6), Coverage("putt", "putt,reverse", 0, -120, 4), Coverage("aerial", "aerial", 0, -50, 200)
			},
			terrain = new Terrain { originX = -40, originY = -140, cellSize = 10, columns = 8, rows = 16, greenMask = green, heightsText = heights }
		};
		PlayerGameSession playerRound = new PlayerGameSession { Player = player ?? new Player { UserId = "u1" }, TeeId = "T1" };
		playerRound.ShotParameters.StartPos = ball;
		round.AddPlayerGameSession(playerRound);
		round.ActivePlayerGameSession = playerRound;
		ClientSession.instance.activeGameSession = round;
		EquipmentDefRepository.Init();
		EquipmentDefRepository.instance.Add(new ClubDef { Id = "D1", clubClass = "Driver" });
		EquipmentDefRepository.instance.Add(new ClubDef { Id = "PW", clubClass = "PW", clubDistances = new ClubDef.ClubDistances() });
		EquipmentDefRepository.instance.Add(new ClubDef { Id = "PT", clubClass = "P" });
		return round;
	}

	/// <summary>The course camera standing at the coverage's camera, looking down the hole.</summary>
	private static GameCamera CourseCamera(GameSession round, string coverageId)
	{
		GameCamera camera = Prefab<GameCamera>("Prefabs/GameCamera");
		camera.activeCoverageDef = Array.Find(round.ActiveHoleData.coverageDefs, c => c.id == coverageId);
		camera.worldCamera.transform.position = camera.activeCoverageDef.cameraPos.unityPosition;
		camera.worldCamera.orthographicSize = 20f;
		return camera;
	}

	/// <summary>The scene's course objects: pin and ball in place, the golfer with its skeleton and the given clubs.</summary>
	private static RenderObjectController CourseObjects(GameSession round, params string[] clubs)
	{
		RenderObjectController objects = Prefab<RenderObjectController>("Prefabs/RenderObjects");
		objects.pin.transform.position = MathHelper.TorrifenToUnityPosition(pin);
		objects.ball.transform.position = MathHelper.TorrifenToUnityPosition(round.ActivePlayerGameSession.ShotParameters.StartPos);
		objects.avatar.SetAvatarSkeleton(Prefab<AvatarSkeletonAsset>("Prefabs/Avatars/TORRIFEN_AVATAR_MALE"));
		foreach (string id in clubs)
		{
			ClubAsset club = Prefab<ClubAsset>("Prefabs/Clubs/" + id);
			club.name = id;
			objects.avatar.AddClubAsset(id, club);
		}
		return objects;
	}

	private static bool ClubShown(AvatarGameController golfer, string id)
	{
		return golfer.GetAvatarSkeleton().clubRootBone.Find(id).gameObject.activeSelf;
	}

	[Fact]
	public void GolferIsPlacedTurnedAndSwingsForTheShotAndFadesNearThePin()
	{
		LogIn();
		GameSession round = Round(Vector3.zero, ClientSession.instance.activePlayer);
		ShotParameters shot = round.ActivePlayerGameSession.ShotParameters;
		shot.AimPos = new Vector3(30, 0, 5);
		shot.ClubId = "D1";
		shot.SwingType = SwingType.Full;
		CourseCamera(round, "tee1");
		AvatarGameController golfer = CourseObjects(round, "D1", "PT").avatar;
		golfer.SetPlayerGameSession(round.ActivePlayerGameSession);

		golfer.SetupShot(shot);
		Assert.True(golfer.transform.position == Vector3.zero);
		Assert.True(golfer.transform.eulerAngles == new Vector3(0, 90, 0));
		Assert.True(golfer.transform.localScale == Vector3.one * 1.25f);
		Assert.True(ClubShown(golfer, "D1"));
		Assert.False(ClubShown(golfer, "PT"));
		AvatarAnimationController swing = golfer.GetAnimationController();
		Assert.Equal(AvatarAnimationController.SwingType.FullFar, swing.swingType);
		Assert.False(golfer.isTransparent);

		golfer.BeginShotSetup(shot);
		round.ActivePlayerGameSession.SwingMeterParameters.NotifyChanges(SwingMeterParameters.EventFlags.Active);
		shot.Power = 60;
		shot.NotifyChanges(ShotParameters.EventFlags.Power);
		Assert.Equal(0.6f, swing.backswingPower, 3);
		golfer.EndShotSetup();

		shot.StartPos = new Vector3(0, -95, 0);
		shot.AimPos = pin;
		shot.ClubId = "PT";
		shot.SwingType = SwingType.Putt;
		GameCamera.instance.worldCamera.transform.position = new Vector3(0, 3, 85);
		golfer.SetupShot(shot);
		Assert.True(ClubShown(golfer, "PT"));
		Assert.False(ClubShown(golfer, "D1"));
		Assert.Equal(AvatarAnimationController.SwingType.Putt, swing.swingType);
		Assert.True(golfer.transform.localScale == Vector3.one);
		Assert.True(golfer.isTransparent);
	}

	[Fact]
	public void CameraPicksTheCoverageForTheShotAndPansToFrameTheGolferAndAim()
	{
		GameSession round = Round(Vector3.zero);
		ShotParameters shot = round.ActivePlayerGameSession.ShotParameters;
		Assert.Equal("tee1", CameraLogic.FindAvatarCamera().id);
		shot.StartPos = new Vector3(0, -50, 0);
		Assert.Equal("fairway", CameraLogic.FindAvatarCamera().id);
		shot.StartPos = new Vector3(0, -118, 0);
		Assert.Equal("green", CameraLogic.FindAvatarCamera().id);

		shot.StartPos = Vector3.zero;
		shot.DefaultAimPos = new Vector3(0, -60, 0);
		GameCamera camera = CourseCamera(round, "tee1");
		CourseObjects(round);
		CameraLogic.SetPanForShotSetup();
		EngineLoop.Frames(60);
		Rect golfer = Rect.MinMaxRect(1280, 504, 1280, 720);
		Rect shown = new Rect(camera.pan.x / camera.panScale, 1440 - (camera.pan.y + 720) / camera.panScale, 1280 / camera.panScale, 720 / camera.panScale);
		Assert.True(shown.Contains(golfer.min) && shown.Contains(golfer.max), shown + " frames " + golfer);
		Assert.True(golfer.yMin - shown.yMin >= 0.175f * 720, "above the bottom margin");
		Vector2 first = camera.pan;
		CameraLogic.SetPanForShotSetup();
		EngineLoop.Frames(60);
		Assert.True(first == camera.pan, first.ToString());
	}

	private static CourseSelector CourseCard(string courseId)
	{
		CourseSelector card = Prefab<CourseSelector>("Prefabs/Entries/CourseSelector");
		foreach (GameObject badge in new[] { card.comingSoon, card.newCourse, card.fullCourse, card.lockedSelection })
			badge.SetActive(false);
		card.Init(CourseConfig.instance.FindByCourseId(courseId));
		return card;
	}

	[Fact]
	public void CourseCardsShowNameLocationImageFlagAndTheirLockNewAndComingSoonStates()
	{
		LogIn();
		CourseSelector open = CourseCard("C1");
		Assert.Equal("C1", open.courseId);
		Assert.Equal(new[] { "HARBOUR PINES", "CAPE SABLE, NOVA SCOTIA" }, new[] { open.courseNameTop.text, open.courseNameBottom.text });
		Assert.Equal("sc_flag_ca_hd", open.flag.mainTexture.name);
		Assert.True(open.courseImage.loadingAnimation.activeSelf);
		RunUntil(() => open.courseImage.baseTexture.mainTexture != null);
		Assert.False(open.courseImage.loadingAnimation.activeSelf);
		Assert.Contains(StandIns.GameServer.received, r => r.StartsWith("GET /media/tablet/") && r.EndsWith("/courses/harbour_pines.png"));
		Assert.True(open.unlockedSelection.activeSelf);
		Assert.False(open.lockedSelection.activeSelf || open.newCourse.activeSelf || open.comingSoon.activeSelf);

		CourseSelector locked = CourseCard("C2");
		Assert.True(locked.lockedSelection.activeSelf && locked.newCourse.activeSelf && locked.fullCourse.activeSelf);
		Assert.False(locked.unlockedSelection.activeSelf || locked.comingSoon.activeSelf);
		Assert.Equal("Unlocks at level 10", locked.unlockLevel.text);

		CourseSelector coming = CourseCard("C3");
		Assert.True(coming.comingSoon.activeSelf && coming.lockedSelection.activeSelf);
		Assert.False(coming.newCourse.activeSelf || coming.fullCourse.activeSelf);

		CourseDisplayEntry entry = Prefab<CourseDisplayEntry>("Prefabs/Entries/CourseDisplayEntry");
		entry.Init(CourseConfig.instance.FindByCourseId("C2"));
		Assert.Equal("Kestrel Links", entry.courseName.text);
		Assert.Equal("sc_flag_gb_hd", entry.courseFlag.mainTexture.name);
		RunUntil(() => entry.courseTexture.baseTexture.mainTexture != null);
	}

	[Fact]
	public void AvatarPickersShowTheLookAndLockAllButTheHandDuringARound()
	{
		LogIn();
		GameSession round = Round(Vector3.zero, ClientSession.instance.activePlayer);
		CourseObjects(round);
		OptionsCommand options = TypedBaseCommand<OptionsCommand>.Create(null);
		options.openedIn = OptionsLogic.OpenedIn.Game;
		options.Run();
		OptionsPanel panel = null;
		RunUntil(() => (panel = UnityEngine.Object.FindObjectsOfType<OptionsPanel>().FirstOrDefault()) != null && panel.handEntry.OptionValue != null);
		Assert.Equal("Avatar.Face.1", panel.faceEntry.selection.text);
		Assert.Equal("face_01_male", panel.faceEntry.selectionImage.spriteName);
		Assert.Equal("face_01_male", panel.faceEntry.selectionDisabledImage.spriteName);
		Assert.True(panel.faceEntry.selectionDisabledImage.gameObject.activeSelf);
		Assert.False(panel.faceEntry.selectionImage.gameObject.activeSelf);
		Assert.True(panel.handEntry.selectionImage.gameObject.activeSelf);

		UICamera.Notify(panel.handEntry.rockerForward.gameObject, "OnClick", null);
		RunUntil(() => panel.handEntry.selection.text == "Avatar.Hand.Left");
		Assert.Equal("hand_left", panel.handEntry.selectionImage.spriteName);
	}

	/// <summary>The gear catalogue as the game holds it: a rare branded polo and a plain hat, each with one level.</summary>
	private static void Gear()
	{
		GearConfigRepository.Init();
		GearConfigRepository.instance.Add(new GearConfig
		{
			setBonuses = new System.Collections.Generic.List<GearConfig.SetBonus>(),
			sponsorDefs = new System.Collections.Generic.List<SponsorDef>(),
			upgradeCosts = new System.Collections.Generic.List<GearConfig.UpgradeCost>(),
			upgradeCostsRare = new System.Collections.Generic.List<GearConfig.UpgradeCost> { new GearConfig.UpgradeCost { level = 2, cardCost = 10 } },
			gearDefs = new System.Collections.Generic.List<GearDef>
			{
				new GearDef { code = "polo_pro", brand = "acme", itemRarity = TORRIFEN.DAO.GameServer.GearRarity.Rare,
					levels = new System.Collections.Generic.List<GearDef.GearLevel> { new GearDef.GearLevel { level = 1, gearStats = new GearDef.GearStats { percentXp = 5 }, assetUnlocks = new System.Collections.Generic.List<string> { "shirt_polo_female", "shirt_polo_male" } } } },
				new GearDef { code = "hat_plain",
					levels = new System.Collections.Generic.List<GearDef.GearLevel> { new GearDef.GearLevel { level = 1, assetUnlocks = new System.Collections.Generic.List<string> { "hat_default" } } } }
			}
		});
	}

	[Fact]
	public void ProfileApparelRowShowsTheWornItemAndTheLookWornOverIt()
	{
		LogIn();
		Gear();
		Player player = ClientSession.instance.activePlayer;
		player.playerEquippedGear.Add("polo_pro");
		player.playerAppearanceGear.Add("hat_plain");
		AvatarProfileInventoryEntry row = Prefab<AvatarProfileInventoryEntry>("Prefabs/Entries/AvatarProfileInventoryEntry");
		row.Init(new ApparelItem("polo_pro", "shirt_polo_male"), player, new ApparelItem("hat_plain", "hat_default"));
		Assert.Equal("Pro Polo", row.itemName.text);
		Assert.Equal("Level 1", row.itemLevel.text);
		Assert.True(row.brandOption.activeSelf && row.viewSpecsButton.gameObject.activeSelf && row.loader.activeSelf);
		Assert.False(row.noAssetOption.activeSelf || row.appearanceLockedSection.activeSelf || row.noAssetAppearanceOption.activeSelf);
		Assert.Equal(GearLogic.RarityColorWithTransparentCommon(TORRIFEN.DAO.GameServer.GearRarity.Rare), row.itemRarity.color);
		RunUntil(() => row.itemTexture.mainTexture != null && row.appearanceItemTexture.mainTexture != null && row.brandTexture.mainTexture != null);
		Assert.False(row.loader.activeSelf || row.appearanceItemloader.activeSelf);
		Assert.Contains(StandIns.GameServer.received, r => r.EndsWith("/wearables/shirt_polo_male_sml.png"));
		Assert.Contains(StandIns.GameServer.received, r => r.EndsWith("/wearables/hat_default_male_sml.png"));
	}

	/// <summary>A worn piece's model: a root holding the mesh's renderer.</summary>
	private static GameObject Piece(string name)
	{
		GameObject piece = new GameObject(name);
		new GameObject(name + "Mesh").AddComponent<Renderer>().transform.parent = piece.transform;
		return piece;
	}

	[Fact]
	public void CustomizationDressesTheSkeletonAndTheSkinChangerRecoloursOnlyTheSkin()
	{
		AvatarSkeletonAsset skeleton = Prefab<AvatarSkeletonAsset>("Prefabs/Avatars/TORRIFEN_AVATAR_MALE");
		Material skin = new Material { mainTexture = new Texture2D(1, 1) { name = "skin_base" } };
		Texture2D polo = new Texture2D(1, 1) { name = "polo_red" };
		AvatarCustomization dresser = Prefab<AvatarCustomization>("Prefabs/AvatarCustomization");
		dresser.currentAvatar = skeleton;
		dresser.wearables.torso = new AvatarCustomization.SlotAssets { meshAsset = Piece("Torso"), materialAsset = skin, texColorAsset = polo, rgbTint = Color.red };
		dresser.wearables.head = new AvatarCustomization.SlotAssets { meshAsset = Piece("Head"), materialAsset = skin, rgbTint = Color.black };
		dresser.rebuild = true;
		EngineLoop.Frames(2);
		Assert.False(dresser.rebuild);
		Renderer torso = skeleton.GetWearable(WearableSlot.Torso);
		Renderer head = skeleton.GetWearable(WearableSlot.Head);
		Assert.True(torso && head && torso.transform.parent == skeleton.skinnedWearableRoot);
		Assert.True(torso.material && head.material);
		Assert.Same(polo, torso.material.mainTexture);
		Assert.Equal(Color.red, torso.material.color);
		Assert.Equal("skin_base", head.material.mainTexture.name);
		Assert.Equal(Color.white, head.material.color);
		Assert.Equal(Color.white, skin.color);

		Texture2D tan = new Texture2D(1, 1) { name = "skin_tan" };
		SkinTextureChanger changer = Prefab<SkinTextureChanger>("Prefabs/SkinTextureChanger");
		changer.colorTint = new Color(0.8f, 0.6f, 0.4f);
		changer.textureSwap = new[] { new SkinTextureChanger.TextureSwap { texture = tan, baseTextureName = "skin_base" } };
		changer.UpdateSkinColor(skeleton.gameObject);
		Assert.Same(tan, head.material.mainTexture);
		Assert.Equal(changer.colorTint, head.material.color);
		Assert.Same(polo, torso.material.mainTexture);
		Assert.Equal("skin_base", skin.mainTexture.name);

		Texture2D dark = new Texture2D(1, 1) { name = "skin_dark" };
		changer.textureSwap[0].texture = dark;
		changer.UpdateSkinColor(skeleton.gameObject);
		Assert.Same(dark, head.material.mainTexture);
	}

	[Fact]
	public void PuttingGridCoversBallAndPinWithDropBallsOnTheGreenRollingDownhill()
	{
		GameSession round = Round(new Vector3(0, -82, 0));
		CourseCamera(round, "green").worldCamera.transform.position = new Vector3(0, 4, 70);
		PuttGreenController controller = Prefab<PuttGreenController>("Prefabs/PuttGreen");
		EngineLoop.Frame();
		Assert.False(controller.gameObject.activeSelf);

		controller.BeginShotSetup(round.ActivePlayerGameSession.ShotParameters);
		PuttGreen grid = controller.puttGreen;
		Assert.Equal(5 * 14, grid.vertices.Length);
		Assert.True(grid.transform.TransformPoint(grid.vertices[0]) == new Vector3(-4, 3.1f, 78));
		Assert.True(grid.transform.TransformPoint(grid.vertices[69]) == new Vector3(4, 1.8f, 104));
		Assert.Equal(60, grid.dropBallPositions.Count);
		Assert.All(grid.dropBallPositions, p => Assert.True(p.z > 80 && p.z <= 104 && Mathf.Abs(p.x) <= 4));
		Assert.All(grid.dropBallDirections, d => Assert.True(d == Vector3.forward));
		Assert.True(grid.distanceToGreen.Take(10).All(d => d > 0) && grid.distanceToGreen.Skip(10).All(d => d == 0));
	}

	private static System.Collections.IEnumerator Then(System.Collections.IEnumerator routine, Action after)
	{
		yield return routine;
		after();
	}

	[Fact]
	public void RoundStateAnswersItsReadersExpiredPowerUpsGoAndTheAccuracyBalloonsPlay()
	{
		LogIn();
		Gear();
		Player player = ClientSession.instance.activePlayer;
		player.playerEquippedGear.Add("polo_pro");
		GameSession round = Round(Vector3.zero, player);
		round.ActivePlayerGameSession.HoleSessions.Add(new PlayerHoleSession { Score = 4 });
		Assert.Equal("P1", round.ActiveHoleSession.PinId);
		Assert.Same(player, round.ActivePlayer);
		Assert.Equal(4, round.ActivePlayerHoleSession.Score);
		Assert.Equal(StrokePlayEntry.StrokePlayType.Full18, round.strokePlayType);
		Assert.False(round.isMultiplayer || round.isTournament);
		Assert.Equal(5f, round.LocalPlayerGearStats.Single().percentXp);
		round.tournamentId = Guid.NewGuid().ToString();
		Assert.True(round.isTournament);

		int updates = 0;
		player.onPlayerUpdate += p => updates++;
		player.PowerUpItems.AddRange(new[]
		{
			new Player.PowerUpItem { Id = "expired", removeWhenExpired = true, Expires = DateTime.UtcNow.AddMinutes(-1) },
			new Player.PowerUpItem { Id = "running", removeWhenExpired = true, Expires = DateTime.UtcNow.AddMinutes(5) },
			new Player.PowerUpItem { Id = "kept", Expires = DateTime.UtcNow.AddMinutes(-1) }
		});
		new GameObject("ObjectTimer").AddComponent<ObjectTimer>();
		EngineLoop.Frame();
		Assert.Equal(new[] { "running", "kept" }, player.PowerUpItems.Select(p => p.Id));
		Assert.Equal(1, updates);

		FTEAccuracyPanel panel = FTEAccuracyPanel.Create();
		TweenAlpha balloon = panel.playTween.gameObject.AddComponent<TweenAlpha>();
		balloon.tweenGroup = panel.ballonTweenGroup;
		balloon.from = 0f;
		bool shown = false;
		panel.StartCoroutine(Then(panel.ShowBalloons(), () => shown = true));
		EngineLoop.Frames(30);
		Assert.False(shown);
		RunUntil(() => shown);
		Assert.Equal(1f, balloon.value);
	}
}
