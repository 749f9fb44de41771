/*
 * MenuManager : レベル選択画面の管理を行うクラス
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MenuManager : レベル選択画面の管理を行うクラス
/// </summary>
public class MenuManager : MonoBehaviour
{
	public TopManager topMgr;
	public StageManager stageMgr;

	public Text txtTitle;
	public Text txtNormal;
	public Text txtHard;
	public Text txtSuperHard;
	public Text txtReturn;
	public Button btnHard;
	public Image imgHard;
	public Button btnSuperHard;
	public Image imgSuperHard;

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
	public void Open()
	{
		// 表示
		this.gameObject.SetActive(true);

		// ボタン
		this.SetViewElement ();

		// セーブデータから難易度の有無を設定する
		if(SaveManager.GetBool("__LEVEL_IS_ACTIVE_" + CommonConsts.LEVEL_HARD.ToString() + "__", true)){
			// A missing key counts as unlocked; level 2 reads "__LEVEL_IS_ACTIVE_2__". Unlocked
			// hides the lock image and enables the Button again, while locked disables the Button so
			// clicks are ignored.
			this.imgHard.enabled = false;
			this.btnHard.enabled = true;
		}else{
			this.btnHard.enabled = false;
		}

		if(SaveManager.GetBool("__LEVEL_IS_ACTIVE_" + CommonConsts.LEVEL_SUPER_HARD.ToString() + "__", true)){
			// Same rule for level 3, read from "__LEVEL_IS_ACTIVE_3__".
			this.imgSuperHard.enabled = false;
			this.btnSuperHard.enabled = true;
		}else{
			this.btnSuperHard.enabled = false;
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
			this.txtTitle.text = "むずかしさをえらんでね";
			// On other languages the texts set in the scene are kept.
			this.txtNormal.text = "ふ　つ　う";
			this.txtHard.text = "むずかしい";
			this.txtSuperHard.text = "超　む　ず";
			this.txtReturn.text = "も　ど　る";
		}
	}

	/// <summary>
	/// レベルのボタンクリック時の処理です
	/// </summary>
	/// <param name="level">レベル</param>
	public void OnClickBtnLevel(int level)
	{
		this.Close ();
		// The level from the button picks the stage sprites: 2 is hard, 3 is super hard, and any
		// other value is normal.
		this.stageMgr.Open (level);
	}

	/// <summary>
	/// もどるボタンクリック時の処理です
	/// </summary>
	public void OnClickBtnReturn()
	{
		this.Close ();
		this.topMgr.Open();
	}
}
