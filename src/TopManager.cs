using UnityEngine;
using UnityEngine.UI;				// Text UIを使うのに必要
using Kayac.Lobi.SDK;

/// <summary>
/// トップ画面を操作する
/// </summary>
public class TopManager :MonoBehaviour {
	public MenuManager menuMgr;
	public ConfigManager configMgr;

	// テキスト
	public Text txtApps;
	public Text txtFacebook;
	public Text txtTwitter;
	public Text txtRanking;
	public Text txtConfig;
	public Text txtStart;
	public GameObject imgChara;

	// 遊び方
	public GameObject tutrial;
	public Toggle tglShowTutrial;
	public Text txtTutrialTitle;
	public Text txtTutrialNotShow;
	public Image imgTutrial;
	public Text txtTutrialClose;
	public Sprite[] sprTutrialEng;
	public Sprite[] sprTutrialJpn;
	private int curSprite;

	// レビュー
	public GameObject review;
	public Text txtReviewTitle;
	public Text txtReviewDone;
	public Text txtReviewLater;
	public Text txtReviewNone;

	// 自社のアプリ
	public GameObject ourApps;
	public Text txtOurAppsTitle;
	public Text txtOurAppsMsg;
	public Text txtApp7;
	public Text txtApp6;
	public Text txtApp5;
	public Text txtApp4;
	public Text txtApp3;
	public Text txtApp2;
	public Text txtApp1;
	public GameObject app1;
	public GameObject app2;

	private int lang;	// 言語設定(1=jpn 2=eng)

	public AndroidJavaClass STARTUSINGACTIVITY;
	static AndroidJavaClass clazz;
	static AndroidJavaObject context;
	static AndroidJavaObject currentActivity;

//	Andriod GCM Imobilepush SDK. ExamObject ===========================================================
	//Android GCM SDK PROJECT_ID, One can get from the dashboard  
	//アンドロイドGCM SDKのプロジェクトIDで、ダッシュボードから取得して、設定することができる。
	public string SENDER_ID = string.Empty; 

	//After receiving of the PUSH message, if the vibration function turned on, it's the vibration time  
	//PUSH受付後の場合は、振動機能が作動、それは振動時間となる。
	public int VIBRATION_TIME = 10; 

	//After receiving of the PUSH message, when the status icon appears, it's the icon name   ; such as "sample".  
	//PUSH受付後、状況アイコンの表示する場合は、アイコン名となる。たとえば、「サンプル」です。
	public string NOTIFICATION_ICON = string.Empty;

	//Judge whether to use PUSH message, "true" for use, "false" for don't use  
	//真のためには、偽は使用しないため、PUSH通知を使用しているかどうか判定する
	public bool PUSH_FLG = true;

	//Judge whether to use the review, "true" for use, "false" for don't use  
	//真のためには、偽は使用しないため、レビューを使用しているかどうか判定する
	public bool REVIEW_FLG = true;

	//Judge whether to check information, "true" for need to check, "false" for don't need to check  
	//するには、真のため、偽は不要チェックのためのチェックを必要とする情報かどうかを判定する
	public bool INFO_FLG = true;

	static string message = string.Empty;

	void Awake() {
		// imoべんちゃ　バナー広告
		IMobileSdkAdsUnityPlugin.setTestMode(false);
		// Each spot has to be registered before it is started and shown.
		IMobileSdkAdsUnityPlugin.registerInline("PUBLISHER_ID","MEDIA_ID","BANNER_SPOT_ID");
		IMobileSdkAdsUnityPlugin.start("BANNER_SPOT_ID");
		IMobileSdkAdsUnityPlugin.show("BANNER_SPOT_ID",IMobileSdkAdsUnityPlugin.AdType.Rectangle,IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM,true);
		// imoべんちゃ　全画面広告
		IMobileSdkAdsUnityPlugin.registerFullScreen("PUBLISHER_ID","MEDIA_ID","FULLSCREEN_SPOT_ID");
		IMobileSdkAdsUnityPlugin.start("FULLSCREEN_SPOT_ID");
		IMobileSdkAdsUnityPlugin.show("FULLSCREEN_SPOT_ID");
		// imobile push
		imobilePushAndroid();
	}

	//Android callback application controller class TopManager 

	//アンドロイドコールバックアプリケーションコントローラのクラスのトップページ

	//Receive push notification information after the registration is successful, the terminal token  
	//登録が成功した後に、端子トークンをプッシュ通知情報を受け取る
	public void OnRegistered (string reg) {
	}

	//Receive cancelling a push notification information after the registration is successful, the terminal token  
	//登録が成功した後に、端子トークンプッシュ通知情報をキャンセルするのを待ちます
	public void OnUnregistered (string unreg) {
	}

	//Receive the callback function when error occurs in the application  
	//エラーは、アプリケーションが発生した場合は、コールバック関数を受け取る
	public void OnError (string err) {
	}

	//Receive the callback function by a push notification message  
	//コールバック機能は、プッシュ通知により、メッセージを受け取る
	public void OnMessage (string msg) {
		// Every incoming message reruns the whole setup, including the review and info checks and
		// server registration.
		imobilePushAndroid ();
	}

	//Call-back function imobilepush android SDK 
	//はimobilepushのアンドロイドSDKのコールバック関数
	public void imobilePushAndroid (){
		// This calls Android Java classes, so it can only run on an Android device.
		AndroidJavaClass activityclazz = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		currentActivity = activityclazz.GetStatic<AndroidJavaObject>("currentActivity");

		clazz =  new AndroidJavaClass  ("com.imobile.pushsdkandroid.GCMCommonUtilities");
		context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
		// The activity is handed over first, before any settings, and the settings are all set
		// before the show and register calls below read them.
		clazz.CallStatic ("unitySetSTARTUSINGACTIVITY", currentActivity);
		clazz.SetStatic ("SENDER_ID", SENDER_ID); 
		clazz.SetStatic ("VIBRATION_TIME", VIBRATION_TIME); 
		clazz.SetStatic ("NOTIFICATION_ICON_NAME", NOTIFICATION_ICON); 
		clazz.SetStatic ("PUSH_FLG", PUSH_FLG);
		clazz.SetStatic ("REVIEW_FLG", REVIEW_FLG);
		clazz.SetStatic ("INFO_FLG", INFO_FLG);
		// Native callbacks are sent to the GameObject with this name, so renaming the object
		// breaks OnRegistered, OnMessage and the other callbacks.
		clazz.SetStatic ("gameObjectName", name);

		clazz.CallStatic ("unityShowReviewPopup", context, currentActivity);	// レビュー機能
		clazz.CallStatic ("unityShowNewInfo", context, currentActivity);		// 情報機能
		clazz.CallStatic ("registerOnServer", currentActivity);
		clazz.CallStatic ("unityPushOnStart", context, currentActivity);
	}

	// おすすめゲーム
	public void OnClickBtnRecommend() {
		Application.OpenURL("http://www.imcontent.biz/panda_and_lp/panda_list.php?pkgname=com.panda.default_a");
	}

	/// <summary>
	/// Awake,OnEnable挙動後
	/// </summary>
	void Start () {
		SoundManager.Instance.PlayBGM(CommonConsts.BGM_IDX_COMMON);
		// Saved volumes are used if present. Otherwise SE defaults to 0.7 and BGM to 0.4.
		SoundManager.Instance.volume.SE = SaveManager.GetFloat("__SOUND_SE__",CommonConsts.INIT_SOUND_SE);
		SoundManager.Instance.volume.BGM = SaveManager.GetFloat("__SOUND_BGM__",CommonConsts.INIT_SOUND_BGM);
	}

	/// <summary>
	///  毎フレーム呼ばれる
	/// </summary>
	void Update () {
		
	}

	/// <summary>
	/// メニューを開く
	/// </summary>
	public void Open() {
		gameObject.SetActive(true);
		// Any system language other than Japanese falls back to English (2).
		lang = CommonConsts.LANG_ENG;
		if(Application.systemLanguage == SystemLanguage.Japanese) lang = CommonConsts.LANG_JPN;
		SetViewElement();
		InitPlay();
	}

	/// <summary>
	/// メニューを閉じる
	/// </summary>
	public void Close() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 表示文字を設定する
	/// </summary>
	private void SetViewElement() {
		// Only Japanese text is written here. For English, the labels keep whatever text the scene
		// already holds.
		if(lang == CommonConsts.LANG_JPN) {
			// 文言
			txtApps.text = "あぷり";		// あぷり
			txtFacebook.text = "えふびー";		// えふびー
			txtTwitter.text = "つぃったー";		// つぃったー
			txtConfig.text = "せってい";			// せってい
			txtRanking.text = "らんきんぐ";		// らんきんぐ
			txtStart.text = "は　じ　め　る";	// はじめる
			// 遊び方
			txtTutrialNotShow.text = "次からは表示しない";	// 次ぎからは表示しない
			txtTutrialTitle.text = "使　い　方";			// 使い方
			txtTutrialClose.text = "と　じ　る";			// 閉じる
			// レビュー
			txtReviewTitle.text = "よろしければ、\nレビューをお願いします！";
			txtReviewDone.text = "レビューする";
			txtReviewLater.text = "あとで";
			txtReviewNone.text = "再度表示しない";
			// 自社のアプリ
			txtOurAppsTitle.text = "soldetraのアプリ";
			txtOurAppsMsg.text = "よろしければ、ダウンロードしてプレイしてみてください！";
			txtApp1.text = "仕分け魂";
			txtApp2.text = "ペンギングランプリ";
			txtApp3.text = "かもしかパンチ";
			txtApp4.text = "北海道弁大辞典";
			txtApp5.text = "エダマメーター";
			txtApp6.text = "無限かっぱちゃん";
			txtApp7.text = "すーぱーじゃんぱーK";
		}
		// Both entries are hidden every time the menu opens, whatever the language.
		app1.gameObject.SetActive(false);
		app2.gameObject.SetActive(false);
	}

	/// <summary>
	/// 初期表示の設定
	/// </summary>
	private void InitPlay() {
		int cnt = SaveManager.GetInt("__TOP_COUNT__",0);
		// 初回のプレイ時
		if(SaveManager.GetBool("__IS_FIRST_PLAY__",true)) {
			// レベルとステージの初期設定
			bool isActive = false;
			SaveManager.SetBool("__LEVEL_IS_ACTIVE_" + CommonConsts.LEVEL_NORMAL.ToString() + "__",true);
			SaveManager.SetBool("__LEVEL_IS_ACTIVE_" + CommonConsts.LEVEL_HARD.ToString() + "__",isActive);
			SaveManager.SetBool("__LEVEL_IS_ACTIVE_" + CommonConsts.LEVEL_SUPER_HARD.ToString() + "__",isActive);
			for(int i = 0; i < CommonConsts.LEVEL_COUNT; i++) {
				// ステージのスコア設定
				string[] point = new string[CommonConsts.STAGE_COUNT];
				// ステージの解放
				bool[] active = new bool[CommonConsts.STAGE_COUNT];
				// 初期化
				for(int j = 0; j < CommonConsts.STAGE_COUNT; j++) {
					point[j] = "000";
					active[j] = isActive;
				}
				// レベルごとに設定する
				SaveManager.SetStringArray("__STAGE_POINT_" + (i + 1).ToString() + "__",point);
				SaveManager.SetBoolArray("__STAGE_IS_ACTIVE_" + (i + 1).ToString() + "__",active);
			}
			// 初回のみ１−１を解放
			bool[] act = SaveManager.GetBoolArray("__STAGE_IS_ACTIVE_1__");
			act[0] = true;
			SaveManager.SetBoolArray("__STAGE_IS_ACTIVE_1__",act);

			// 初回プレイを偽にする
			SaveManager.SetBool("__IS_FIRST_PLAY__",false);
		}
		// カウントする
		else {
			// The count is incremented only after the first play, so it lags one behind the number
			// of title-screen visits.
			cnt++;
			SaveManager.SetInt("__TOP_COUNT__",cnt);
		}
		// キャラクタを落とす(初回以外)
		if(SaveManager.GetBool("__IS_SHOW_TUTRIAL__",true)) {
			// Shows the current page before the guide slides in. It needs lang, so Open must set
			// the language before calling InitPlay.
			ChangeTutrialScene();
			// The toggle is reset each time the guide opens, so closing without touching it keeps
			// the guide shown next time.
			tglShowTutrial.isOn = false;
			// 遊び方の表示
			iTween.MoveTo(tutrial.gameObject, iTween.Hash("x", 0f, "islocal", true, "time",0.6f, "easetype", iTween.EaseType.easeInBack));
		}
		else {
			ShowChara();
			// レビュー
			if(SaveManager.GetBool("__IS_REVIEW__",true) && SaveManager.GetInt("__TOP_COUNT__",0) % 8 == 0) {
				review.gameObject.SetActive(true);
			}
		}
	}

	/// <summary> スタート </summary>
	public void OnClickBtnStart() {
		menuMgr.Open();
		Close();
	}

	/// <summary> ほかのアプリ </summary>
	public void OnClickBtnOurApps() {
		// 自社のアプリ(おすすめアプリ)
		iTween.MoveTo(ourApps.gameObject, iTween.Hash("x", 0f, "islocal", true, "time",0.6f, "easetype", iTween.EaseType.easeInBack));

	}

	/// <summary> FaceBook </summary>
	public void OnClickBtnFacebook() {
		string postMessage = "Jumping Taputapu the Panda is Recommend!!";
		if(lang == CommonConsts.LANG_JPN) postMessage = "じゃんぴんぐパンダのたぷたぷ！おススメだよ！！";
		postMessage = postMessage  + " http://mitarel.com/apps/jumping-taputapu";
		SocialConnector.PostMessage( SocialConnector.ServiceType.FACEBOOK, postMessage);
	}

	/// <summary> Twitter </summary>
	public void OnClickBtnTwitter() {
		string postMessage = "Jumping Taputapu the Panda is Recommend!!";
		if(lang == CommonConsts.LANG_JPN) postMessage = "じゃんぴんぐパンダのたぷたぷ！おススメだよ！！";
		postMessage = postMessage  + " http://mitarel.com/apps/jumping-taputapu";
		// Only the Twitter post gets the hashtag.
		SocialConnector.PostMessage( SocialConnector.ServiceType.TWITTER, postMessage + " #JumpingTapuTapu");
	}

	///<summary> ランキング </summary>
	public void OnClickBtnRanking() {
		LobiRankingBridge.PresentRanking ();
	}

	///<summary> 設定 </summary>
	public void OnClickConfig() {
		Close();
		configMgr.Open();
	}

	//===================================================== 遊び方 ================================
	/// <summary> 遊び方　前へ ）</summary>
	public void OnClickTutrialPrev() {
		// Wraps to the last page, so the guide is assumed to have exactly six pages (indices 0 to
		// 5) in both sprite arrays. A shorter array would throw here.
		if(curSprite == 0) curSprite = 5;
		else curSprite--;
		ChangeTutrialScene();
	}

	/// <summary> 遊び方　次へ）</summary>
	public void OnClickTutrialNext() {
		// Wraps back to the first page after index 5. It must stay in step with the wrap in
		// OnClickTutrialPrev and with the array lengths.
		if(curSprite == 5) curSprite = 0;
		else curSprite++;
		ChangeTutrialScene();
	}

	/// <summary> 遊び方の画像の切り替え</summary>
	private void ChangeTutrialScene() {
		if(lang == CommonConsts.LANG_ENG) {
			imgTutrial.sprite = sprTutrialEng[curSprite];
		}
		else if(lang == CommonConsts.LANG_JPN) {
			imgTutrial.sprite = sprTutrialJpn[curSprite];
		}
	}

	/// <summary> 遊び方を閉じる ）</summary>
	public void OnClickTutrialClose() {
		// The toggle means "don't show next time", so its inverse is stored as the show flag.
		SaveManager.SetBool("__IS_SHOW_TUTRIAL__",!tglShowTutrial.isOn);
		// Slides the guide 640 units off to the left. The character drops only when the slide
		// finishes, through CloseTutrial.
		iTween.MoveTo(tutrial.gameObject, iTween.Hash("x",-640f,"islocal", true, "time",0.6f, "oncomplete", "CloseTutrial", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeInBack));
	}

	/// <summary> 遊び方が閉じた後に、キャラクタを落とす </summary>
	private void CloseTutrial() {
		ShowChara();
	}

	//===================================================== 自社のアプリ ================================
	/// <summary> 自社のアプリを閉じる ）</summary>
	public void OnClickOurAppsClose() {
		iTween.MoveTo(ourApps.gameObject, iTween.Hash("x",640f,"islocal", true, "time",0.6f, "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeInBack));
	}

	//===================================================== 画面中央の処理 ================================
	/// <summary> レビューをする ）</summary>
	public void OnClickBtnReviewDone() {
		SaveManager.SetBool("__IS_REVIEW__",false);
		review.gameObject.SetActive(false);
		Application.OpenURL("https://play.google.com/store/apps/details?id=jp.fennerel.jumpingtaputapu");
	}

	/// <summary> 後で！）</summary>
	public void OnClickBtnReviewLater() {
		review.gameObject.SetActive(false);
	}

	/// <summary> 再度表示しない ）</summary>
	public void OnClickBtnReviewNone() {
		SaveManager.SetBool("__IS_REVIEW__",false);
		review.gameObject.SetActive(false);
	}
	//================================================================================================

	/// <summary>
	/// キャラクタを表示する
	/// </summary>
	private void ShowChara() {
		// The CompleteShowChara callback is looked up by name, so it must keep its name even
		// though it is empty.
		iTween.MoveTo(imgChara, iTween.Hash("x",0f,"y",70f,"islocal", true, "time",1.2f, "oncomplete", "CompleteShowChara", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeInBack));
	}

	/// <summary>
	/// キャラクタを表示した後の処理
	/// </summary>
	private void CompleteShowChara() {
	}

	/// <summary>
	/// 自社のアプリをダウンロードする
	/// </summary>
	public void OnClickOurAppDownload(int appId) {
		// Unknown ids and ids 1 and 2 leave the package empty, so the store URL ends with "id=".
		string url = string.Empty;
		switch(appId) {
		case CommonConsts.IDX_SHIWAKE:
			url = string.Empty;
			break;
		case CommonConsts.IDX_PENGUIN:
			url = string.Empty;
			break;
		case CommonConsts.IDX_GAZELLE:
			url = "jp.fennerel.gazellepunch";
			break;
		case CommonConsts.IDX_HOKKAIDO:
			url = "jp.fennerel.hokkaido";
			break;
		case CommonConsts.IDX_EDAMAME:
			url = "jp.fennerel.edamameter";
			break;
		case CommonConsts.IDX_KAPPA:
			url = "jp.fennerel.infinitykappa";
			break;
		case CommonConsts.IDX_JUMPERK:
			url = "jp.fennerel.superjumperk";
			break;
 		}
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + url + string.Empty);
	}
}
