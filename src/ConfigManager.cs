/*
 * ConfigManager : 設定の管理を行うクラス
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ConfigManager : 設定の管理を行うクラス
/// </summary>
public class ConfigManager : MonoBehaviour
{
	public TopManager topMgr;

	public Text txtSoundTitle;
	public Text txtBgmTitle;
	public Text txtSeTitle;
	public Text txtTutrialTitle;
	public Text txtShowTitle;
	public Text txtReturn;

	public Slider sdrBgm;
	public Slider sdrSe;
	public Toggle tglTutrial;

	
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

		// セーブデータからコンフィグを取得
		this.sdrBgm.value = SaveManager.GetFloat("__SOUND_BGM__", CommonConsts.INIT_SOUND_BGM);
		// Keys and defaults must match those SoundManager reads in Start. Assigning a slider value
		// raises onValueChanged when the value changes, so any bound handler runs and saves it
		// again.
		this.sdrSe.value = SaveManager.GetFloat("__SOUND_SE__", CommonConsts.INIT_SOUND_SE);
		// A missing key counts as showing the tutorial.
		this. tglTutrial.isOn = SaveManager.GetBool("__IS_SHOW_TUTRIAL__", true);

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
			this.txtSoundTitle.text = "音量";
			// On other languages the texts set in the scene are kept.
			this.txtBgmTitle.text = "ＢＧＭ";
			this.txtSeTitle.text = "効果音";
			this.txtTutrialTitle.text = "チュートリアル";
			this.txtShowTitle.text = "表示する";
			this.txtReturn.text = "も　ど　る";
		}
	}

	/// <summary>
	/// もどるボタンクリック時の処理です
	/// </summary>
	public void OnClickBtnReturn()
	{
		this.Close ();
		this.topMgr.Open();
	}

	/// <summary>
	/// Bgmスライダー変更時の処理です
	/// </summary>
	/// <param name="scale">Scale.</param>
	public void OnChangeSdrBgm(float scale)
	{
		// データを保存
		SaveManager.SetFloat ("__SOUND_BGM__", scale);

		// Saved first, then applied to the running SoundManager, which must exist in the scene or
		// Instance returns null.
		SoundManager.Instance.volume.BGM = scale;
	}

	/// <summary>
	/// Seスライダー変更時の処理です
	/// </summary>
	/// <param name="scale">Scale.</param>
	public void OnChangeSdrSe(float scale)
	{
		// データを保存
		SaveManager.SetFloat ("__SOUND_SE__", scale);
        
		// Same order as the BGM slider: save, then apply live.
		SoundManager.Instance.volume.SE = scale;
	}

	/// <summary>
	/// チュートリアルボタンクリック時の処理です
	/// </summary>
	public void OnClickTglTutrial()
	{
		// セーブデータにチュートリアル表示有無を変更  
		SaveManager.SetBool("__IS_SHOW_TUTRIAL__", tglTutrial.isOn);
	}

}
