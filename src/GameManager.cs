/*
 * Runs one play session of a side-scrolling jump game. It reads the selected level and stage from
 * saved settings, builds that stage's platforms from a JSON resource, lays them out left to right,
 * and watches the camera view to decide on death and stage clear. Start calls SetViewElement,
 * InitGamePlay, InitPlatforms and PlacePlatforms in that order: the labels need lang, the build
 * needs level and stage, and placement needs the built list. Each frame, Update tests the player
 * and the remaining platforms against the camera frustum. Restart and OnClickBtnNextStage reuse
 * the same build and placement steps, and the serializable classes above only carry inspector
 * values into GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Kayac.Lobi.SDK;
using UnityEngine.UI;

[System.Serializable]
public class LevelSettings
{
	public Transform LevelStartPoint;
	public Difficulty[] difficulties;

	/// <summary>
	/// Indexed by platform type: InitPlatforms uses the JSON "Platform" number and
	/// CommonConsts.PLATFORM_IDX_GOAL as indexes here, so list order must match those numbers.
	/// </summary>
	public List<Platforms> Platforms = new List<Platforms> ();
}

[System.Serializable]
public class Platforms
{
	public Transform platformPrefab;
	/// <summary>
	/// For a platform without PosX/PosY in the JSON, the y values bound its random height and the x
	/// values bound the random spacing added after it in PlacePlatforms.
	/// </summary>
	public Vector2 minPos;
	public Vector2 maxPos;
	public int preloadCount = 5;
}

[System.Serializable]
public class Difficulty
{
	public int scoreAmount;
	public Color scoreTextColor = Color.white;
	public float movePlatformSpeed;
	public float movePlatformStopTime;
	public float pivotPlatformSpeed;
	/// <summary>
	/// Hidden in the inspector so it stays a runtime flag and is not hand-edited.
	/// </summary>
	[HideInInspector]
	public bool reached;
}

[System.Serializable]
public class ScoreSettings 
{
	public Text txtStage;

	public int scorePerJump = 1;        

	public AudioClip scoreSFX;

	public RectTransform CoinsInfo;
	public RectTransform coinPrefab;
	public AudioClip coinSFX;
}

[System.Serializable]
public class DeathEffect
{
	public Image effectImage;
	public float effectSpeed;
}

[System.Serializable]
public class ClearEffect
{
	public Image effectImage;
	public float effectSpeed;
}

[System.Serializable]
public class PlayerSettings
{
	public Transform[] playerPrefabs;
	public Transform spawnPosition;
}

[System.Serializable]
public class GameOverSettings
{    
	public AudioClip gameOverSfx;
	public AudioClip clickSfx;

	public RectTransform gameOverPanel;
	/// <summary>
	/// Anchored position that the game over panel slides toward while gameOver is true.
	/// </summary>
	public Vector2 normalPosition;

	public Text Score;
	public Text BestScore;

	public Button restartButton;
	public Button menuButton;

	public int menuSceneIndex;
}

public class GameManager : MonoBehaviour
{


	public LevelSettings levelSettings;
	public PlayerSettings playerSettings;
	public ScoreSettings scoreSettings;
	public DeathEffect deathEffect;
	public ClearEffect clearEffect;
	public GameOverSettings gameOverSettings;
	public GameClearSettings gameClearSettings;
	public Loading loading;
	public Ambience ambience;

	private int coinsCount;

	private Player playerControls;
	private Camera cam;
	private PlayerCamera playerCam;
	private Transform camT;
	private BoxCollider2D playerCollider;
	/// <summary>
	/// Camera frustum planes, recalculated at the start of each Update before OutOfView uses them.
	/// </summary>
	private Plane[] planes;

	private CanvasGroup deathAlpha;
	private CanvasGroup clearAlpha;

	private bool gameOver;
	private Vector2 gameOverHidePos;

	private Transform Player;

	private Vector2 newPos;
	private float platformDiff;
	private Platform prevPlatform;
	private Platform curPlatform;
	private Platform lastPlatform;

	private Canvas UICanvas;
	private Text coinsInfoText;
	private CanvasGroup fadeGroup;
	private AsyncOperation async;

	public GameObject crow;
	/// <summary>
	/// Working list of platforms not yet scrolled past; Update moves entries from here to
	/// passedPlatforms, and PlacePlatforms refills it from allPlatforms.
	/// </summary>
	private List<PreloadedPlatforms> preloadedPlatforms = new List<PreloadedPlatforms>();
	private List<PreloadedPlatforms> passedPlatforms = new List<PreloadedPlatforms>();
	/// <summary>
	/// Master list of every platform built by InitPlatforms, in creation order with the goal last;
	/// only InitPlatforms replaces it.
	/// </summary>
	private List<PreloadedPlatforms> allPlatforms = new List<PreloadedPlatforms>();
	/// <summary>
	/// Crow objects spawned by PlacePlatforms, destroyed at the start of the next placement.
	/// </summary>
	private List<GameObject> crows = new List<GameObject>();

	private int level;
	private int stage;
	private int platformCount;

	private bool levelClear;
	private bool gameClear;

	private Vector2 gameClearHidePos;
	public Image imgGameOver;
	public Sprite[] spriteGameOver;
	public Text txtGameOverTitle;
	public Text txtGameOverRestart;
	public Text txtGameOverMenu;
	public Image imgGameClear;
	public Sprite[] spriteGameClear;
	public Text txtClearTitle;
	public Text txtClearNextStage;
	public Text txtClearMenu;
	public Image imgLevelClear;
	public Sprite[] spriteLevelClear;
	public Text txtLevelClearTitle;
	public Text txtLevelClearNextLevel;
	public Text txtLevelClearMenu;
	public Text txtLevelClearMsg;
	public Text txtCompMsg;
	public Button btnLevelClearNext;
	public GameObject review;
	public Text txtReviewTitle;
	public Text txtReviewDone;
	public Text txtReviewLater;
	public Text txtReviewNone;

	private int lang;

	void Awake ()
	{
		this.gameObject.tag = "GameController";
		// Only the first prefab is used. Creating the player in Awake lets Start fetch its
		// components.
		Player = Instantiate (playerSettings.playerPrefabs [0], playerSettings.spawnPosition.position, Quaternion.identity) as Transform;

		// Registers the full-screen ad spot and this object as ad observer; the same spot id is
		// shown later in KillPlayer and StageClear.
		IMobileSdkAdsUnityPlugin.registerFullScreen ("YOUR_PUBLISHER_ID", "YOUR_MEDIA_ID", "YOUR_SPOT_ID");
		IMobileSdkAdsUnityPlugin.addObserver (this.gameObject.name);
		IMobileSdkAdsUnityPlugin.start ("YOUR_SPOT_ID");
	}

	void Start ()
	{
		playerCollider = Player.GetComponent<BoxCollider2D> ();
		playerControls = Player.GetComponent<Player> ();

		// Z of -1 keeps the player in front of the platforms, which stay at z 0.
		playerControls.transform.position = new Vector3 (playerControls.transform.position.x, playerControls.transform.position.y, -1);

		cam = Camera.main;
		camT = cam.transform;
		playerCam = cam.GetComponent<PlayerCamera> ();

		UICanvas = FindObjectOfType<Canvas> ();
		fadeGroup = loading.fadeOutImage.gameObject.AddComponent<CanvasGroup> ();
		fadeGroup.alpha = 1;

		// 1 means Japanese, and any other system language gets 2 and the English texts. The
		// Japanese texts are set in SetViewElement; nothing there changes the texts when lang is
		// 2.
		lang = CommonConsts.LANG_ENG;
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			lang = CommonConsts.LANG_JPN;
		}

		SetViewElement ();
		InitGamePlay ();
		InitPlatforms ();
		PlacePlatforms ();

		// If the death image is missing, Start ends here, so the clear effect and the saved sound
		// volumes are not set up; if only the clear image is missing, the volumes are skipped.
		if (!deathEffect.effectImage) {
			return;
		}
		deathAlpha = deathEffect.effectImage.gameObject.AddComponent<CanvasGroup> ();
		deathAlpha.alpha = 0;

		if (!clearEffect.effectImage) {
			return;
		}
		clearAlpha = clearEffect.effectImage.gameObject.AddComponent<CanvasGroup> ();
		clearAlpha.alpha = 0;

		SoundManager.Instance.volume.SE = SaveManager.GetFloat ("__SOUND_SE__", CommonConsts.INIT_SOUND_SE);
		SoundManager.Instance.volume.BGM = SaveManager.GetFloat ("__SOUND_BGM__", CommonConsts.INIT_SOUND_BGM);
	}

	void FixedUpdate ()
	{
		// Each effect alpha falls at its speed per second; in FixedUpdate, Time.deltaTime is the
		// fixed step. A speed of 2 takes a full flash from 1 to 0 in half a second.
		if (deathAlpha && deathAlpha.alpha > 0) {
			deathAlpha.alpha = Mathf.MoveTowards (deathAlpha.alpha, 0, deathEffect.effectSpeed * Time.deltaTime);
		}

		if (clearAlpha && clearAlpha.alpha > 0) {
			clearAlpha.alpha = Mathf.MoveTowards (clearAlpha.alpha, 0, clearEffect.effectSpeed * Time.deltaTime);
		}

		// Restart sets this alpha to 1, so the loading overlay fades out again after each restart.
		if (fadeGroup.alpha > 0) {
			fadeGroup.alpha = Mathf.MoveTowards (fadeGroup.alpha, 0, loading.fadeSpeed * Time.deltaTime);
		}
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
			LoadMenu ();
		// async is only set once LoadMenu has started the scene load, so the progress text appears
		// only while leaving for the menu.
		if (async != null)
			loading.loadingProgress.text = "LOADING: " + Mathf.FloorToInt (async.progress * 100).ToString () + "%";

		//Determining the camera's view frustrum.
		planes = GeometryUtility.CalculateFrustumPlanes (cam);

		//Check if the player moves out of view.
		if (OutOfView (playerCollider)) {
			// KillPlayer runs every frame the player stays out of view; its gameOver check keeps
			// the death effects and ad to the first of these calls.
			KillPlayer ();
		}

		//If the death effect on camera changes, enable or disable the image.
		if (deathEffect.effectImage)
			deathEffect.effectImage.gameObject.SetActive (deathAlpha.alpha > 0);

		// The panel slides in at up to 35 units per frame toward normalPosition while the game is
		// over and otherwise jumps back to gameOverHidePos.
		gameOverSettings.gameOverPanel.gameObject.SetActive (gameOver);

		if (gameOver) {
			gameOverSettings.gameOverPanel.anchoredPosition = Vector2.MoveTowards (gameOverSettings.gameOverPanel.anchoredPosition, gameOverSettings.normalPosition, 35);
		} else {
			gameOverSettings.gameOverPanel.anchoredPosition = gameOverHidePos;
		}

		if (clearEffect.effectImage) {
			clearEffect.effectImage.gameObject.SetActive (clearAlpha.alpha > 0);
		}

		gameClearSettings.gameClearPanel.gameObject.SetActive (gameClear);
		gameClearSettings.levelClearPanel.gameObject.SetActive (levelClear);

		// The level clear panel takes priority: when both flags are set, only it slides in and the
		// stage clear panel stays at the hidden position.
		if (levelClear) {
			gameClearSettings.levelClearPanel.anchoredPosition = Vector2.MoveTowards (gameClearSettings.levelClearPanel.anchoredPosition, gameClearSettings.normalPosition, 35);
			gameClearSettings.gameClearPanel.anchoredPosition = gameClearHidePos;
		} else if (gameClear) {
			gameClearSettings.gameClearPanel.anchoredPosition = Vector2.MoveTowards (gameClearSettings.gameClearPanel.anchoredPosition, gameClearSettings.normalPosition, 35);
			gameClearSettings.levelClearPanel.anchoredPosition = gameClearHidePos;
		} else {
			gameClearSettings.gameClearPanel.anchoredPosition = gameClearHidePos;
			gameClearSettings.levelClearPanel.anchoredPosition = gameClearHidePos;
		}

		for (int i = 0; i < preloadedPlatforms.Count; i++) {
			// Only platforms left of the camera centre are tested, so platforms still ahead but
			// not yet in view are not counted as passed.
			if (preloadedPlatforms [i].platformTransform.position.x < camT.position.x)
				// Check if the platform is out of view.
				if (OutOfView (preloadedPlatforms [i].platformCollider)) {
					// Re-enables the collider before the platform leaves the working list.
					preloadedPlatforms [i].platformCollider.enabled = true;
					passedPlatforms.Add (preloadedPlatforms [i]);
					preloadedPlatforms.RemoveAt (i);

					// Only one platform is left at this point: the type 9 platform that
					// InitPlatforms always appends last. That is when the stage counts as cleared.
					// The sprite index is the stage's running number minus one, so level 2, stage 3
					// picks index 18.
					if (preloadedPlatforms.Count == 1) {
						imgGameClear.sprite = spriteGameClear [((level - 1) * CommonConsts.STAGE_COUNT) + stage - 1];
						StageClear ();
					}
				}
		}
	}

	/// <summary>
	/// True when the collider's bounding box touches none of the frustum planes from this frame;
	/// Update must set planes before the first call.
	/// </summary>
	public bool OutOfView (Collider2D collider)
	{
		return !GeometryUtility.TestPlanesAABB (planes, collider.bounds);
	}

	void KillPlayer ()
	{
		// The music stops on every call, even after the game is already over.
		SoundManager.Instance.StopBGM ();
		if (!gameOver) {
			playerControls.Death ();
			DrawDeathEffect ();
			SoundManager.Instance.PlaySE (CommonConsts.SE_IDX_GAME_OVER);
			gameOver = true;
			// Picks one of the game over sprites at random; Random.Range with ints excludes the
			// upper bound, so every index is valid.
			imgGameOver.sprite = spriteGameOver [Random.Range (0, spriteGameOver.Length)];

			// Play count rises once per placement in PlacePlatforms, so the ad appears on every
			// second run that ends in death.
			if (SaveManager.GetInt ("__PLAY_COUNT__", 0) % 2 == 0) {
				IMobileSdkAdsUnityPlugin.show ("YOUR_SPOT_ID");
			} else {
				
			}
		}
	}

	void InitGamePlay ()
	{
		// Both default to 1 when nothing is saved; a level outside the three known values leaves
		// the label as " - " plus the stage number.
		level = SaveManager.GetInt ("__SELECT_LEVEL__", 1);
		stage = SaveManager.GetInt ("__SELECT_STAGE__", 1);

		string strLevel = string.Empty;
		if (lang == CommonConsts.LANG_JPN) {
			switch (level) {
			case CommonConsts.LEVEL_NORMAL:
				strLevel = "ふ つ う";
				break;
			case CommonConsts.LEVEL_HARD:
				strLevel = "むずかしい";
				break;
			case CommonConsts.LEVEL_SUPER_HARD:
				strLevel = "超 む ず";
				break;
			}
		} else {
			switch (level) {
			case CommonConsts.LEVEL_NORMAL:
				strLevel = "N O R M A L";
				break;
			case CommonConsts.LEVEL_HARD:
				strLevel = "H A R D";
				break;
			case CommonConsts.LEVEL_SUPER_HARD:
				strLevel = "SUPER HARD";
				break;
			}
		}

		scoreSettings.txtStage.text = strLevel + " - " + stage.ToString ();
	}


	/// <summary>
	/// Stops play, flashes the clear effect, and then picks one of three results. If this is the
	/// last stage and the next level is stored as inactive, it either shows the completion message
	/// (on super hard) or unlocks the next level and its first stage and shows level clear.
	/// Otherwise, on the last stage of super hard, it shows completion. In every other case it
	/// unlocks the next stage and shows the stage clear panel. It then reports progress to the
	/// ranking service and may show the review prompt or an ad.
	/// </summary>
	void StageClear ()
	{
		SoundManager.Instance.StopBGM ();
		playerControls.Death ();
		DrawClearEffect ();
		SoundManager.Instance.PlaySE (CommonConsts.SE_IDX_CLEAR);
		int[] nextStage = GetNextLevelAndStage (level, stage);
		// GetBool defaults to true here, so this branch runs only when the next level has been
		// explicitly saved as inactive.
		if (stage == CommonConsts.STAGE_COUNT && !SaveManager.GetBool ("__LEVEL_IS_ACTIVE_" + nextStage [0].ToString () + "__", true)) {
			if (level == CommonConsts.LEVEL_SUPER_HARD) {
				btnLevelClearNext.gameObject.SetActive (false);
				imgLevelClear.sprite = spriteLevelClear [3];
				if (lang == CommonConsts.LANG_JPN) {
					txtCompMsg.text = "ゲームクリアです！！\n最後までプレイしていただいて、ありがとうございました！\nまた、次回作を楽しみにしててください！";
				} else {
					txtCompMsg.text = "It is the end of the game .\nThank you for me to play until the end.\nPlease look forward to the next film.";
				}
			} else {
				//  Set Enabled nextLevel
				SaveManager.SetBool ("__LEVEL_IS_ACTIVE_" + nextStage [0].ToString () + "__", true);

				// Set Enabled LevelEnd Stage
				bool[] isActive = SaveManager.GetBoolArray ("__STAGE_IS_ACTIVE_" + nextStage [0].ToString () + "__", 0);

				// nextStage[1] is 1-based, so after the last stage of a level this unlocks index 0
				// of the next level's array.
				isActive [nextStage [1] - 1] = true;
				SaveManager.SetBoolArray ("__STAGE_IS_ACTIVE_" + nextStage [0].ToString () + "__", isActive);
				imgLevelClear.sprite = spriteLevelClear [level - 1];
				btnLevelClearNext.gameObject.SetActive (true);
				if (lang == CommonConsts.LANG_JPN) {
					txtLevelClearMsg.text = "レベルクリアしました！\nよろしければ、\n次のレベルに挑んでみてください！";
				} else {
					txtLevelClearMsg.text = "You've finished the level .\nIf it is good , please challenge to the next level .";
				}
			}
			levelClear = true;
		} else if (level == CommonConsts.LEVEL_SUPER_HARD && stage == CommonConsts.STAGE_COUNT) {
			imgLevelClear.sprite = spriteLevelClear [3];
			btnLevelClearNext.gameObject.SetActive (false);
			if (lang == CommonConsts.LANG_JPN) {
				txtCompMsg.text = "ゲームクリアです！！\n最後までプレイしていただいて、ありがとうございました！\nまた、次回作をお楽しみに！！";
			} else {
				txtCompMsg.text = "It is the end of the game .\nThank you for me to play until the end.\nPlease look forward to the next film.";
			}
			levelClear = true;
		} else {
			imgLevelClear.sprite = spriteLevelClear [level - 1];

			// Set Enabled LevelEnd Stage
			bool[] isActive = SaveManager.GetBoolArray ("__STAGE_IS_ACTIVE_" + nextStage [0].ToString () + "__", 0);

			isActive [nextStage [1] - 1] = true;
			SaveManager.SetBoolArray ("__STAGE_IS_ACTIVE_" + nextStage [0].ToString () + "__", isActive);
			gameClear = true;
		}
		if (LobiCoreBridge.IsSignedIn ()) {
			// Running stage number across all levels; it is one higher than the sprite index
			// picked in Update, so level 2, stage 3 sends 19.
			int totalStage = (level - 1) * CommonConsts.STAGE_COUNT + stage;
			// The SDK reports back by sending a message to the object named this.name, so the
			// callback strings must match the method names below.
			LobiRankingAPIBridge.SendRanking (this.name, "SendRankingCallback", "jumping-taputapu-stage-clear", totalStage);
		} else {
			LobiCoreAPIBridge.SignupWithBaseName (this.name, "SignupWithBaseNameCallback", "user");
		}

		// Every fifth play count shows the review prompt until the player picks done or never;
		// other even counts show an ad instead.
		if (SaveManager.GetInt ("__PLAY_COUNT__", 0) % 5 == 0 && SaveManager.GetBool ("__IS_REVIEW__", true)) {
			review.gameObject.SetActive (true);
		} else if (SaveManager.GetInt ("__PLAY_COUNT__", 0) % 2 == 0) {
			IMobileSdkAdsUnityPlugin.show ("YOUR_SPOT_ID");
		} else {

		}
	}

	void SignupWithBaseNameCallback (string message)
	{
		Debug.Log (message);
	}

	void SendRankingCallback (string message)
	{
		Debug.Log (message);
	}

	void DrawDeathEffect ()
	{
		deathAlpha.alpha = 1;
	}

	void DrawClearEffect ()
	{
		clearAlpha.alpha = 1;
	}

	/// <summary>
	/// Resets the run in place: the overlay fades back, the camera resets and the platforms are
	/// re-laid with new random spacing. The coin count and player are reset as well. It clears
	/// gameOver but not gameClear or levelClear; OnClickBtnNextStage clears those before calling
	/// here.
	/// </summary>
	void Restart ()
	{
		SoundManager.Instance.PlaySE (CommonConsts.SE_IDX_CLICK);

		fadeGroup.alpha = 1;

		playerCam.Reset ();
		PlacePlatforms ();
		coinsCount = 0;
		playerControls.transform.position = playerSettings.spawnPosition.position;
		playerControls.transform.position = new Vector3 (playerControls.transform.position.x, playerControls.transform.position.y, -1);
		playerControls.SetAlive ();

		gameOver = false;
	}

	void LoadMenu ()
	{
		SoundManager.Instance.PlaySE (CommonConsts.SE_IDX_CLICK);
		loading.LoadingScreen.SetActive (loading.drawLoadingscreen);
		// Started by name so the coroutine can be found by the string; it stores the load
		// operation in async, which Update reads for the progress text.
		StartCoroutine ("Loading");
	}

	IEnumerator Loading ()
	{
		async = Application.LoadLevelAsync (CommonConsts.SCENE_MENU);
		yield return async;
	}

	/// <summary>
	/// Rebuilds the stage's platforms from scratch. The old children under LevelStartPoint are
	/// destroyed, and the "stageparams" JSON is read for the entry keyed as level-stage, such as
	/// "2-3". Each entry makes one platform, with optional overrides for position and motion. A
	/// goal platform is always added last. New platforms start 300 units up so they stay out of the
	/// way until PlacePlatforms positions them.
	/// </summary>
	void InitPlatforms ()
	{
		foreach (Transform t in levelSettings.LevelStartPoint.transform) {
			Destroy(t.gameObject);
		}

		preloadedPlatforms = new List<PreloadedPlatforms> ();
		passedPlatforms = new List<PreloadedPlatforms> ();
		allPlatforms = new List<PreloadedPlatforms> ();
		TextAsset jsonFile = Resources.Load("stageparams") as TextAsset;
		Dictionary<string, object> root = MiniJSON.Json.Deserialize (jsonFile.text) as Dictionary<string, object>;
		Dictionary<string, object> getFile = root [level.ToString () + "-" + stage.ToString ()] as Dictionary<string, object>;
		PreloadedPlatforms createPlatform;
		int platformType = 0;

		foreach (KeyValuePair<string, object> p in getFile) {
			Dictionary<string, object> jsonData = p.Value as Dictionary<string, object>;
			platformType = int.Parse (jsonData ["Platform"].ToString ());

			createPlatform = new PreloadedPlatforms ();
			// Instantiate platforms
			createPlatform.platformTransform = Instantiate (levelSettings.Platforms [platformType].platformPrefab, Vector2.up * 300, Quaternion.identity) as Transform;
			createPlatform.platformTransform.SetParent (levelSettings.LevelStartPoint);

			// MinMaxPaos
			if (jsonData.ContainsKey ("PosX") && (jsonData.ContainsKey ("PosY"))) {
				// A fixed position sets min and max to the same point, so the random ranges in
				// PlacePlatforms give exactly PosX as spacing and PosY as height.
				createPlatform.minPos = new Vector2 (float.Parse (jsonData ["PosX"].ToString ()), float.Parse (jsonData ["PosY"].ToString ()));
				createPlatform.maxPos = new Vector2 (float.Parse (jsonData ["PosX"].ToString ()), float.Parse (jsonData ["PosY"].ToString ()));
			} else {
				createPlatform.minPos = levelSettings.Platforms [platformType].minPos;
				createPlatform.maxPos = levelSettings.Platforms [platformType].maxPos;
			}

			// Platform
			createPlatform.platform = createPlatform.platformTransform.GetComponent<Platform> ();
			// moveRadius
			if (jsonData.ContainsKey ("MoveRadius")) {
				createPlatform.platform.moveRadius = float.Parse (jsonData ["MoveRadius"].ToString ());
			}
			// PointAX, PointAY
			if (jsonData.ContainsKey ("PointAX") && (jsonData.ContainsKey ("PointAY"))) {
				createPlatform.platform.pointA = new Vector2 (float.Parse (jsonData ["PointAX"].ToString ()), float.Parse (jsonData ["PointAY"].ToString ()));
			}
			// PointBX, PointBY
			if (jsonData.ContainsKey ("PointBX") && (jsonData.ContainsKey ("PointBY"))) {
				createPlatform.platform.pointB = new Vector2 (float.Parse (jsonData ["PointBX"].ToString ()), float.Parse (jsonData ["PointBY"].ToString ()));
			}
			// StopTime
			if (jsonData.ContainsKey ("StopTime")) {
				createPlatform.platform.stopTime = float.Parse (jsonData ["StopTime"].ToString ());
			}
			// MoveSpeed
			if (jsonData.ContainsKey ("MoveSpeed")) {
				createPlatform.platform.moveSpeed = float.Parse (jsonData ["MoveSpeed"].ToString ());
			}
			// Collider
			createPlatform.platformCollider = createPlatform.platformTransform.GetComponent<Collider2D> ();

			// Add PreloadList
			preloadedPlatforms.Add (createPlatform);
			allPlatforms.Add (createPlatform);
		}


		// Teacher
		platformType = CommonConsts.PLATFORM_IDX_GOAL;
		// Appended after all JSON entries, so the goal is always the last element of both lists;
		// Update and PlacePlatforms rely on that order.
		createPlatform = new PreloadedPlatforms ();
		// Instantiate platforms
		createPlatform.platformTransform = Instantiate (levelSettings.Platforms [platformType].platformPrefab, Vector2.up * 300, Quaternion.identity) as Transform;
		createPlatform.platformTransform.SetParent (levelSettings.LevelStartPoint);
		createPlatform.minPos = levelSettings.Platforms [platformType].minPos;
		createPlatform.maxPos = levelSettings.Platforms [platformType].maxPos;
		createPlatform.platform = createPlatform.platformTransform.GetComponent<Platform> ();
		// Collider
		createPlatform.platformCollider = createPlatform.platformTransform.GetComponent<Collider2D> ();
		// Add PreloadList
		preloadedPlatforms.Add (createPlatform);
		allPlatforms.Add (createPlatform);
	}

	/// <summary>
	/// Places the platforms left to right by adding to a running x offset from LevelStartPoint.
	/// Before each platform it adds the reach of the previous and current platforms' motion, so
	/// their paths keep clear of each other. After it, it adds random spacing. It also bumps the
	/// saved play count, restarts the game music and respawns the crows.
	/// </summary>
	void PlacePlatforms ()
	{
		SoundManager.Instance.PlayBGM (CommonConsts.BGM_IDX_GAME);

		// Counted here, so each start, restart and next stage adds one play; KillPlayer and
		// StageClear read this count for ads and the review prompt.
		SaveManager.SetInt ("__PLAY_COUNT__", SaveManager.GetInt ("__PLAY_COUNT__", 0) + 1);

		preloadedPlatforms.Clear ();
		passedPlatforms.Clear ();
		for (int i = 0; i < allPlatforms.Count; i++) {
			preloadedPlatforms.Add (allPlatforms [i]);
		}

		curPlatform = null;
		prevPlatform = null;
		newPos = Vector2.zero;
		// Never fails for lack of entries, since InitPlatforms always adds the goal platform.
		curPlatform = preloadedPlatforms [0].platform;

		// Pre-determine all platform positions.
		for (int i = 0; i < preloadedPlatforms.Count; i++) {

			// The first platform is pushed right by its own motion reach; a platform that does not
			// move adds nothing.
			if (!prevPlatform) {
				if (curPlatform.moveType == Platform.MoveType.PointsBased) {
					newPos.x += Mathf.Abs (curPlatform.pointA.x);
				} else if (curPlatform.moveType == Platform.MoveType.AroundPivot) {
					newPos.x += Mathf.Abs (curPlatform.moveRadius);
				}
			} else {
				// Each pair adds the travel that reaches toward the gap from both sides, so the
				// two ranges of motion do not overlap. A PointsBased platform with pointB.x of
				// 1.5 followed by one with pointA.x of -2 adds 3.5 units.
				if ((prevPlatform.moveType == Platform.MoveType.PointsBased) && (preloadedPlatforms [i].platform.moveType == Platform.MoveType.PointsBased))
					newPos.x += Mathf.Abs (prevPlatform.pointB.x) + Mathf.Abs (preloadedPlatforms [i].platform.pointA.x);
				else if ((prevPlatform.moveType == Platform.MoveType.None) && (preloadedPlatforms [i].platform.moveType == Platform.MoveType.PointsBased))
					newPos.x += Mathf.Abs (preloadedPlatforms [i].platform.pointA.x);
				else if ((prevPlatform.moveType == Platform.MoveType.PointsBased) && (preloadedPlatforms [i].platform.moveType == Platform.MoveType.None))
					newPos.x += Mathf.Abs (prevPlatform.pointB.x);

				else if ((prevPlatform.moveType == Platform.MoveType.AroundPivot) && (preloadedPlatforms [i].platform.moveType == Platform.MoveType.AroundPivot))
					newPos.x += Mathf.Abs (prevPlatform.moveRadius) + Mathf.Abs (preloadedPlatforms [i].platform.moveRadius);
				else if ((prevPlatform.moveType == Platform.MoveType.None) && (preloadedPlatforms [i].platform.moveType == Platform.MoveType.AroundPivot))
					newPos.x += Mathf.Abs (preloadedPlatforms [i].platform.moveRadius);
				else if ((prevPlatform.moveType == Platform.MoveType.AroundPivot) && (preloadedPlatforms [i].platform.moveType == Platform.MoveType.None))
					newPos.x += Mathf.Abs (prevPlatform.moveRadius);

				else if ((prevPlatform.moveType == Platform.MoveType.PointsBased) && (preloadedPlatforms [i].platform.moveType == Platform.MoveType.AroundPivot))
					newPos.x += Mathf.Abs (prevPlatform.pointB.x) + Mathf.Abs (preloadedPlatforms [i].platform.moveRadius);
				else if ((prevPlatform.moveType == Platform.MoveType.AroundPivot) && (preloadedPlatforms [i].platform.moveType == Platform.MoveType.PointsBased))
					newPos.x += Mathf.Abs (prevPlatform.moveRadius) + Mathf.Abs (preloadedPlatforms [i].platform.pointA.x);
			}    

			// The y is random within the entry's range; a fixed PosY gives the same height every
			// time.
			preloadedPlatforms [i].platformTransform.position = new Vector3 (levelSettings.LevelStartPoint.position.x + newPos.x, Random.Range (preloadedPlatforms [i].minPos.y, preloadedPlatforms [i].maxPos.y));
			preloadedPlatforms [i].platform.ResetPlatform ();

			// This spacing is the gap to the next platform; with minPos.x 2 and maxPos.x 3, the
			// next platform's base offset grows by 2 to 3 units.
			newPos.x += Random.Range (preloadedPlatforms [i].minPos.x, preloadedPlatforms [i].maxPos.x);

			if (prevPlatform) {
				if (prevPlatform.moveType == Platform.MoveType.PointsBased) {
					// Adjacent point-based movers that start at the same point are flipped so they
					// move out of step.
					if (prevPlatform.curPoint == preloadedPlatforms [i].platform.curPoint) {
						preloadedPlatforms [i].platform.InverseStartPoint ();
					}
				} else if ((prevPlatform.moveType == Platform.MoveType.AroundPivot) && (preloadedPlatforms [i].platform.moveType != Platform.MoveType.PointsBased)) {
					// A pivot platform following another pivot platform is made to rotate the
					// opposite way when both speeds have the same sign.
					if ((prevPlatform.moveSpeed > 0) && (preloadedPlatforms [i].platform.moveSpeed > 0) || (prevPlatform.moveSpeed < 0) && (preloadedPlatforms [i].platform.moveSpeed < 0)) {
						preloadedPlatforms [i].platform.InverseSpeed ();
					}

				}
			}
			prevPlatform = preloadedPlatforms [i].platform;
		}
		int lastCount = preloadedPlatforms.Count - 1;
		// Shifts the goal platform two more units right after the loop has placed it.
		preloadedPlatforms [lastCount].platform.transform.position = new Vector3 (preloadedPlatforms [lastCount].platform.transform.position.x + 2, preloadedPlatforms [lastCount].platform.transform.position.y, preloadedPlatforms [lastCount].platform.transform.position.z);

		// Destroy Crows
		for (int n = 0; n < crows.Count; n++) {
			Destroy (crows [n]);
		}

		// Add Crows
		for (int i = 0; i < (level + 1); i++) {
			// Viewport x starts at 1.4, beyond the right edge, and each further crow is 2 to 3
			// viewport widths further right; y is 0.8 to 0.9, near the top. Level 1 gets two crows
			// and level 3 gets four.
			float x = 1.4f + (Random.Range (100f, 150f) / 50f * i);
			float y = Random.Range (80f, 90f) / 100f;
			Vector3 pos = Camera.main.ViewportToWorldPoint (new Vector3 (x, y, 1));
			GameObject goCrow = (GameObject)Instantiate (crow, pos, Quaternion.identity);
			crows.Add (goCrow);
		}
	}

	/// <summary>
	/// Editor-only markers showing the level start point and the player spawn position in the Scene
	/// view.
	/// </summary>
	void OnDrawGizmos ()
	{
		if (levelSettings.LevelStartPoint) {

			Utilities.DrawRadius (levelSettings.LevelStartPoint.position, 0.1f, Color.blue, 0.09f, Color.white);
			Utilities.SceneLabel (levelSettings.LevelStartPoint.position, new Vector2 (0, -0.15f), 55, 200, 50, "Level Start Point", 10, FontStyle.Bold, Color.blue);
		}

		if (playerSettings.spawnPosition) {
			Utilities.DrawRadius (playerSettings.spawnPosition.position, 0.1f, Color.blue, 0.09f, Color.white);
			Utilities.SceneLabel (playerSettings.spawnPosition.position, new Vector2 (0, -0.15f), 55, 200, 50, "Player Spawn Position", 10, FontStyle.Bold, Color.blue);
		}

	}

	#region Button

	public void OnClickBtnRestart ()
	{
		Restart ();
	}

	public void OnClickBtnMenu ()
	{
		LoadMenu ();
	}

	public void OnClickBtnNextStage ()
	{
		// The next level and stage must be saved before InitGamePlay and InitPlatforms, because
		// both read them from saved settings; Restart then places the new platforms.
		int[] nextStage = GetNextLevelAndStage (level, stage);
		SaveManager.SetInt ("__SELECT_LEVEL__", nextStage [0]);
		SaveManager.SetInt ("__SELECT_STAGE__", nextStage [1]);

		gameClear = false;
		levelClear = false;
		InitGamePlay ();
		InitPlatforms ();
		Restart ();
	}

	/// <summary>
	/// Moves to stage 1 of the next level after the last stage, otherwise to the next stage: level
	/// 1 at stage STAGE_COUNT gives {2, 1}. The level is not capped.
	/// </summary>
	int[] GetNextLevelAndStage (int level, int stage)
	{
		int nextLevel;
		int nextStage;
		if (stage == CommonConsts.STAGE_COUNT) {
			nextLevel = level + 1;
			nextStage = 1;
		} else {
			nextLevel = level;
			nextStage = stage + 1;
		}

		return new[] { nextLevel, nextStage };

	}

	public void OnClickBtnReviewDone ()
	{
		// Clearing the flag stops StageClear from showing the prompt again.
		SaveManager.SetBool ("__IS_REVIEW__", false);
		review.gameObject.SetActive (false);

		Application.OpenURL ("https://play.google.com/store/apps/details?id=jp.fennerel.jumpingtaputapu");
	}

	public void OnClickBtnReviewLater ()
	{
		// The flag stays set, so the prompt returns at the next play count that is a multiple of
		// five.
		review.gameObject.SetActive (false);
	}

	public void OnClickBtnReviewNone ()
	{
		SaveManager.SetBool ("__IS_REVIEW__", false);
		review.gameObject.SetActive (false);
	}

	#endregion

	/// <summary>
	/// Only the Japanese texts are set here; it must run after lang is chosen in Start.
	/// </summary>
	private void SetViewElement ()
	{
		if (lang == CommonConsts.LANG_JPN) {
			// GameOver
			txtGameOverTitle.text = "ゲームオーバー";
			txtGameOverRestart.text = "リプレイ";
			txtGameOverMenu.text = "メニューに戻る";

			// Clear
			txtClearTitle.text = "ステージクリア";
			txtClearNextStage.text = "次のステージへ";
			txtClearMenu.text = "メニューに戻る";

			// Level Clear
			txtLevelClearTitle.text = "レベルクリア";
			txtLevelClearNextLevel.text = "次のレベルへ";
			txtLevelClearMenu.text = "メニューに戻る";

			// Review
			txtReviewTitle.text = "よろしければ、\nレビューをお願いします！";
			txtReviewDone.text = "レビューする";
			txtReviewLater.text = "あとで";
			txtReviewNone.text = "再度表示しない";
		}
	}

	IEnumerator waitLoadMenu ()
	{
		yield return new WaitForSeconds (2);
	}
}
