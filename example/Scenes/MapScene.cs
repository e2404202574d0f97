/*
 * Builds the map scene. The root holds the object generator, the decoy, PvP, tutorial and general
 * UI controllers and the general dialogs. Under it are two views, MapView and CatchView. Each
 * view's objects are then handed to its view controller through field name and value pairs.
 * CameraSceneController is added last, with both views and both cameras, to switch between them.
 */
using System.Collections.Generic;
using Game;
using Map;
using UnityEngine;
using UnityEngine.UI;
using static SceneLoader;

// Scene 2 "Map": the map view (world, player, map camera, map UI) and the catch view (the cat in the phone camera,
// the spheres, the throw area, its UI); CameraSceneController switches between them. The managers of the scene
// and the general dialogs (tutorial, achievements, quests, lure, PvP) stay on the scene's root.
public static class MapScene
{
	public static void Build()
	{
		GameObject root = new GameObject("Map");
		// The generator's factory sits on the same root; distance is 12 and cellCount 1.
		ObjectGenerator generator = Add<ObjectGenerator>(root, "objectFactory", root.AddComponent<ObjectFactory>(), "distance", 12f);
		generator.cellCount = 1;
		root.AddComponent<Decoy>();
		root.AddComponent<PvPController>();
		TutorialManager tm = root.AddComponent<TutorialManager>();
		GeneralUIController gui = root.AddComponent<GeneralUIController>();

		// ---- map view ----
		GameObject map = Go("MapView", root);
		Go("World", map).AddComponent<World>();
		// The player object starts inactive.
		AnimatedPlayer player = Go("Player", map, false).AddComponent<AnimatedPlayer>();
		player.gameObject.AddComponent<SpriteRenderer>();
		GameObject mapCamera = Go("MapCamera", map);
		// The map camera hangs 400 units up, turned 90 degrees about X to look straight down.
		// Program.Tap projects items through this same camera.
		mapCamera.transform.position = new Vector3(0, 400, 0);
		mapCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
		Camera mapCam = mapCamera.AddComponent<Camera>();
		Add<MapController>(map, "player", player, "playerCamera", mapCamera.AddComponent<TrackerCamera>());
		map.AddComponent<BackTracker>();
		MapViewController mvc = map.AddComponent<MapViewController>();

		GameObject ui = Go("MapUI", map);
		ClickController click = Go("MapTouch", ui).AddComponent<ClickController>();
		click.mapCamera = mapCam;
		Txt(ui, "LevelTitle", "level");
		Text level = Txt(ui, "Level");
		Text coins = Txt(ui, "Coins");
		coins.transform.position = new Vector3(1000, 1850, 0);
		FadeText notify = Go("CoinsFound", ui).AddComponent<FadeText>();
		notify.offset = 5;
		Button menuButton = Btn(ui, "PlayerMenu", null, mvc.PlayerMenuButtonClick);
		Btn(ui, "Back", null, mvc.BackButtonClick);
		CounterButton lure = Counter(ui, "Lure", mvc.OnCreateLureButtonClick, tm.CheckState);
		// The lure timer reuses the counter button's cdText, read with Get.
		Add<LureTimer>(lure.gameObject, "timerText", Get(lure, "cdText"));
		CounterButton pvp = Counter(ui, "PvP", mvc.OnPvPButtonClick);
		Add<PvPTimer>(pvp.gameObject, "timerText", Get(pvp, "cdText"), "timerBckg", Go("TimerBackground", pvp.gameObject, false));
		GameObject tint = Go("DialogTint", map, false);
		GameObject loading = Go("Loading", map, false);
		ProgressDialog progress = loading.AddComponent<ProgressDialog>();
		progress.title = Txt(loading, "Text");
		progress.circleImg = Go("Circle", loading).transform;
		AlertDialog achieve = Windows.NewAchievement(map, "NewAchievement");
		// The view controller receives the progress dialog, the tint, the achievement window, the
		// no-GPS and no-internet dialogs, both timers, the level, XP and coin displays and the
		// buttons.
		Set(mvc, "loadingDialog", progress, "dialogPanel", tint, "achieveView", achieve, "achieveWindow", achieve.GetComponent<TakeAchieveWindow>(),
			"noGPSDialog", Dlg(map, "NoGps", "no_gps_android", "turn_on_android", null),
			"noInternetDialog", Dlg(map, "NoInternet", "no_internet_android", "turn_on_android", null),
			"pvpTimer", pvp.GetComponent<PvPTimer>(), "lureTimer", lure.GetComponent<LureTimer>(), "playerLevelText", level,
			"playerLevelView", Windows.Bar(ui, "Xp"), "playerMoneyText", coins, "notifyText", notify, "playerMenuButton", menuButton.gameObject,
			"createLureButton", lure, "pvpActivateButton", pvp);

		// ---- catch view ----
		GameObject game = Go("CatchView", root);
		game.AddComponent<BackTracker>();
		GameViewController gvc = game.AddComponent<GameViewController>();
		GameObject gameCamera = Go("GameCamera", game);
		// An unrotated Unity camera looks along +Z, so from z = -10 the cat at z = 10 stands in
		// front of the camera picture at z = 30.
		gameCamera.transform.position = new Vector3(0, 0, -10);
		GameObject scene = Go("CatchScene", game);
		CameraPlane picture = Go("CameraPicture", scene).AddComponent<CameraPlane>();
		picture.gameObject.AddComponent<MeshRenderer>();
		picture.transform.position = new Vector3(0, 0, 30);
		GameObject cat = Go("Fairy", scene);
		cat.transform.position = new Vector3(0, 5, 10);
		GameObject catchUi = Panel("CatchPanel", game, true);
		Text phrase = Txt(catchUi, "CatSays", null, false);
		AnimatedCat animatedCat = Add<AnimatedCat>(cat, "catImage", cat.AddComponent<SpriteRenderer>(), "phraseText", phrase);
		GameObject circle = Go("CatchCircle", cat, false);
		// The order is wool, silver, gold. The same array goes to BallSwitchController, and the
		// thrower starts with the wool sphere.
		AnimatedBall[] balls = { Ball(scene, "WoolSphere", BallType.WOOL), Ball(scene, "SilverSphere", BallType.SILVER), Ball(scene, "GoldSphere", BallType.GOLD) };
		ObjectCatchController occ = Add<ObjectCatchController>(game, "catchObject", animatedCat, "detectorObject", Go("Detector", scene).AddComponent<BallDetector>(),
			"catchCircle", circle.AddComponent<AnimatedCircle>(), "catchableEffect", Go("Portal", scene, false));
		// There are five spawn points, and the tutorial uses the first one, (0, 5).
		occ.spawnPostions = new List<Vector2> { new Vector2(0, 5), new Vector2(-3, 5), new Vector2(3, 5), new Vector2(-2, 7), new Vector2(2, 7) };
		occ.tutorialPosition = new Vector2(0, 5);
		GameObject area = Go("ThrowArea", game);
		ThrowController thrower = Add<ThrowController>(area, "ball", balls[0], "defaultBall", balls[0]);
		thrower.minDistance = 50;
		thrower.lowBounds = new Vector3(-30, -10, -10);
		thrower.highBounds = new Vector3(30, 40, 40);
		VRController vr = Add<VRController>(game, "VRObjectsTrans", new[] { scene.transform });
		GameObject sky = Go("Sky", catchUi);
		// added after ObjectCatchController: its Start subscribes to the sphere's return first, so a sphere back while tracked is a miss
		GameController gc = game.AddComponent<GameController>();
		// The rotator moves the Sky rect inside CatchPanel with the VR controller.
		Set(gc, "vrController", vr, "imageCamera", picture, "objectRoatator", Add<AnimateObjectRotator>(game, "animObject", Rect(sky), "vrCam", vr));

		Text time = Txt(catchUi, "Time");
		Text sphereCount = Txt(catchUi, "Spheres");
		Button back = Btn(catchUi, "Back", null, gvc.OnUIBackButtonClick);
		BallSwitchController bsc = Add<BallSwitchController>(game, "pull", balls);
		// Each arrow runs a second callback, CheckEnabledBalls, and the arrows are hidden at the
		// start.
		bsc.leftButton = Btn(catchUi, "PrevSphere", null, bsc.SelectPrev, bsc.CheckEnabledBalls).gameObject;
		bsc.rightButton = Btn(catchUi, "NextSphere", null, bsc.SelectNext, bsc.CheckEnabledBalls).gameObject;
		bsc.HideButtons();
		Button add = Btn(catchUi, "AddSpheres", "buy_balls", gvc.ClickAddBallButton);
		// AddSpheres starts hidden; its countdown text is a child, so it shows only when the
		// button does.
		add.gameObject.SetActive(false);
		GameObject countdown = Go("Countdown", add.gameObject);
		TextTimer timer = Add<TextTimer>(countdown, "timerText", Txt(countdown, "Seconds"));
		// The catch-view hand and arrow start inactive and go to the tutorial manager below.
		GameObject hand = Go("Hand", catchUi, false);
		GameObject arrow = Go("Arrow", catchUi, false);

		GameObject result = Panel("ResultPanel", game);
		WinLosePanel winLose = Add<WinLosePanel>(result, "winLoseLabel", Go("Tag", result).AddComponent<Image>(), "winLoseLabelText", Txt(result, "Result"),
			"catImage", Go("Picture", result).AddComponent<Image>(), "catImageText", Txt(result, "Name"), "playerXpLabel", Txt(result, "Xp"));
		Btn(result, "Ok", null, gvc.OnGameBackButtonClick);
		Btn(result, "Share", null, gvc.OnCaptureButtonClick);
		GameObject levelUp = Panel("LevelUpPanel", game);
		Txt(levelUp, "Header", "lvl_up_header");
		Txt(levelUp, "Title", "lvl_up_title");
		LevelUpPanel lvl = Add<LevelUpPanel>(levelUp, "levelValueText", Txt(levelUp, "Level"), "xpValueText", Txt(levelUp, "Coins"));
		Btn(levelUp, "Ok", null, gvc.OnUIBackButtonClick);
		AlertDialog gameAchieve = Windows.NewAchievement(game, "NewAchievement");
		Set(gvc, "gameTimeText", time, "ballsCountText", sphereCount, "winLoseInfo", winLose, "lvlUpInfo", lvl, "addBallsButton", add.gameObject,
			"addBallTimer", timer, "achieveWindow", gameAchieve.GetComponent<TakeAchieveWindow>(), "uiGamePanel", catchUi, "winLosePanel", result,
			"lvlUpPanel", levelUp, "achiveView", gameAchieve);

		// ---- general dialogs ----
		GameObject general = Go("GeneralTint", root, false);
		// The tutorial end dialog is shared by the general UI controller and the tutorial manager.
		AlertDialog final = Dlg(root, "TutorialEnd", "fin_tutorial", null, null);
		AlertDialog sex = Go("ChooseCharacter", root, false).AddComponent<AlertDialog>();
		GameObject s = sex.gameObject;
		Txt(s, "Title", "choose_player");
		ButtonHighlightGroup group = s.AddComponent<ButtonHighlightGroup>();
		// The two character buttons carry IDs 1 and 2. Ok runs the dialog's OnClick and then the
		// group's Approve.
		group.buttons = new[] { Character(s, "Boy", 1), Character(s, "Girl", 2) };
		InputField nameField = Go("Name", s).AddComponent<InputField>();
		// The name-taken warning starts hidden inside the character dialog.
		GameObject taken = Go("NameTaken", s, false);
		Txt(taken, "Text", "name_check_error");
		Btn(s, "Ok", "choose", sex.OnClick, group.Approve);
		Set(gui, "generalUIPanel", general, "completeAchieveDialog", Windows.NewAchievement(root, "AchievementDone").GetComponent<TakeAchieveWindow>(),
			"completeQuestDialog", Windows.QuestDone(root).GetComponent<CompleteDailyQuestWindow>(),
			"getNewQuestWindow", Windows.NewQuest(root).GetComponent<TakeDailyQuestWindow>(),
			"lureTutorialInfoWindow", Dlg(root, "LureInfo", "lure_window", null, null), "tutorialEndedWindow", final,
			"addLureDialog", Dlg(root, "AddDust", "lure_add_text", null, ""), "playerSexWindow", sex,
			"pvpAddCountWindow", Dlg(root, "AddBattles", "pvp_add_text", null, ""),
			"playerNameFieldText", Txt(nameField.gameObject, "Placeholder"), "playerNameField", nameField, "alreadyUsedNameLabel", taken);

		tm.player = player;
		// This hand is a second, inactive Hand under MapUI, separate from the catch view's hand.
		tm.mapHand = Rect(Go("Hand", ui, false));
		tm.gameHand = Rect(hand);
		tm.gameDirArrow = arrow;
		tm.playerMenuButton = menuButton.gameObject;
		tm.backFromGameButton = back.gameObject;
		tm.mapCamera = mapCam;
		tm.clickController = click;
		tm.finalTutorialDialog = final;
		tm.createLureButton = lure.gameObject;
		tm.playerChooseWindow = group;
		tm.minScaleItem = 0.8f;
		tm.maxScaleItem = 1.5f;

		// The game camera gets its Camera component only here; until now it is a bare object.
		Add<CameraSceneController>(root, "mapObjects", new List<GameObject> { map }, "gameObjects", new List<GameObject> { game },
			"mapCamera", mapCam, "gameCamera", gameCamera.AddComponent<Camera>());
	}

	static AnimatedBall Ball(GameObject parent, string name, BallType type)
	{
		AnimatedBall b = Go(name, parent).AddComponent<AnimatedBall>();
		b.balltype = type;
		// Each sphere's sprite is looked up by its type in StaticData.BallImages.
		b.gameObject.AddComponent<SpriteRenderer>().sprite = StaticData.BallImages[type];
		return b;
	}

	static HighlightButton Character(GameObject parent, string name, int id)
	{
		// Each character choice is a plain button with a HighlightButton and an ID.
		HighlightButton h = Btn(parent, name, null).gameObject.AddComponent<HighlightButton>();
		h.ID = id;
		return h;
	}
}
