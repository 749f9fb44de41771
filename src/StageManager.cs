/*
 * StageManager : ステージ選択画面の管理を行うクラス
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// StageManager : ステージ選択画面の管理を行うクラス
/// </summary>
public class StageManager : MonoBehaviour
{
	public TopManager topMgr;
	public MenuManager menuMgr;

	public Text txtTitle;
	public Text txtReturn;

	public Button[] btnStage;
	public Text[] txtStage;

	public Sprite[] spriteNormal;
	public Sprite[] spriteHard;
	public Sprite[] spriteSuperHard;

	private int level;// 難易度

	/// <summary>
	/// Start is called just before any of the
	/// Update methods is called the first time.
	/// </summary>
	void Start () {}

	/// <summary>
	/// Update is called every frame, if the
	/// MonoBehaviour is enabled.
	/// </summary>
	void Update () {}

	/// <summary>
	/// オープン時の処理です
	/// </summary>
	public void Open(int level)
	{
		// 表示
		this.gameObject.SetActive(true);
		// Kept so OnClickBtnStage can save the chosen level.
		this.level = level;

		// Spriteリソースの取得
		Sprite[] sprs = this.spriteNormal;
		// Levels 2 and 3 have their own sprite sets; every other level uses the normal set.
		if (this.level == CommonConsts.LEVEL_HARD) {
			sprs = this.spriteHard;
		} else if (this.level == CommonConsts.LEVEL_SUPER_HARD) {
			sprs = this.spriteSuperHard;
		}
		
		// ビュー要素の設定
		this.SetViewElement ();

		// セーブデータからステージの到達を設定
		bool[] isActive = SaveManager.GetBoolArray ("__STAGE_IS_ACTIVE_" + 
		                                            level.ToString () + "__");
		// Keys carry the level, so level 2 reads "__STAGE_IS_ACTIVE_2__" and "__STAGE_POINT_2__".
		// Both arrays need at least 16 entries, because the loop below reads that many.
		int[] point = SaveManager.GetIntArray ("__STAGE_POINT_" + 
		                                       level.ToString () + "__");
		for(int i = 0; i < CommonConsts.STAGE_COUNT; i++) {
			if (isActive [i]) {
				// The stored point is used as an index into the sprite set.
				this.btnStage [i].image.sprite = sprs [point [i]];
				// The buttons are shared by the levels, so one that another level locked opens again.
				this.btnStage [i].enabled = true;
				this.txtStage[i].text = (i + 1).ToString();
			} else {
				// Index 4 is the locked look, so each sprite set needs at least five sprites.
				// Disabling the Button makes clicks on it ignored.
				this.btnStage [i].image.sprite = sprs [CommonConsts.STAGE_BTN_STATE_LOCK];
				this.btnStage [i].enabled = false;
				this.txtStage[i].text = (i + 1).ToString();
			}
		}
	}

	/// <summary>
	/// 閉じる時の処理です
	/// </summary>
	public void Close( )
	{
		// 非表示
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// ビューの要素を設定します
	/// </summary>
	private void SetViewElement()
	{
		// 言語により切り替え
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			// 文字を日本語に
			this.txtTitle.text = "ステージをえらんでね";
			this.txtReturn.text = "も　ど　る";
		}
	}

	/// <summary>
	/// ステージのボタンクリック時の処理です
	/// </summary>
	/// <param name="stage">ステージ</param>
	public void OnClickBtnStage(int stage)
	{
		// Music stops before the menu scene is left.
		SoundManager.Instance.StopBGM ();
		// レベル、ステージの設定
		SaveManager.SetInt ("__SELECT_LEVEL__", this.level);
		// The level and stage are handed to scene 1 through saved prefs.
		SaveManager.SetInt ("__SELECT_STAGE__", stage);

		// Fades to black over one second, then loads scene 1 by build index.
		CameraFade.StartAlphaFade(Color.black, false, 1.0f,
			                          1.0f,() => {
				base.StartCoroutine("Loading");
			});
	}

	AsyncOperation async;

	/// <summary>
	/// Started by name, so renaming this method breaks the StartCoroutine call.
	/// </summary>
	IEnumerator Loading () {
		async = Application.LoadLevelAsync(CommonConsts.SCENE_GAME);
		
		yield return async;
	}

	/// <summary>
	/// もどるボタンクリック時の処理です
	/// </summary>
	public void OnClickBtnReturn()
	{
		this.Close ();
		this.menuMgr.Open();
	}
}
