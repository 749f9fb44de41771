// Builds the game's two scenes in code, as their Unity scene files would hold them (the scene
// files are not in the repository), and hands them to the engine stand-in's scene list.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register ()
	{
		Engine.scenes.Clear ();
		Engine.scenes.Add (BuildMenu);
		Engine.scenes.Add (BuildGame);
	}

	static GameObject Node (string name, GameObject parent, float x = 0, float y = 0, bool active = true)
	{
		GameObject node = new GameObject (name, typeof (RectTransform));
		node.transform.SetParent (parent == null ? null : parent.transform);
		node.transform.localPosition = new Vector3 (x, y);
		node.SetActive (active);
		return node;
	}

	static Text Label (string name, GameObject parent, string text, float x = 0, float y = 0)
	{
		Text label = Node (name, parent, x, y).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static Image Picture (string name, GameObject parent, string sprite, float x = 0, float y = 0)
	{
		Image image = Node (name, parent, x, y).AddComponent<Image> ();
		image.sprite = new Sprite (sprite);
		return image;
	}

	/// <summary>
	/// A button with its label and image on the same object.
	/// </summary>
	static Button Btn (string name, GameObject parent, string text, UnityAction onClick, float x = 0, float y = 0)
	{
		GameObject node = Label (name, parent, text, x, y).gameObject;
		node.AddComponent<Image> ().sprite = new Sprite ("button");
		Button button = node.AddComponent<Button> ();
		button.onClick.AddListener (onClick);
		return button;
	}

	static Text BtnText (string name, GameObject parent, string text, UnityAction onClick, float x = 0, float y = 0)
	{
		return Btn (name, parent, text, onClick, x, y).GetComponent<Text> ();
	}

	static Sprite[] Sprites (string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) {
			sprites [i] = new Sprite (name + i);
		}
		return sprites;
	}

	static GameObject MainCamera (float x)
	{
		GameObject camera = new GameObject ("Main Camera", typeof (Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (x, 0, -10);
		return camera;
	}

	static void Sound ()
	{
		GameObject sound = new GameObject ("SoundManager");
		sound.tag = "SoundManager";
		SoundManager manager = sound.AddComponent<SoundManager> ();
		manager.bgm = new[] { new AudioClip ("bgm-menu", 90), new AudioClip ("bgm-game", 90) };
		manager.se = new[] { new AudioClip ("se-clear", 2), new AudioClip ("se-click", 0.2f), new AudioClip ("se-gameover", 2), new AudioClip ("se-jump", 0.3f) };
		manager.voice = new AudioClip[0];
	}

	/// <summary>
	/// Scene 0: the title, the level and stage select and the settings.
	/// </summary>
	static void BuildMenu ()
	{
		MainCamera (0);
		Sound ();
		GameObject canvas = Node ("Canvas", null);
		canvas.AddComponent<Canvas> ();
		MenuScene scene = canvas.AddComponent<MenuScene> ();
		TopManager top = Node ("Title", canvas).AddComponent<TopManager> ();
		MenuManager menu = Node ("LevelSelect", canvas, 0, 0, false).AddComponent<MenuManager> ();
		StageManager stage = Node ("StageSelect", canvas, 0, 0, false).AddComponent<StageManager> ();
		ConfigManager config = Node ("Settings", canvas, 0, 0, false).AddComponent<ConfigManager> ();
		scene.topMgr = menu.topMgr = stage.topMgr = config.topMgr = top;
		top.menuMgr = stage.menuMgr = menu;
		top.configMgr = config;
		menu.stageMgr = stage;

		GameObject t = top.gameObject;
		top.imgChara = Picture ("Chara", t, "panda", 0, 700).gameObject;
		top.txtStart = BtnText ("Start", t, "S T A R T", top.OnClickBtnStart, 0, -150);
		top.txtApps = BtnText ("Apps", t, "Apps", top.OnClickBtnOurApps, -200, -300);
		top.txtConfig = BtnText ("Config", t, "Settings", top.OnClickConfig, 0, -300);
		top.txtRanking = BtnText ("Ranking", t, "Ranking", top.OnClickBtnRanking, 200, -300);
		top.txtFacebook = BtnText ("Facebook", t, "Facebook", top.OnClickBtnFacebook, -200, -400);
		top.txtTwitter = BtnText ("Twitter", t, "Twitter", top.OnClickBtnTwitter, 0, -400);
		Btn ("Recommend", t, "Recommended", top.OnClickBtnRecommend, 200, -400);

		// The how-to guide waits off screen on the left.
		GameObject guide = top.tutrial = Node ("Guide", t, -640, 0);
		top.txtTutrialTitle = Label ("GuideTitle", guide, "How to play", 0, 400);
		top.imgTutrial = Picture ("GuidePage", guide, "", 0, 50);
		top.sprTutrialEng = Sprites ("guide-en-", 6);
		top.sprTutrialJpn = Sprites ("guide-ja-", 6);
		Btn ("Prev", guide, "<", top.OnClickTutrialPrev, -250, 50);
		Btn ("Next", guide, ">", top.OnClickTutrialNext, 250, 50);
		top.txtTutrialNotShow = Label ("DontShow", guide, "Don't show again", 0, -300);
		top.tglShowTutrial = top.txtTutrialNotShow.gameObject.AddComponent<Toggle> ();
		top.txtTutrialClose = BtnText ("Close", guide, "Close", top.OnClickTutrialClose, 0, -400);

		GameObject review = top.review = Node ("Review", t, 0, 0, false);
		top.txtReviewTitle = Label ("ReviewTitle", review, "Would you review the game?", 0, 100);
		top.txtReviewDone = BtnText ("ReviewDone", review, "Review", top.OnClickBtnReviewDone, 0, 0);
		top.txtReviewLater = BtnText ("ReviewLater", review, "Later", top.OnClickBtnReviewLater, 0, -100);
		top.txtReviewNone = BtnText ("ReviewNone", review, "Never", top.OnClickBtnReviewNone, 0, -200);

		// Our apps wait off screen on the right.
		GameObject apps = top.ourApps = Node ("OurApps", t, 640, 0);
		top.txtOurAppsTitle = Label ("OurAppsTitle", apps, "Our apps", 0, 450);
		top.txtOurAppsMsg = Label ("OurAppsMessage", apps, "Download and play them!", 0, 380);
		string[] names = { "Shiwake", "Penguin GP", "Gazelle Punch", "Hokkaido Dialect", "Edamameter", "Infinity Kappa", "Super Jumper K" };
		Text[] txtApps = new Text[7];
		for (int i = 0; i < 7; i++) {
			int appId = i + 1;
			txtApps [i] = BtnText ("App" + appId, apps, names [i], () => top.OnClickOurAppDownload (appId), 0, 280 - 100 * i);
		}
		top.txtApp1 = txtApps [0];
		top.txtApp2 = txtApps [1];
		top.txtApp3 = txtApps [2];
		top.txtApp4 = txtApps [3];
		top.txtApp5 = txtApps [4];
		top.txtApp6 = txtApps [5];
		top.txtApp7 = txtApps [6];
		top.app1 = txtApps [0].gameObject;
		top.app2 = txtApps [1].gameObject;
		Btn ("AppsClose", apps, "Close", top.OnClickOurAppsClose, 0, -450);

		GameObject m = menu.gameObject;
		menu.txtTitle = Label ("LevelTitle", m, "Choose the level", 0, 400);
		menu.txtNormal = BtnText ("Normal", m, "NORMAL", () => menu.OnClickBtnLevel (1), 0, 200);
		menu.btnHard = Btn ("Hard", m, "HARD", () => menu.OnClickBtnLevel (2), 0, 50);
		menu.txtHard = menu.btnHard.GetComponent<Text> ();
		menu.imgHard = Picture ("HardLock", menu.btnHard.gameObject, "lock");
		menu.btnSuperHard = Btn ("SuperHard", m, "SUPER HARD", () => menu.OnClickBtnLevel (3), 0, -100);
		menu.txtSuperHard = menu.btnSuperHard.GetComponent<Text> ();
		menu.imgSuperHard = Picture ("SuperHardLock", menu.btnSuperHard.gameObject, "lock");
		menu.txtReturn = BtnText ("Return", m, "Return", menu.OnClickBtnReturn, 0, -400);

		GameObject s = stage.gameObject;
		stage.txtTitle = Label ("StageTitle", s, "Choose the stage", 0, 400);
		stage.btnStage = new Button[16];
		stage.txtStage = new Text[16];
		for (int i = 0; i < 16; i++) {
			int n = i + 1;
			stage.btnStage [i] = Btn ("Stage" + n, s, "", () => stage.OnClickBtnStage (n), -240 + 160 * (i % 4), 250 - 160 * (i / 4));
			stage.txtStage [i] = stage.btnStage [i].GetComponent<Text> ();
		}
		// Index 4 of each set is the locked look.
		stage.spriteNormal = Sprites ("normal-", 5);
		stage.spriteHard = Sprites ("hard-", 5);
		stage.spriteSuperHard = Sprites ("superhard-", 5);
		stage.txtReturn = BtnText ("Return", s, "Return", stage.OnClickBtnReturn, 0, -400);

		GameObject c = config.gameObject;
		config.txtSoundTitle = Label ("SoundTitle", c, "Sound", 0, 400);
		config.txtBgmTitle = Label ("Music", c, "Music", 0, 250);
		config.sdrBgm = config.txtBgmTitle.gameObject.AddComponent<Slider> ();
		config.sdrBgm.onValueChanged.AddListener (config.OnChangeSdrBgm);
		config.txtSeTitle = Label ("Effects", c, "Effects", 0, 150);
		config.sdrSe = config.txtSeTitle.gameObject.AddComponent<Slider> ();
		config.sdrSe.onValueChanged.AddListener (config.OnChangeSdrSe);
		config.txtTutrialTitle = Label ("TutorialTitle", c, "How to play", 0, 0);
		config.txtShowTitle = Label ("ShowGuide", c, "Show", 0, -100);
		config.tglTutrial = config.txtShowTitle.gameObject.AddComponent<Toggle> ();
		config.tglTutrial.onValueChanged.AddListener (isOn => config.OnClickTglTutrial ());
		config.txtReturn = BtnText ("Return", c, "Return", config.OnClickBtnReturn, 0, -400);
	}

	/// <summary>
	/// A platform prefab with its collider, placed by GameManager within its gap and height ranges.
	/// </summary>
	static Platform Prefab (GameObject holder, List<Platforms> list, float width, float minGap, float maxGap, float minY, float maxY)
	{
		GameObject node = new GameObject (list.Count < 9 ? "Platform" + list.Count : "Goal", typeof (BoxCollider2D), typeof (Platform));
		node.GetComponent<BoxCollider2D> ().size = new Vector2 (width, 0.3f);
		node.transform.SetParent (holder.transform);
		list.Add (new Platforms { platformPrefab = node.transform, minPos = new Vector2 (minGap, minY), maxPos = new Vector2 (maxGap, maxY) });
		return node.GetComponent<Platform> ();
	}

	static void Moves (Platform platform, Platform.MoveType type, float a, float b, float speed, float stopTime, bool vertical = false)
	{
		platform.moveType = type;
		platform.pointA = vertical ? new Vector2 (0, a) : new Vector2 (a, 0);
		platform.pointB = vertical ? new Vector2 (0, b) : new Vector2 (b, 0);
		platform.moveRadius = b;
		platform.moveSpeed = speed;
		platform.stopTime = stopTime;
	}

	/// <summary>
	/// Scene 1: the stage, the player and the crows, and the game's panels.
	/// </summary>
	static void BuildGame ()
	{
		MainCamera (2.2f).AddComponent<PlayerCamera> ();
		Sound ();
		GameManager game = new GameObject ("GameManager").AddComponent<GameManager> ();

		// Prefabs wait under an inactive holder, so only their clones run.
		GameObject prefabs = new GameObject ("Prefabs");
		prefabs.SetActive (false);
		game.levelSettings = new LevelSettings { LevelStartPoint = new GameObject ("LevelStartPoint").transform };
		List<Platforms> list = game.levelSettings.Platforms;
		Prefab (prefabs, list, 1.6f, 2.5f, 2.8f, -1.5f, -0.5f);
		Prefab (prefabs, list, 1.2f, 2.5f, 2.8f, -1.5f, 0f);
		Prefab (prefabs, list, 1f, 2.5f, 2.8f, -1.5f, 0f);
		Moves (Prefab (prefabs, list, 1.6f, 0.8f, 1.2f, -1.5f, -0.5f), Platform.MoveType.PointsBased, -1f, 1f, 1f, 0.5f);
		Moves (Prefab (prefabs, list, 1.2f, 0.8f, 1.2f, -1.5f, -0.5f), Platform.MoveType.PointsBased, -1.5f, 1.5f, 1.5f, 0.3f);
		Moves (Prefab (prefabs, list, 1.4f, 2.5f, 2.8f, -1.5f, -0.5f), Platform.MoveType.PointsBased, -1f, 1f, 1f, 0.5f, true);
		Moves (Prefab (prefabs, list, 1.6f, 0.8f, 1.2f, -1.5f, -0.5f), Platform.MoveType.AroundPivot, 0, 0.8f, 60f, 0);
		Moves (Prefab (prefabs, list, 1.4f, 0.8f, 1.2f, -1.5f, -0.5f), Platform.MoveType.AroundPivot, 0, 1.2f, 90f, 0);
		Moves (Prefab (prefabs, list, 1.2f, 0.8f, 1.2f, -1.5f, -0.5f), Platform.MoveType.AroundPivot, 0, 1f, -120f, 0);
		Prefab (prefabs, list, 6f, 0f, 0f, -1f, -1f);

		GameObject player = new GameObject ("Player", typeof (Rigidbody2D), typeof (BoxCollider2D), typeof (Player));
		player.GetComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 0.5f);
		player.transform.SetParent (prefabs.transform);
		game.playerSettings = new PlayerSettings { playerPrefabs = new[] { player.transform }, spawnPosition = new GameObject ("SpawnPosition").transform };
		game.playerSettings.spawnPosition.position = new Vector3 (0, 1);
		game.crow = new GameObject ("Crow", typeof (Rigidbody2D), typeof (Crow));
		game.crow.GetComponent<Rigidbody2D> ().gravityScale = 0;
		game.crow.transform.SetParent (prefabs.transform);

		GameObject canvas = Node ("Canvas", null);
		canvas.AddComponent<Canvas> ();
		game.scoreSettings = new ScoreSettings { txtStage = Label ("StageName", canvas, "", 0, 500) };
		game.deathEffect = new DeathEffect { effectImage = Picture ("DeathEffect", canvas, "red"), effectSpeed = 2 };
		game.clearEffect = new ClearEffect { effectImage = Picture ("ClearEffect", canvas, "white"), effectSpeed = 2 };
		game.ambience = new Ambience ();

		GameObject over = Node ("GameOver", canvas, 0, 0, false);
		game.gameOverSettings = new GameOverSettings { gameOverPanel = (RectTransform)over.transform };
		game.txtGameOverTitle = Label ("GameOverTitle", over, "GAME OVER", 0, 400);
		game.imgGameOver = Picture ("GameOverImage", over, "", 0, 200);
		game.spriteGameOver = Sprites ("gameover-", 3);
		game.gameOverSettings.restartButton = Btn ("Restart", over, "Replay", game.OnClickBtnRestart, 0, -100);
		game.txtGameOverRestart = game.gameOverSettings.restartButton.GetComponent<Text> ();
		game.gameOverSettings.menuButton = Btn ("Menu", over, "Menu", game.OnClickBtnMenu, 0, -250);
		game.txtGameOverMenu = game.gameOverSettings.menuButton.GetComponent<Text> ();

		GameObject clear = Node ("StageClear", canvas, 0, 0, false);
		game.gameClearSettings = new GameClearSettings { gameClearPanel = (RectTransform)clear.transform };
		game.txtClearTitle = Label ("StageClearTitle", clear, "STAGE CLEAR", 0, 400);
		game.imgGameClear = Picture ("StageClearImage", clear, "", 0, 200);
		game.spriteGameClear = Sprites ("stageclear-", 48);
		game.gameClearSettings.nextStageButton = Btn ("NextStage", clear, "Next stage", game.OnClickBtnNextStage, 0, -100);
		game.txtClearNextStage = game.gameClearSettings.nextStageButton.GetComponent<Text> ();
		game.gameClearSettings.menuButton = Btn ("Menu", clear, "Menu", game.OnClickBtnMenu, 0, -250);
		game.txtClearMenu = game.gameClearSettings.menuButton.GetComponent<Text> ();

		GameObject level = Node ("LevelClear", canvas, 0, 0, false);
		game.gameClearSettings.levelClearPanel = (RectTransform)level.transform;
		game.txtLevelClearTitle = Label ("LevelClearTitle", level, "LEVEL CLEAR", 0, 400);
		game.imgLevelClear = Picture ("LevelClearImage", level, "", 0, 200);
		game.spriteLevelClear = Sprites ("levelclear-", 4);
		game.txtLevelClearMsg = Label ("LevelClearMessage", level, "", 0, 50);
		game.txtCompMsg = Label ("CompleteMessage", level, "", 0, 0);
		game.btnLevelClearNext = Btn ("NextLevel", level, "Next level", game.OnClickBtnNextStage, 0, -100);
		game.txtLevelClearNextLevel = game.btnLevelClearNext.GetComponent<Text> ();
		game.txtLevelClearMenu = BtnText ("Menu", level, "Menu", game.OnClickBtnMenu, 0, -250);

		game.review = Node ("Review", canvas, 0, 0, false);
		game.txtReviewTitle = Label ("ReviewTitle", game.review, "Would you review the game?", 0, 100);
		game.txtReviewDone = BtnText ("ReviewDone", game.review, "Review", game.OnClickBtnReviewDone, 0, 0);
		game.txtReviewLater = BtnText ("ReviewLater", game.review, "Later", game.OnClickBtnReviewLater, 0, -100);
		game.txtReviewNone = BtnText ("ReviewNone", game.review, "Never", game.OnClickBtnReviewNone, 0, -200);

		game.loading = new Loading { fadeOutImage = Picture ("Fade", canvas, "black"), LoadingScreen = Node ("LoadingScreen", canvas, 0, 0, false) };
		game.loading.loadingProgress = Label ("LoadingProgress", game.loading.LoadingScreen, "");
	}
}
