/*
 * Tests course play against one small hand-built hole: where the golfer stands and which club and
 * swing animation it shows, camera coverage choice and panning, the putting grid, the coverage
 * loader cache, course and gear UI rows, the XML configs, and mesh smoothing. Round writes the
 * session into ClientSession.instance and refills the club repository, so every helper that reads
 * the active session, such as CourseCamera, CourseObjects and the CameraLogic calls, must run
 * after it. CourseCamera then CourseObjects stage the scene, and each test drives its controllers
 * directly, pumping frames with EngineLoop or RunUntil where the code under test is asynchronous.
 */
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
	/// <summary>
	/// Course coordinates, 100 feet down course y from the tee at the origin; CourseObjects
	/// converts this with MathHelper.TorrifenToUnityPosition before placing the pin object.
	/// </summary>
	private static readonly Vector3 pin = new Vector3(0, -100, 0);

	/// <summary>
	/// Boot runs for each test, because xUnit builds a new instance of the class for every Fact.
	/// </summary>
	public CourseTests()
	{
		Boot();
	}

	/// <summary>
	/// Every coverage uses a 2560 by 1440 image, so the screen-space numbers in the panning test
	/// take (1280, 720) as the image centre.
	/// </summary>
	private static HoleDef.CoverageDef Coverage(string id, string tags, float x, float y, float z)
	{
		return new HoleDef.CoverageDef { id = id, tags = tags, imageWidth = 2560, imageHeight = 1440, cameraPos = new HoleDef.Position { x = x, y = y, z = z } };
	}

	/// <summary>The round the game would set up for the hole, the ball lying at the given point.</summary>
	private static GameSession Round(Vector3 ball, Player player = null)
	{
		// A 16-row by 8-column mask indexed as row i / 8 and column i % 8; cells in rows 2 to 5
		// and columns 2 to 5 are '1', a 4 by 4 block of 10-foot cells. With the terrain origin at
		// (-40, -140), that block covers x -20..20 and y -120..-80, provided rows count from
		// originY.
		string green = string.Concat(Enumerable.Range(0, 16 * 8).Select(i => i / 8 >= 2 && i / 8 < 6 && i % 8 >= 2 && i % 8 < 6 ? '1' : '0'));
		// Each row is 0.5 higher than the one before, from 0 in row 0 to 7.5 in row 15; the
		// invariant culture keeps the decimal point a dot whatever the machine's locale.
		string heights = string.Join(" ", Enumerable.Range(0, 16 * 8).Select(i => (i / 8 * 0.5f).ToString(System.Globalization.CultureInfo.InvariantCulture)));
		// The tee and pin positions come from renderObjects by id; the tee's avatarScale of 1.25
		// is what the golfer takes at the tee in the first test.
		HoleDef hole = new HoleDef
		{
			id = "H1",
			teeDefs = new[] { new TeeDef { id = "T1", coverageId = "tee1", avatarScale = 1.25f } },
			renderObjects = new[] { new HoleDef.Position { id = "T1" }, new HoleDef.Position { id = "P1", y = pin.y } }
		};
		GameSession round = new GameSession { courseId = "C1", courseMode = CourseMode.Full };
		round.HoleSessions.Add(new HoleSession { HoleDef = hole, PinId = "P1" });
		// Coverages, from the tee towards the pin: tee1 behind the tee at y 20, fairway at -40,
		// green and putt beyond the pin looking back, aerial high above mid-hole.
		round.ActiveHoleData = new HoleData
		{
			coverageDefs = new[]
			{
				Coverage("tee1", "ground,forward", 0, 20, 6), Coverage("fairway", "ground,forward", 0, -40, 6),
				Coverage("green", "green,reverse", 0, -130, 6), Coverage("putt", "putt,reverse", 0, -120, 4), Coverage("aerial", "aerial", 0, -50, 200)
			},
			terrain = new Terrain { originX = -40, originY = -140, cellSize = 10, columns = 8, rows = 16, greenMask = green, heightsText = heights }
		};
		// A caller that passes the logged-in player makes the round belong to it, which the
		// options and transparency tests depend on.
		PlayerGameSession playerRound = new PlayerGameSession { Player = player ?? new Player { UserId = "u1" }, TeeId = "T1" };
		playerRound.ShotParameters.StartPos = ball;
		round.AddPlayerGameSession(playerRound);
		round.ActivePlayerGameSession = playerRound;
		ClientSession.instance.activeGameSession = round;
		// Init resets the repository, so each call to Round replaces the clubs added by an earlier
		// test.
		EquipmentDefRepository.Init();
		EquipmentDefRepository.instance.Add(new ClubDef { Id = "D1", clubClass = "Driver" });
		ClubDef.ClubDistances wedge = new ClubDef.ClubDistances();
		// The wedge's only distance entry is a Pitch with a maximum of 40.
		wedge.distances.Add(new ClubDef.ClubDistances.Distance { swingType = "Pitch", max = 40 });
		EquipmentDefRepository.instance.Add(new ClubDef { Id = "PW", clubClass = "PW", clubDistances = wedge });
		EquipmentDefRepository.instance.Add(new ClubDef { Id = "PT", clubClass = "P" });
		return round;
	}

	/// <summary>The course camera standing at the coverage's camera, looking down the hole.</summary>
	private static GameCamera CourseCamera(GameSession round, string coverageId)
	{
		GameCamera camera = Prefab<GameCamera>("Prefabs/GameCamera");
		// Takes the coverage by id from the active hole; an unknown id leaves activeCoverageDef
		// null and the next line then throws.
		camera.activeCoverageDef = Array.Find(round.ActiveHoleData.coverageDefs, c => c.id == coverageId);
		camera.worldCamera.transform.position = camera.activeCoverageDef.cameraPos.unityPosition;
		// A fixed orthographic size, so the camera view does not depend on the prefab's own
		// setting.
		camera.worldCamera.orthographicSize = 20f;
		return camera;
	}

	/// <summary>The scene's course objects: pin and ball in place, the golfer with its skeleton and the given clubs.</summary>
	private static RenderObjectController CourseObjects(GameSession round, params string[] clubs)
	{
		RenderObjectController objects = Prefab<RenderObjectController>("Prefabs/RenderObjects");
		objects.pin.transform.position = MathHelper.TorrifenToUnityPosition(pin);
		objects.ball.transform.position = MathHelper.TorrifenToUnityPosition(round.ActivePlayerGameSession.ShotParameters.StartPos);
		// The golfer needs a skeleton before clubs can be attached, and ClubShown looks clubs up
		// under the skeleton's club root bone.
		objects.avatar.SetAvatarSkeleton(Prefab<AvatarSkeletonAsset>("Prefabs/Avatars/TORRIFEN_AVATAR_MALE"));
		foreach (string id in clubs)
		{
			ClubAsset club = Prefab<ClubAsset>("Prefabs/Clubs/" + id);
			// The club is renamed to its id so that ClubShown can find it with Find(id).
			club.name = id;
			objects.avatar.AddClubAsset(id, club);
		}
		return objects;
	}

	/// <summary>
	/// True when the club's object under the club root is active; Find returns null for a club
	/// never added, and the call then throws.
	/// </summary>
	private static bool ClubShown(AvatarGameController golfer, string id)
	{
		return golfer.GetAvatarSkeleton().clubRootBone.Find(id).gameObject.activeSelf;
	}

	/// <summary>
	/// At the tee, a driver shot aimed at (30, 0, 5) places the golfer at the origin, turns it to
	/// yaw 90, scales it by the tee's 1.25 and shows only the driver; a putt five feet from the pin
	/// then gives scale 1 and a see-through golfer.
	/// </summary>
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
		// Power changes only reach the swing after the meter reports itself active.
		round.ActivePlayerGameSession.SwingMeterParameters.NotifyChanges(SwingMeterParameters.EventFlags.Active);
		shot.Power = 60;
		shot.NotifyChanges(ShotParameters.EventFlags.Power);
		// A power of 60 gives a backswing of 0.6, a factor of 1/100, checked to three decimal
		// places.
		Assert.Equal(0.6f, swing.backswingPower, 3);
		golfer.EndShotSetup();

		shot.StartPos = new Vector3(0, -95, 0);
		shot.AimPos = pin;
		shot.ClubId = "PT";
		shot.SwingType = SwingType.Putt;
		// The camera stands in engine space 10 units past the ball at z 95, looking back up the
		// hole, so the golfer stands between it and the pin.
		GameCamera.instance.worldCamera.transform.position = new Vector3(0, 3, 85);
		golfer.SetupShot(shot);
		Assert.True(ClubShown(golfer, "PT"));
		Assert.False(ClubShown(golfer, "D1"));
		Assert.Equal(AvatarAnimationController.SwingType.Putt, swing.swingType);
		Assert.True(golfer.transform.localScale == Vector3.one);
		Assert.True(golfer.isTransparent);
	}

	/// <summary>
	/// The avatar coverage follows the ball's distance down the hole: tee1 at the tee, fairway at
	/// -50, green at -118. The shot-setup pan frames the golfer, gives the same result when run
	/// twice, and falls back to no pan at the minimum scale.
	/// </summary>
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
		// The pan eases over frames, so 60 frames are pumped before reading where it settled.
		EngineLoop.Frames(60);
		Rect golfer = Rect.MinMaxRect(1280, 720, 1280, 936);
		// Turns the pan and scale into the part of the 2560 by 1440 image on screen: left edge
		// pan.x / panScale, size 1280 by 720 divided by panScale, and y flipped, 1440 minus (pan.y
		// + 720) / panScale, because pan.y grows the other way from image rows.
		Rect shown = new Rect(camera.pan.x / camera.panScale, 1440 - (camera.pan.y + 720) / camera.panScale, 1280 / camera.panScale, 720 / camera.panScale);
		Assert.True(shown.Contains(golfer.min) && shown.Contains(golfer.max), shown + " frames " + golfer);
		// The top of the golfer's line must keep a gap of at least 17.5% of the view's height, 126
		// pixels at scale 1, to the edge of the view.
		Assert.True(shown.yMax - golfer.yMax >= 0.175f * 720 / camera.panScale, "above the bottom margin");
		Vector2 first = camera.pan;
		// A second request with nothing changed must not move the pan.
		CameraLogic.SetPanForShotSetup();
		EngineLoop.Frames(60);
		Assert.True(first == camera.pan, first.ToString());

		// A camera 150 units away, beyond the pin, gets no pan and the smallest scale.
		camera.worldCamera.transform.position = new Vector3(0, 6, 150);
		CameraLogic.SetPanForShotSetup();
		Assert.True(camera.pan == Vector2.zero);
		Assert.Equal(camera.minPanScale, camera.panScale);
	}

	/// <summary>
	/// The four badges are switched off first, so any that are active after Init were turned on by
	/// Init itself.
	/// </summary>
	private static CourseSelector CourseCard(string courseId)
	{
		CourseSelector card = Prefab<CourseSelector>("Prefabs/Entries/CourseSelector");
		foreach (GameObject badge in new[] { card.comingSoon, card.newCourse, card.fullCourse, card.lockedSelection })
			badge.SetActive(false);
		card.Init(CourseConfig.instance.FindByCourseId(courseId));
		return card;
	}

	/// <summary>
	/// C1 is open, C2 is locked until level 10 and marked new and full, and C3 is coming soon; the
	/// card loads its picture from the game server, showing a loading animation until the texture
	/// arrives.
	/// </summary>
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
		// The request path has a segment between /media/tablet/ and /courses/ that is not checked;
		// only its start and end are matched.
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

		// Without a purchase bundle timer, Init on the locked course C2 still fills in the name
		// but leaves the lock badge off.
		CourseSelector plain = Prefab<CourseSelector>("Prefabs/Entries/CourseSelector");
		plain.purchaseBundleTimer = null;
		plain.lockedSelection.SetActive(false);
		plain.Init(CourseConfig.instance.FindByCourseId("C2"));
		Assert.Equal("KESTREL LINKS", plain.courseNameTop.text);
		Assert.False(plain.lockedSelection.activeSelf);

		// The smaller course entry uses mixed-case names where the card above uses capitals.
		CourseDisplayEntry entry = Prefab<CourseDisplayEntry>("Prefabs/Entries/CourseDisplayEntry");
		entry.Init(CourseConfig.instance.FindByCourseId("C2"));
		Assert.Equal("Kestrel Links", entry.courseName.text);
		Assert.Equal("sc_flag_gb_hd", entry.courseFlag.mainTexture.name);
		RunUntil(() => entry.courseTexture.baseTexture.mainTexture != null);
	}

	/// <summary>
	/// In the in-game options panel, the face picker shows only its disabled image while the hand
	/// picker stays usable; Usable and Picker, at the end of the class, test the same rule against
	/// the course and whether the round is complete.
	/// </summary>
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
		// The panel is built over several frames; the hand entry's OptionValue being set is the
		// sign that the entries have been filled in.
		RunUntil(() => (panel = Find<OptionsPanel>()) != null && panel.handEntry.OptionValue != null);
		Assert.Equal("Face 1", panel.faceEntry.selection.text);
		Assert.Equal("face_01_male", panel.faceEntry.selectionImage.spriteName);
		Assert.Equal("face_01_male", panel.faceEntry.selectionDisabledImage.spriteName);
		Assert.True(panel.faceEntry.selectionDisabledImage.gameObject.activeSelf);
		Assert.False(panel.faceEntry.selectionImage.gameObject.activeSelf);
		Assert.True(panel.handEntry.selectionImage.gameObject.activeSelf);

		// One click on the hand's forward rocker switches to left-handed; the label and sprite
		// change over frames, hence RunUntil.
		UICamera.Notify(panel.handEntry.rockerForward.gameObject, "OnClick", null);
		RunUntil(() => panel.handEntry.selection.text == "Left-handed");
		Assert.Equal("hand_left", panel.handEntry.selectionImage.spriteName);

		// With course JV1 even the hand picker is locked; once the round is complete the face
		// picker is usable again.
		round.courseId = "JV1";
		Assert.False(Usable(Picker(AvatarCustomizationConfig.BodyPart.Hand)));
		round.IsComplete = true;
		Assert.True(Usable(Picker(AvatarCustomizationConfig.BodyPart.Face)));
	}

	/// <summary>The gear catalogue as the game holds it: a rare branded polo and a plain hat, each with one level.</summary>
	private static void Gear()
	{
		// Init clears the repository, so each test that calls Gear starts from only these two
		// items.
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

	/// <summary>
	/// A row for the equipped rare polo shows its name, level, brand and specs and, with the hat
	/// worn over it, a second picture; a friend's row shows no level or specs and loads the female
	/// hat picture; an unequipped item with nothing worn over it shows the no-asset and
	/// locked-appearance states.
	/// </summary>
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
		// The rarity tint must match what GearLogic gives for Rare.
		Assert.Equal(GearLogic.RarityColorWithTransparentCommon(TORRIFEN.DAO.GameServer.GearRarity.Rare), row.itemRarity.color);
		RunUntil(() => row.itemTexture.mainTexture != null && row.appearanceItemTexture.mainTexture != null && row.brandTexture.mainTexture != null);
		Assert.False(row.loader.activeSelf || row.appearanceItemloader.activeSelf);
		Assert.Contains(StandIns.GameServer.received, r => r.EndsWith("/wearables/shirt_polo_male_sml.png"));
		Assert.Contains(StandIns.GameServer.received, r => r.EndsWith("/wearables/hat_default_male_sml.png"));

		// A null appearance list for a friend with the female avatar must not break Init.
		Player friend = new Player { UserId = "u9", MobileAvatarAssetId = "TORRIFEN_AVATAR_FEMALE", playerAppearanceGear = null };
		row = Prefab<AvatarProfileInventoryEntry>("Prefabs/Entries/AvatarProfileInventoryEntry");
		row.Init(new ApparelItem("hat_plain", "hat_default"), friend);
		Assert.Equal(string.Empty, row.itemLevel.text);
		Assert.False(row.viewSpecsButton.gameObject.activeSelf || row.brandTexture.gameObject.activeSelf || row.appearanceLockedSection.activeSelf);
		RunUntil(() => row.itemTexture.mainTexture != null);
		Assert.Contains(StandIns.GameServer.received, r => r.EndsWith("/wearables/hat_default_female_sml.png"));

		// Taking the polo off and clearing the worn-over list brings back the no-asset and
		// locked-appearance states.
		player.playerEquippedGear.Remove("polo_pro");
		player.playerAppearanceGear = null;
		row = Prefab<AvatarProfileInventoryEntry>("Prefabs/Entries/AvatarProfileInventoryEntry");
		row.Init(new ApparelItem("polo_pro", "shirt_polo_male"), player);
		Assert.True(row.noAssetOption.activeSelf && row.appearanceLockedSection.activeSelf);
		Assert.False(row.brandOption.activeSelf || row.loader.activeSelf || row.noAssetAppearanceOption.activeSelf);
	}

	/// <summary>A worn piece's model: a root holding the mesh's renderer.</summary>
	private static GameObject Piece(string name)
	{
		GameObject piece = new GameObject(name);
		// The renderer sits on a child of the root, so the dresser has to reach below the piece's
		// root to find it.
		new GameObject(name + "Mesh").AddComponent<Renderer>().transform.parent = piece.transform;
		return piece;
	}

	/// <summary>
	/// Setting rebuild makes the dresser put each slot's mesh under the skeleton's skinned wearable
	/// root and give it its own material.
	/// </summary>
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
		// The rebuild happens on a later frame and clears the flag when done.
		EngineLoop.Frames(2);
		Assert.False(dresser.rebuild);
		Renderer torso = skeleton.GetWearable(WearableSlot.Torso);
		Renderer head = skeleton.GetWearable(WearableSlot.Head);
		Assert.True(torso && head && torso.transform.parent == skeleton.skinnedWearableRoot);
		Assert.True(torso.material && head.material);
		// A slot with a colour texture uses it as the main texture and takes its tint: polo with
		// red.
		Assert.Same(polo, torso.material.mainTexture);
		Assert.Equal(Color.red, torso.material.color);
		Assert.Equal("skin_base", head.material.mainTexture.name);
		// The head has no colour texture, so it keeps the skin texture and is white, not its black
		// tint.
		Assert.Equal(Color.white, head.material.color);
		// The shared skin material stays white, so the dresser changed copies of it rather than
		// the asset.
		Assert.Equal(Color.white, skin.color);

		Texture2D tan = new Texture2D(1, 1) { name = "skin_tan" };
		SkinTextureChanger changer = Prefab<SkinTextureChanger>("Prefabs/SkinTextureChanger");
		changer.colorTint = new Color(0.8f, 0.6f, 0.4f);
		changer.textureSwap = new[] { new SkinTextureChanger.TextureSwap { texture = tan, baseTextureName = "skin_base" } };
		// Only materials whose texture was skin_base are swapped to the tan texture and tinted;
		// the polo torso is untouched and the skin asset keeps skin_base.
		changer.UpdateSkinColor(skeleton.gameObject);
		Assert.Same(tan, head.material.mainTexture);
		Assert.Equal(changer.colorTint, head.material.color);
		Assert.Same(polo, torso.material.mainTexture);
		Assert.Equal("skin_base", skin.mainTexture.name);

		Texture2D dark = new Texture2D(1, 1) { name = "skin_dark" };
		changer.textureSwap[0].texture = dark;
		// The head's texture is now skin_tan, yet the swap still applies, so the changer does not
		// match on the current texture's name alone.
		changer.UpdateSkinColor(skeleton.gameObject);
		Assert.Same(dark, head.material.mainTexture);
	}

	/// <summary>
	/// With the ball 18 feet short of the pin, the grid spans the ball and the pin; drop balls sit
	/// on the green and roll forward, downhill away from the tee.
	/// </summary>
	[Fact]
	public void PuttingGridCoversBallAndPinWithDropBallsOnTheGreenRollingDownhill()
	{
		GameSession round = Round(new Vector3(0, -82, 0));
		Transform camera = CourseCamera(round, "green").worldCamera.transform;
		camera.position = new Vector3(0, 4, 70);
		PuttGreenController controller = Prefab<PuttGreenController>("Prefabs/PuttGreen");
		// The controller stays inactive until a shot setup begins.
		EngineLoop.Frame();
		Assert.False(controller.gameObject.activeSelf);

		controller.BeginShotSetup(round.ActivePlayerGameSession.ShotParameters);
		PuttGreen grid = controller.puttGreen;
		// 5 columns by 14 rows: from x -4 to 4 and z 78 to 104 in world space, and higher at the
		// tee end (3.1) than past the pin (1.8), as the green slopes.
		Assert.Equal(5 * 14, grid.vertices.Length);
		Assert.True(grid.transform.TransformPoint(grid.vertices[0]) == new Vector3(-4, 3.1f, 78));
		Assert.True(grid.transform.TransformPoint(grid.vertices[69]) == new Vector3(4, 1.8f, 104));
		Assert.Equal(60, grid.dropBallPositions.Count);
		Assert.All(grid.dropBallPositions, p => Assert.True(p.z > 80 && p.z <= 104 && Mathf.Abs(p.x) <= 4));
		Assert.All(grid.dropBallDirections, d => Assert.True(d == Vector3.forward));
		// The first two rows of five vertices lie off the green and have a positive distance to
		// it; all the rest lie on it.
		Assert.True(grid.distanceToGreen.Take(10).All(d => d > 0) && grid.distanceToGreen.Skip(10).All(d => d == 0));

		// A ball 220 feet behind the tee, outside the terrain, still gets a 3-wide grid, 76 rows
		// long, starting next to the camera.
		round.ActivePlayerGameSession.ShotParameters.StartPos = new Vector3(0, 220, 0);
		camera.position = new Vector3(0, 4, -215);
		controller.BeginShotSetup(round.ActivePlayerGameSession.ShotParameters);
		Assert.Equal(3 * 76, grid.vertices.Length);
		Assert.True(grid.transform.TransformPoint(grid.vertices[0]) == new Vector3(-4, grid.vertices[0].y, -214));
		Assert.Equal(new[] { 5f, 301f }, new[] { grid.vertices[3].z, grid.vertices[grid.vertices.Length - 1].z });
	}

	/// <summary>
	/// Shows the session's convenience properties reading through to the active hole, player and
	/// gear, then the timer pruning power-ups and the accuracy panel's balloon tween.
	/// </summary>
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
		// The only equipped gear is the polo, whose level 1 gives 5 percent XP.
		Assert.Equal(5f, round.LocalPlayerGearStats.Single().percentXp);
		// Any tournament id turns the round into a tournament.
		round.tournamentId = Guid.NewGuid().ToString();
		Assert.True(round.isTournament);

		int updates = 0;
		player.onPlayerUpdate += p => updates++;
		// Only a power-up that has expired and is marked removeWhenExpired is dropped; a running
		// one and an expired unmarked one stay.
		player.PowerUpItems.AddRange(new[]
		{
			new Player.PowerUpItem { Id = "expired", removeWhenExpired = true, Expires = DateTime.UtcNow.AddMinutes(-1) },
			new Player.PowerUpItem { Id = "running", removeWhenExpired = true, Expires = DateTime.UtcNow.AddMinutes(5) },
			new Player.PowerUpItem { Id = "kept", Expires = DateTime.UtcNow.AddMinutes(-1) }
		});
		// The timer prunes on its next frame and raises one player update for the whole batch.
		new GameObject("ObjectTimer").AddComponent<ObjectTimer>();
		EngineLoop.Frame();
		Assert.Equal(new[] { "running", "kept" }, player.PowerUpItems.Select(p => p.Id));
		Assert.Equal(1, updates);

		FTEAccuracyPanel panel = FTEAccuracyPanel.Create();
		TweenAlpha balloon = panel.playTween.gameObject.AddComponent<TweenAlpha>();
		balloon.tweenGroup = panel.ballonTweenGroup;
		balloon.from = 0f;
		bool shown = false;
		// The balloons take longer than 30 frames; once done the tween has reached an alpha of 1.
		panel.StartCoroutine(Then(panel.ShowBalloons(), () => shown = true));
		EngineLoop.Frames(30);
		Assert.False(shown);
		RunUntil(() => shown);
		Assert.Equal(1f, balloon.value);
	}

	/// <summary>
	/// Each swing type and club class gives one animation; during shot setup a change of swing type
	/// only takes effect once the swing meter goes inactive, and none after setup ends.
	/// </summary>
	[Fact]
	public void SwingAnimationFollowsClubAndSwingAndChangesOnlyWhileIdle()
	{
		LogIn();
		GameSession round = Round(Vector3.zero, ClientSession.instance.activePlayer);
		EquipmentDefRepository.instance.Add(new ClubDef { Id = "3W", clubClass = "Wood" });
		EquipmentDefRepository.instance.Add(new ClubDef { Id = "4H", clubClass = "Hybrid" });
		ShotParameters shot = round.ActivePlayerGameSession.ShotParameters;
		CourseCamera(round, "tee1");
		AvatarGameController golfer = CourseObjects(round, "D1", "PW").avatar;
		AvatarAnimationController swing = golfer.GetAnimationController();
		// Woods and hybrids give FullFar, a punch with the wedge gives FullClose, the wedge's
		// Flop, Pitch and Chip keep their own animations, and a Drive with the driver gives
		// FullClose.
		var cases = new (SwingType, string, AvatarAnimationController.SwingType)[]
		{
			(SwingType.Full, "3W", AvatarAnimationController.SwingType.FullFar), (SwingType.Punch, "4H", AvatarAnimationController.SwingType.FullFar),
			(SwingType.Punch, "PW", AvatarAnimationController.SwingType.FullClose), (SwingType.Flop, "PW", AvatarAnimationController.SwingType.Flop),
			(SwingType.Pitch, "PW", AvatarAnimationController.SwingType.Pitch), (SwingType.Chip, "PW", AvatarAnimationController.SwingType.Chip),
			(SwingType.Drive, "D1", AvatarAnimationController.SwingType.FullClose)
		};
		foreach (var (swingType, club, animation) in cases)
		{
			shot.SwingType = swingType;
			shot.ClubId = club;
			golfer.SetupShot(shot);
			Assert.Equal(animation, swing.swingType);
		}

		golfer.SetPlayerGameSession(round.ActivePlayerGameSession);
		golfer.BeginShotSetup(shot);
		// An active meter holds the animation: the chip below leaves it at FullClose from the last
		// case, while the club and the facing still change.
		round.ActivePlayerGameSession.SwingMeterParameters.NotifyChanges(SwingMeterParameters.EventFlags.Active);
		shot.SwingType = SwingType.Chip;
		shot.ClubId = "PW";
		shot.AimPos = new Vector3(-30, 0, 0);
		shot.NotifyChanges(ShotParameters.EventFlags.SwingType | ShotParameters.EventFlags.ClubId | ShotParameters.EventFlags.AimPos);
		Assert.Equal(AvatarAnimationController.SwingType.FullClose, swing.swingType);
		Assert.True(ClubShown(golfer, "PW") && !ClubShown(golfer, "D1"));
		// Aiming at (-30, 0, 0) turns the golfer to yaw -90, the mirror of yaw 90 for the aim at
		// +30 in the first test.
		Assert.True(golfer.transform.eulerAngles == new Vector3(0, -90, 0));
		round.ActivePlayerGameSession.SwingMeterParameters.NotifyChanges(SwingMeterParameters.EventFlags.Inactive);
		// Once the meter is inactive, any later shot change brings in the pending Chip.
		shot.NotifyChanges(ShotParameters.EventFlags.PowerShape);
		Assert.Equal(AvatarAnimationController.SwingType.Chip, swing.swingType);

		// After EndShotSetup the golfer no longer follows shot changes.
		golfer.EndShotSetup();
		shot.SwingType = SwingType.Putt;
		shot.NotifyChanges(ShotParameters.EventFlags.SwingType);
		Assert.Equal(AvatarAnimationController.SwingType.Chip, swing.swingType);
	}

	/// <summary>
	/// Both waits run at once on the same downswing: the Contact one finishes first while the swing
	/// is still moving, the Complete one only when the swing is idle again.
	/// </summary>
	[Fact]
	public void DownswingWaitsEndAtContactOrAtTheEndOfTheMotion()
	{
		GameSession round = Round(Vector3.zero);
		AvatarGameController golfer = CourseObjects(round).avatar;
		AvatarAnimationController swing = golfer.GetAnimationController();
		golfer.PlayDownswing();
		bool contact = false, complete = false;
		golfer.StartCoroutine(Then(golfer.WaitForDownSwing(AvatarGameController.BlockMode.Contact), () => contact = true));
		golfer.StartCoroutine(Then(golfer.WaitForDownSwing(AvatarGameController.BlockMode.Complete), () => complete = true));
		RunUntil(() => contact);
		Assert.False(complete || swing.IsIdle());
		RunUntil(() => complete);
		Assert.True(swing.IsIdle());
	}

	/// <summary>
	/// The golfer turns see-through only while putting on the green with the camera looking past it
	/// at the pin; turning left-handed, turning the camera, ending setup or standing off the green
	/// turns it back.
	/// </summary>
	[Fact]
	public void GolferTurnsSeeThroughOnlyOnTheGreenFacingThePinThatItHidesOnScreen()
	{
		LogIn();
		GameSession round = Round(new Vector3(2.5f, -90, 0), ClientSession.instance.activePlayer);
		ShotParameters shot = round.ActivePlayerGameSession.ShotParameters;
		shot.AimPos = pin;
		shot.ClubId = "PT";
		shot.SwingType = SwingType.Putt;
		Transform camera = CourseCamera(round, "putt").worldCamera.transform;
		camera.position = new Vector3(2.5f, 3, 80);
		AvatarGameController golfer = CourseObjects(round, "PT").avatar;
		golfer.SetPlayerGameSession(round.ActivePlayerGameSession);
		golfer.SetupShot(shot);
		Assert.True(golfer.isTransparent);

		// Changing handedness turns the skeleton's parent to the left-handed stance at once, but
		// transparency is only worked out again at the next setup.
		OptionsLogic.SetAvatarHandedness(true);
		Assert.True(golfer.GetAvatarSkeleton().transform.parent.localEulerAngles == golfer.stanceRotationLeft);
		Assert.True(golfer.GetAnimationController().leftHanded);
		// Standing left-handed, the golfer no longer hides the pin from this camera.
		golfer.SetupShot(shot);
		Assert.False(golfer.isTransparent);
		OptionsLogic.SetAvatarHandedness(false);
		golfer.SetupShot(shot);
		Assert.True(golfer.isTransparent);

		// A camera turned 40 degrees away from the pin takes the golfer out of the pin's line of
		// sight.
		camera.eulerAngles = new Vector3(0, 40, 0);
		golfer.UpdateTransparency(false);
		Assert.False(golfer.isTransparent);
		camera.eulerAngles = Vector3.zero;
		golfer.EndShotSetup();
		Assert.False(golfer.isTransparent);

		// At y -75 the ball is off the green square, so the golfer stays solid.
		shot.StartPos = new Vector3(2.5f, -75, 0);
		camera.position = new Vector3(2.5f, 3, 65);
		golfer.SetupShot(shot);
		Assert.False(golfer.isTransparent);

		// SetTransparent forces the state, and setting up the settings screen's avatar turns it
		// off again.
		golfer.SetTransparent(true);
		Assert.True(golfer.isTransparent);
		RenderObjectController.instance.SetAvatarForSettingsScreen(true, true);
		Assert.False(golfer.isTransparent);
	}

	/// <summary>
	/// The tee's own zoom coverage wins while it exists; with an unknown id there is none.
	/// Otherwise the reversed putt coverage is used when the ball is close to the pin for the
	/// swing, and aerial when not.
	/// </summary>
	[Fact]
	public void ZoomCameraIsTheTeesOwnElseReversedFromThePinWhenCloseElseAerial()
	{
		GameSession round = Round(Vector3.zero);
		ShotParameters shot = round.ActivePlayerGameSession.ShotParameters;
		TeeDef tee = round.ActiveHoleSession.HoleDef.teeDefs[0];
		tee.zoomCoverageId = "aerial";
		Assert.Equal("aerial", CameraLogic.FindZoomCamera().id);
		tee.zoomCoverageId = "gone";
		Assert.Null(CameraLogic.FindZoomCamera());

		shot.StartPos = new Vector3(0, -50, 0);
		shot.ClubId = "PW";
		// Cutoffs lie between 150 and 153 for a drive and between 120 and 123 for a pitch; a full
		// swing at 30 goes aerial, while a putt stays on the putt coverage even at 300.
		var cases = new (SwingType, float, string)[]
		{
			(SwingType.Drive, 150, "putt"), (SwingType.Drive, 153, "aerial"), (SwingType.Pitch, 120, "putt"), (SwingType.Pitch, 123, "aerial"),
			(SwingType.Full, 30, "aerial"), (SwingType.Putt, 300, "putt")
		};
		foreach (var (swingType, distance, coverage) in cases)
		{
			shot.SwingType = swingType;
			shot.distanceToPin = distance;
			Assert.Equal(coverage, CameraLogic.FindZoomCamera().id);
		}
		shot.SwingType = SwingType.Full;
		// Ten feet from the pin, a full swing also gets the putt coverage.
		shot.StartPos = new Vector3(0, -90, 0);
		Assert.Equal("putt", CameraLogic.FindZoomCamera().id);

		// With the named tag, the fairway coverage is chosen; for a tag no coverage has, the putt
		// coverage is returned.
		round.ActiveHoleData.coverageDefs[1].tags = "ground,forward,red";
		Assert.Equal("fairway", CameraLogic.FindJalleviaZoomCamera("red").id);
		Assert.Equal("putt", CameraLogic.FindJalleviaZoomCamera("blue").id);
	}

	/// <summary>
	/// The cache holds three loaders, drops the oldest unlocked one and clears its texture; a new
	/// loader for a cached coverage replaces the old one, and preparing the shot's camera changes
	/// hands the needed loaders out of the cache.
	/// </summary>
	[Fact]
	public void CoverageCacheHoldsThreeLoadersPurgingTheOldestUnlockedAndKeepsOnlyTheShotsCoverages()
	{
		GameSession round = Round(Vector3.zero);
		CourseCamera(round, "tee1");
		CoverageLoaderCache cache = CoverageLoaderCache.instance;
		cache.Clear();
		HoleDef.CoverageDef[] defs = round.ActiveHoleData.coverageDefs;
		GameCamera.CoverageLoader[] loaders = defs.Select(d =>
		{
			GameCamera.CoverageLoader loader = new GameCamera.CoverageLoader(d);
			loader.StartLoading();
			// The pause makes each loader start later than the one before it, so the cache has a
			// distinct oldest loader.
			System.Threading.Thread.Sleep(5);
			return loader;
		}).ToArray();
		cache.Add(loaders[0]);
		cache.Add(loaders[1]);
		cache.Add(loaders[2]);
		cache.Lock(defs[0]);
		// The fourth add drops fairway, the oldest unlocked, because tee1 is locked.
		cache.Add(loaders[3]);
		Assert.Equal(new[] { "tee1", "green", "putt" }, cache.GetAllCoverageIds());
		Assert.Null(loaders[1].texture);
		cache.Unlock(defs[0]);
		// Once unlocked, tee1 is now the oldest and makes room for aerial.
		cache.Add(loaders[4]);
		Assert.Equal(new[] { "green", "putt", "aerial" }, cache.GetAllCoverageIds());
		Assert.Null(loaders[0].texture);
		// A second loader for the green replaces the cached one and clears the old one's texture.
		GameCamera.CoverageLoader again = new GameCamera.CoverageLoader(defs[2]);
		cache.Add(again);
		Assert.Same(again, cache.Find(defs[2]));
		Assert.Null(loaders[2].texture);
		// Adding a loader already in the cache evicts nothing; aerial keeps its texture.
		cache.Add(again);
		Assert.NotNull(loaders[4].texture);

		// From the tee to a ball at -95, the changes are tee1 then fairway, with aerial as the
		// fallback for the second, and they are taken out of the cache so only aerial is left.
		ShotCameraSelection.CameraChange[] changes = CameraLogic.PrepareCameraChanges(new ShotResult { endPos = new Vector3(0, -95, 0) }, defs[0]);
		Assert.Equal(new[] { "tee1", "fairway" }, changes.Select(c => c.coverageDef.id));
		Assert.Equal("aerial", changes[1].fallbackCoverageDef.id);
		Assert.Equal(new[] { "aerial" }, cache.GetAllCoverageIds());
		Assert.True(changes.All(c => c.coverageLoader.texture != null && !cache.Contains(c.coverageLoader)));
		// Cleanup releases the textures of the changes only, not of what is still cached.
		CameraLogic.CleanupCameraChanges(changes);
		Assert.True(changes.All(c => c.coverageLoader.texture == null));
		Assert.NotNull(loaders[4].texture);
		// Clearing the cache also clears its loaders' textures.
		cache.Clear();
		Assert.Empty(cache.GetAllCoverageIds());
		Assert.Null(loaders[4].texture);
	}

	[Fact]
	public void CoverageListsHoleIncludesAndCourseDifficultiesLoadFromTheirXml()
	{
		CoverageDefConfig coverages = XmlHelper.ParseXml<CoverageDefConfig>(
			"<coverageDefs><coverage id='tee1' imageWidth='2048' imageHeight='1536' tags='ground,forward'><cameraPos x='1' y='2' z='3' /></coverage><coverage id='aerial' tags='aerial' /></coverageDefs>");
		Assert.Equal(new[] { "tee1", "aerial" }, coverages.coverageDefs.Select(c => c.id));
		// Course (x, y, z) becomes engine (x, z, -y): cameraPos (1, 2, 3) gives (1, 3, -2).
		Assert.True(coverages.coverageDefs[0].HasTag("forward") && coverages.coverageDefs[0].cameraPos.unityPosition == new Vector3(1, 3, -2));
		// A list with no coverages gives null, not an empty array.
		Assert.Null(XmlHelper.ParseXml<CoverageDefConfig>("<coverageDefs />").coverageDefs);

		CoverageIncludeDef include = XmlHelper.ParseXml<CoverageIncludeDef>(
			"<hole><ambientSounds><ambientBackgroundSound id='bg' assetId='wind' /><AmbientSounds><AmbientSound id='a1' assetId='birds' surfaceId='trees' minDistance='5' maxDistance='50' /></AmbientSounds></ambientSounds>"
			+ "<map id='m1' mapLeftXPos='10' url='maps/h1.png'><mapAsset id='pin' feetPerPixel='1.5' /><mapAsset id='tee' tabletPosXLeft='300' /></map></hole>");
		Assert.Equal("wind", include.sounds.background.assetId);
		Assert.Equal(50, include.sounds.ambients.Single().maxDistance);
		Assert.Equal(1.5f, include.miniMap.GetMiniMapAsset("pin").feetPerPixel);
		// The pin asset does not set tabletPosXLeft and reads 512.
		Assert.Equal(512f, include.miniMap.GetMiniMapAsset("pin").tabletPosXLeft);
		Assert.Equal(300f, include.miniMap.GetMiniMapAsset("tee").tabletPosXLeft);
		Assert.Null(include.miniMap.GetMiniMapAsset("flag"));
		// A hole without a map element has no mini map.
		Assert.Null(XmlHelper.ParseXml<CoverageIncludeDef>("<hole />").miniMap);

		CourseDifficulties difficulties = XmlHelper.ParseXml<CourseDifficulties>(
			"<CourseDifficulties><CTTH><Course Id='C2' Ranking='4.5' /></CTTH><Courses><Course Id='C1'><StrokePlayTypes><StrokePlayType Id='Full18' rank='3' /><StrokePlayType Id='Front9' rank='1.5' /></StrokePlayTypes></Course></Courses>"
			+ "<RankedTierDefaults><Tier Id='Default' Pin='P1' Tee='T1' GreenSpeed='Medium' Wind='Light' Lies='Even' /><Tier Id='Amateur' Pin='P2' Tee='T2' GreenSpeed='Fast' Wind='Strong' Lies='Uneven' /></RankedTierDefaults></CourseDifficulties>");
		// Random3 has no rank of its own and gives the Full18 rank, 3.
		Assert.Equal(3f, difficulties.GetStrokePlayCourseRanking("C1", StrokePlayEntry.StrokePlayType.Random3));
		Assert.Equal(1.5f, difficulties.GetStrokePlayCourseRanking(new GameSelectionCommand.PlayCourse { courseData = CourseConfig.instance.FindByCourseId("C1"), holeSelection = StrokePlayEntry.StrokePlayType.Front9 }));
		// A hole selection missing from the course gives 0, as does an unknown course.
		Assert.Equal(0f, difficulties.GetStrokePlayCourseRanking("C1", StrokePlayEntry.StrokePlayType.Back9));
		Assert.Equal(0f, difficulties.GetStrokePlayCourseRanking("C9", StrokePlayEntry.StrokePlayType.Full18));
		Assert.Equal(4.5f, difficulties.GetCTTHCourseRanking(new GameSelectionCommand.PlayCourse { courseData = CourseConfig.instance.FindByCourseId("C2") }));
		Assert.Equal(0f, difficulties.GetCTTHCourseRanking(new GameSelectionCommand.PlayCourse { courseData = CourseConfig.instance.FindByCourseId("C1") }));
		Assert.Equal(WindSpeed.Strong, difficulties.GetRankedTierDefaultsForTier(Tier.Amateur).windSpeed);
		// TourChampion is not listed and falls back to the Default tier, pin P1.
		Assert.Equal("P1", difficulties.GetRankedTierDefaultsForTier(Tier.TourChampion).pin);
	}

	/// <summary>
	/// Init resets the row's scale to 1 and fits the box collider and the highlight to one 220 by
	/// 50 area.
	/// </summary>
	[Fact]
	public void CountryRowsTakeOneHitAreaAndShowTheirSelection()
	{
		CountrySelectionEntry row = Prefab<CountrySelectionEntry>("Prefabs/Entries/CountrySelectionEntry");
		row.transform.localScale = Vector3.one * 2;
		row.Init("Canada", true);
		Assert.Equal("Canada", row.textLabel.text);
		Assert.True(row.transform.localScale == Vector3.one);
		BoxCollider hitArea = row.GetComponent<BoxCollider>();
		// The collider is centred at x 90, z -3, and has zero depth.
		Assert.True(hitArea.center == new Vector3(90, 0, -3) && hitArea.size == new Vector3(220, 50, 0));
		UISprite highlight = row.selectedHighlight.GetComponent<UISprite>();
		Assert.Equal(new[] { 220, 50 }, new[] { highlight.width, highlight.height });
		Assert.True(row.selectedHighlight.activeSelf);
		row.Init("Chile", false);
		Assert.False(row.selectedHighlight.activeSelf);
	}

	/// <summary>
	/// Neighbours are matched on position, so vertices 0 and 4, both at the origin, share
	/// neighbours across the seam; Laplacian smoothing moves each vertex to the mean of its
	/// neighbours.
	/// </summary>
	[Fact]
	public void MeshNeighboursAreFoundByPositionAcrossSeamsAndSmoothingAveragesThem()
	{
		Vector3[] vertices = { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(2, 2, 0), new Vector3(0, 2, 0), new Vector3(0, 0, 0), new Vector3(-2, 2, 0), new Vector3(9, 9, 9) };
		int[] triangles = { 0, 1, 2, 0, 2, 3, 4, 3, 5 };
		// Triangles (0, 1, 2) and (0, 2, 3) give 1, 2 and 3; triangle (4, 3, 5), through vertex 4
		// at the same spot, adds 5; 3 appears once.
		Assert.Equal(new[] { 1, 2, 3, 5 }, MeshUtils.findAdjacentNeighborIndexes(vertices, triangles, Vector3.zero));
		Assert.Equal(new[] { vertices[1], vertices[2], vertices[3], vertices[5] }, MeshUtils.findAdjacentNeighbors(vertices, triangles, Vector3.zero));
		// Vertex 6 belongs to no triangle and has no neighbours.
		Assert.Empty(MeshUtils.findAdjacentNeighbors(vertices, triangles, vertices[6]));

		Vector3[] smooth = SmoothFilter.laplacianFilter(vertices, triangles);
		// Vertex 1's neighbours are (0, 0, 0) and (2, 2, 0), mean (1, 1, 0).
		Assert.True(smooth[1] == new Vector3(1, 1, 0));
		// The origin's neighbours (2, 0, 0), (2, 2, 0), (0, 2, 0), (-2, 2, 0) sum to (2, 6, 0),
		// divided by 4 giving (0.5, 1.5, 0), for both copies of the origin.
		Assert.True(smooth[0] == new Vector3(0.5f, 1.5f, 0) && smooth[4] == smooth[0]);
		// A vertex with no neighbours goes to zero instead of keeping its place.
		Assert.True(smooth[6] == Vector3.zero);

		Vector3[] previous = vertices.Select(v => v + Vector3.up).ToArray();
		// With alpha 0.5 and beta 1, vertex 2 ends halfway between its current and previous
		// positions.
		Vector3[] held = SmoothFilter.hcFilter(vertices, previous, triangles, 0.5f, 1f);
		Assert.True(held[2] == (vertices[2] + previous[2]) / 2);
	}

	private static AvatarSelectorEntry Picker(AvatarCustomizationConfig.BodyPart part)
	{
		AvatarSelectorEntry picker = Prefab<AvatarSelectorEntry>("Prefabs/Entries/AvatarSelectorEntry");
		// The collider is added before Init so that Usable can read whether Init disabled it.
		picker.gameObject.AddComponent<BoxCollider>();
		picker.Init(part);
		return picker;
	}

	/// <summary>
	/// Usable means the collider takes clicks and the picker shows its active selection image, not
	/// the disabled one.
	/// </summary>
	private static bool Usable(AvatarSelectorEntry picker)
	{
		return picker.GetComponent<BoxCollider>().enabled && picker.selectionImage.gameObject.activeSelf;
	}
}
