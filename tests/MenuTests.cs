/*
 * Runs the title and menu screens through clicks, toggles and slides, then checks the screens, the
 * save keys and the log. Menu starts each test as a first launch, so a test that wants a later
 * launch writes the save keys beforehand. On launch the guide covers the title, which is why most
 * tests begin with a Close click. The looping tests clear PlayerPrefs each round, but the log
 * keeps the lines from every round.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
	[Fact]
	public void FirstLaunchSetsUpTheSaveShowsTheGuideAndRegistersAds ()
	{
		Menu ();
		Do ("wait 40");
		// Passing false as the default makes a missing key fail the check, so first launch must
		// really write level 1 as unlocked.
		Assert.True (SaveManager.GetBool ("__LEVEL_IS_ACTIVE_1__", false));
		Assert.False (SaveManager.GetBool ("__LEVEL_IS_ACTIVE_2__") || SaveManager.GetBool ("__LEVEL_IS_ACTIVE_3__"));
		// Only stage 1 of level 1 is open, and stage 2 is still locked.
		Assert.Equal (new[] { true, false }, SaveManager.GetBoolArray ("__STAGE_IS_ACTIVE_1__").Take (2));
		// The guide panel is slid in at x 0 and shows its first English page.
		Assert.Equal (0f, Find ("Guide").transform.localPosition.x, 3);
		Assert.Equal ("guide-en-0", Get<TopManager> ().imgTutrial.sprite.name);
		Assert.Contains ("Ad show BANNER_SPOT_ID", this.Log);
		Assert.Contains ("Ad show FULLSCREEN_SPOT_ID", this.Log);
		Assert.Contains ("unityPushOnStart", this.Log);
		// A first launch that shows the guide leaves the title visit count at 0.
		Assert.Equal (0, SaveManager.GetInt ("__TOP_COUNT__"));
	}

	[Fact]
	public void TextsFollowTheJapaneseSystemLanguage ()
	{
		// This is set after the base constructor chose English, so the menu built next reads
		// Japanese texts.
		CultureInfo.CurrentUICulture = new CultureInfo ("ja-JP");
		Menu ();
		Do ("click Next", "click Twitter");
		Assert.Equal ("は　じ　め　る", Get<TopManager> ().txtStart.text);
		Assert.Equal ("guide-ja-1", Get<TopManager> ().imgTutrial.sprite.name);
		Assert.Contains ("Share TWITTER: じゃんぴんぐパンダのたぷたぷ！おススメだよ！！ http://mitarel.com/apps/jumping-taputapu #JumpingTapuTapu", this.Log);
		// After the stage is chosen, the game scene needs the 125-step wait to load and title the
		// stage in Japanese.
		Do ("click Close", "click Start", "click Normal", "click Stage1", "wait 125");
		Assert.Equal ("ふ つ う - 1", Get<GameManager> ().scoreSettings.txtStage.text);
	}

	[Fact]
	public void GuidePagesWrapAndClosingSavesDontShowAgainThenDropsTheCharacter ()
	{
		Menu ();
		TopManager top = Get<TopManager> ();
		// Worked wrap: from page 0, Prev goes to the last page, 5, and two Next clicks then go 5 →
		// 0 → 1.
		Do ("click Prev");
		Assert.Equal ("guide-en-5", top.imgTutrial.sprite.name);
		Do ("click Next", "click Next");
		Assert.Equal ("guide-en-1", top.imgTutrial.sprite.name);
		// With DontShow ticked, Close saves the guide as hidden. Within the 120 steps it slides
		// out to x -640 and the character drops to y 70.
		Do ("toggle DontShow", "click Close", "wait 120");
		Assert.False (SaveManager.GetBool ("__IS_SHOW_TUTRIAL__"));
		Assert.Equal (-640f, Find ("Guide").transform.localPosition.x, 2);
		Assert.Equal (70f, top.imgChara.transform.localPosition.y, 2);
	}

	[Fact]
	public void EveryEighthVisitWithoutTheGuideBringsTheReviewPrompt ()
	{
		Menu ();
		// This hides the guide for good, so the following title visits are counted.
		Do ("toggle DontShow", "click Close");
		// Visits 1 to 7 bring no prompt. The eighth raises the count to 8 and the Review object
		// appears.
		for (int visit = 1; visit < 8; visit++) {
			Do ("click Start", "click Return");
			Assert.Null (Find ("Review"));
		}
		Do ("click Start", "click Return");
		Assert.Equal (8, SaveManager.GetInt ("__TOP_COUNT__"));
		Assert.NotNull (Find ("Review"));
	}

	[Fact]
	public void ReviewPromptOnTheTitle ()
	{
		foreach (string button in new[] { "ReviewDone", "ReviewLater", "ReviewNone" }) {
			// Each round starts as a later launch with the guide off and the count at 7, so this
			// Menu call is the eighth visit and shows the prompt at once.
			PlayerPrefs.DeleteAll ();
			SaveManager.SetBool ("__IS_FIRST_PLAY__", false);
			SaveManager.SetBool ("__IS_SHOW_TUTRIAL__", false);
			SaveManager.SetInt ("__TOP_COUNT__", 7);
			Menu ();
			Do ("click " + button);
			Assert.Null (Find ("Review"));
			Assert.Equal (button == "ReviewLater", SaveManager.GetBool ("__IS_REVIEW__"));
		}
		// ReviewDone ran first and the log keeps all rounds, so exactly one store page line shows
		// that only ReviewDone opened it.
		Assert.Single (this.Log.Split ('\n'), l => l.StartsWith ("OpenURL https://play.google.com/store/apps/details?id=jp.fennerel.jumpingtaputapu"));
		// After the last round's ReviewNone answer, a count of 15 raised to 16 brings no prompt.
		SaveManager.SetInt ("__TOP_COUNT__", 15);
		Menu ();
		Assert.Null (Find ("Review"));
	}

	[Fact]
	public void LevelSelectDisablesLockedLevelsAndGoesBackThenOpensThemOnceUnlocked ()
	{
		Menu ();
		Do ("click Close", "click Start");
		MenuManager menu = Get<MenuManager> ();
		// Levels 2 and 3 are locked, so their buttons are disabled and their lock images are
		// shown.
		Assert.False (menu.btnHard.enabled);
		Assert.False (menu.btnSuperHard.enabled);
		Assert.True (menu.imgSuperHard.enabled);
		// Clicking the disabled SuperHard button leaves the level select open.
		Do ("click SuperHard");
		Assert.NotNull (Find ("LevelSelect"));
		Do ("click Return");
		Assert.Null (Find ("LevelSelect"));
		Assert.NotNull (Find ("Title"));
		// Unlocking in the save while the title is showing takes effect on the next Start, which
		// reads the flags again.
		SaveManager.SetBool ("__LEVEL_IS_ACTIVE_2__", true);
		SaveManager.SetBool ("__LEVEL_IS_ACTIVE_3__", true);
		Do ("click Start");
		Assert.True (menu.btnHard.enabled && menu.btnSuperHard.enabled);
		Assert.False (menu.imgHard.enabled || menu.imgSuperHard.enabled);
	}

	[Fact]
	public void StageSelectShowsSavedStatesLocksAndReopensButtonsAfterAnotherLevel ()
	{
		Menu ();
		SaveManager.SetBool ("__LEVEL_IS_ACTIVE_2__", true);
		// Level 1 has stages 1 to 5 open and level 2 only stage 1. Level 1's saved points cycle 0,
		// 1, 2, 3.
		SaveManager.SetBoolArray ("__STAGE_IS_ACTIVE_1__", Enumerable.Range (0, 16).Select (i => i < 5).ToArray ());
		SaveManager.SetBoolArray ("__STAGE_IS_ACTIVE_2__", Enumerable.Range (0, 16).Select (i => i < 1).ToArray ());
		SaveManager.SetIntArray ("__STAGE_POINT_1__", Enumerable.Range (0, 16).Select (i => i % 4).ToArray ());
		Do ("click Close", "click Start", "click Hard");
		StageManager stages = Get<StageManager> ();
		// Hard stage 2 is locked and shows the sprite at index 4.
		Assert.False (stages.btnStage [1].enabled);
		Assert.Equal ("hard-4", stages.btnStage [1].image.sprite.name);
		Do ("click Return", "click Normal");
		// Buttons that Hard disabled are enabled again for Normal. Worked example: button 3 holds
		// point 3 % 4 = 3 and shows normal-3, while the locked button 5 shows normal-4.
		Assert.All (stages.btnStage.Take (5), b => Assert.True (b.enabled));
		Assert.Equal ("normal-3", stages.btnStage [3].image.sprite.name);
		Assert.Equal ("normal-4", stages.btnStage [5].image.sprite.name);
		Assert.False (stages.btnStage [5].enabled);
		// Stage labels are one-based, so button 15 reads "16".
		Assert.Equal ("16", stages.txtStage [15].text);
		Do ("click Return");
		Assert.NotNull (Find ("LevelSelect"));
	}

	[Fact]
	public void StartingAStageSavesTheChoiceStopsTheMusicAndLoadsTheGame ()
	{
		Menu ();
		SaveManager.SetBoolArray ("__STAGE_IS_ACTIVE_1__", Enumerable.Range (0, 16).Select (i => i < 3).ToArray ());
		Do ("click Close", "click Start", "click Normal", "click Stage3");
		// The chosen level and stage are saved one-based, as clicked.
		Assert.Equal (1, SaveManager.GetInt ("__SELECT_LEVEL__"));
		Assert.Equal (3, SaveManager.GetInt ("__SELECT_STAGE__"));
		Assert.DoesNotContain (SoundManager.Instance.GetComponents<AudioSource> (), s => s.isPlaying);
		Do ("wait 90");
		// Ninety steps in, the fade is halfway and the game scene is not loaded yet. Thirty-four
		// more steps load it.
		Assert.Equal (0.5f, Get<CameraFade> ().alpha, 1);
		Assert.Null (Get<GameManager> ());
		Do ("wait 34");
		Assert.Equal ("N O R M A L - 3", Get<GameManager> ().scoreSettings.txtStage.text);
	}

	[Fact]
	public void SettingsShowSaveAndApplyAtOnce ()
	{
		SaveManager.SetFloat ("__SOUND_BGM__", 0.2f);
		Menu ();
		Do ("click Close", "click Config");
		ConfigManager config = Get<ConfigManager> ();
		// The saved music volume of 0.2 shows on its slider. With nothing saved, the effect volume
		// starts at 0.7 and the guide toggle starts on.
		Assert.Equal (0.2f, config.sdrBgm.value);
		Assert.Equal (0.7f, config.sdrSe.value);
		Assert.True (config.tglTutrial.isOn);
		// Each change is saved and applied right away with no separate save step, so the playing
		// music already has volume 0.9.
		Do ("slide Music 0.9", "slide Effects 0.3", "toggle ShowGuide");
		Assert.Equal (0.9f, SaveManager.GetFloat ("__SOUND_BGM__"));
		Assert.Equal (0.3f, SaveManager.GetFloat ("__SOUND_SE__"));
		Assert.Contains (SoundManager.Instance.GetComponents<AudioSource> (), s => s.isPlaying && s.volume == 0.9f);
		Assert.False (SaveManager.GetBool ("__IS_SHOW_TUTRIAL__"));
		Do ("click Return");
		Assert.NotNull (Find ("Title"));
	}

	[Fact]
	public void SharingRankingOurAppsAndRecommendation ()
	{
		Menu ();
		// The share and the ranking screen only write to the log. The apps panel has slid in to x
		// 0 after 40 steps.
		Do ("click Close", "click Facebook", "click Ranking", "click Apps", "wait 40");
		Assert.Contains ("Share FACEBOOK: Jumping Taputapu the Panda is Recommend!! http://mitarel.com/apps/jumping-taputapu\n", this.Log);
		Assert.Contains ("Lobi ranking screen", this.Log);
		Assert.Equal (0f, Find ("OurApps").transform.localPosition.x, 3);
		// The list has no App1 entry.
		Assert.Null (Find ("App1"));
		Do ("click App3", "click Recommend", "click AppsClose", "wait 40");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=jp.fennerel.gazellepunch", this.Log);
		Assert.Contains ("OpenURL " + CommonConsts.IMB_RECOMMEND_URL, this.Log);
		// Closing slides the apps panel back out to x 640.
		Assert.Equal (640f, Find ("OurApps").transform.localPosition.x, 2);
	}
}
