/*
 * Drives whole stages through the game scene and checks what the player sees, what gets saved and
 * what the game writes to the log. Each test starts a stage with Stage, then either runs tap, wait
 * and click commands, ends it with Finish, or moves the panda off its platform. It then reads the
 * state of GameManager, Player, SoundManager and SaveManager. Checks on the log see every line
 * written since the test began, including lines from earlier rounds of a loop.
 */
using System.Linq;
using UnityEngine;
using Kayac.Lobi.SDK;
using Xunit;

public class GameTests : Scene
{
	/// <summary>
	/// Cast&lt;Transform&gt; enumerates the children of the level's start point in child order, and
	/// these children are the stage's platforms.
	/// </summary>
	static Transform[] Platforms (GameManager game)
	{
		return game.levelSettings.LevelStartPoint.Cast<Transform> ().ToArray ();
	}

	[Fact]
	public void StageStartBuildsTheStageFromItsData ()
	{
		// Level 2 is the hard level, so its stage 4 is titled "H A R D - 4", while level 1 reads
		// "N O R M A L".
		GameManager game = Stage (2, 4);
		Assert.Equal ("H A R D - 4", game.scoreSettings.txtStage.text);
		Transform[] platforms = Platforms (game);
		// There are seven children, and the goal comes last at index 6. Their x positions must
		// already be in ascending order.
		Assert.Equal (7, platforms.Length);
		Assert.Equal (platforms.Select (p => p.position.x).OrderBy (x => x), platforms.Select (p => p.position.x));
		Assert.Equal (Platform.MoveType.AroundPivot, platforms [2].GetComponent<Platform> ().moveType);
		Assert.Equal ("Goal", platforms [6].name);
		Assert.Equal (3, Engine.Roots ().Count (g => g.name == "Crow"));
		Assert.Contains (SoundManager.Instance.GetComponents<AudioSource> (), s => s.isPlaying && s.clip.name == "bgm-game");
		// Starting from an empty save, one stage start leaves the play count at 1.
		Assert.Equal (1, SaveManager.GetInt ("__PLAY_COUNT__"));
	}

	[Fact]
	public void TapsJumpFromPlatformToPlatformToTheStageClearAndNextStage ()
	{
		GameManager game = Stage (1, 1);
		Transform[] platforms = Platforms (game);
		Rigidbody2D crow = GameObject.Find ("Crow").GetComponent<Rigidbody2D> ();
		float firstCrow = crow.transform.position.x;
		// After the opening wait the panda stands on the first platform and the crows are not yet
		// moving.
		Do ("wait 34");
		Assert.Equal (platforms [0], Get<Player> ().transform.parent);
		Assert.Equal (0f, crow.velocity.x);
		Do ("tap", "wait 82");
		Assert.Equal (platforms [1], Get<Player> ().transform.parent);
		// The camera follows the landed panda and stays 2.2 units to its right, checked to three
		// places.
		Assert.Equal (Get<Player> ().transform.position.x + 2.2f, Camera.main.transform.position.x, 3);
		// The first landing sets the crows moving left at -2 on x.
		Assert.Equal (-2f, crow.velocity.x);
		Assert.Contains (SoundManager.Instance.GetComponents<AudioSource> (), s => s.clip != null && s.clip.name == "se-jump");
		// Three more taps carry the panda over the remaining platforms onto the goal, which clears
		// the stage.
		Do ("tap", "wait 77", "tap", "wait 82", "tap", "wait 100");
		Assert.NotNull (Find ("StageClear"));
		// Stage 1 of level 1 shows clear sprite index 0.
		Assert.Equal ("stageclear-0", game.imgGameClear.sprite.name);
		// Clearing stage 1 unlocks stage 2, which is index 1 in the level's array.
		Assert.True (SaveManager.GetBoolArray ("__STAGE_IS_ACTIVE_1__") [1]);
		// With nobody signed in, a clear tries a signup with the ranking library, and the log
		// shows that call failing.
		Assert.Contains ("Lobi SignupWithBaseName user\nNetworkError", this.Log);
		Do ("click NextStage");
		Assert.Equal ("N O R M A L - 2", game.scoreSettings.txtStage.text);
		Assert.Null (Find ("StageClear"));
		Assert.Equal (0f, Get<Player> ().transform.position.x);
		// The next stage puts the lowest crow back where the first stage's crow started.
		Assert.Equal (firstCrow, Engine.Roots ().Where (g => g.name == "Crow").Min (g => g.transform.position.x), 3);
	}

	[Fact]
	public void NeighbouringPointPlatformsAreSpacedByTheirNearEnds ()
	{
		GameManager game = Stage (2, 16);
		// Takes the second and third children, two neighbouring platforms, and sets their move
		// ranges along x. The restart then lays the stage out again from these ranges.
		Platform[] platforms = Platforms (game).Skip (1).Take (2).Select (p => p.GetComponent<Platform> ()).ToArray ();
		platforms [0].pointA = new Vector2 (-0.5f, 0);
		platforms [0].pointB = new Vector2 (2, 0);
		platforms [1].pointA = new Vector2 (-2, 0);
		platforms [1].pointB = new Vector2 (0.5f, 0);
		game.OnClickBtnRestart ();
		// Worked example: the first platform reaches 2 to its right (pointB) and the second
		// reaches 2 to its left (pointA). With a 0.3 gap, their centres end up 2 + 0.3 + 2 = 4.3
		// apart.
		Assert.Equal (2 + 0.3f + 2, platforms [1].transform.position.x - platforms [0].transform.position.x, 3);
	}

	[Fact]
	public void FallingEndsThePlayWithAnAdEverySecondPlayAndRestartPutsItBack ()
	{
		Stage (1, 1);
		Player player = Get<Player> ();
		// The log keeps both rounds, so round one must show no ad for round two's check to prove
		// that the ad came with the second play.
		for (int play = 1; play <= 2; play++) {
			// At x 1.4 the panda stands over no platform, so it falls out of the stage.
			player.transform.position = new Vector3 (1.4f, 0);
			Do ("wait 90");
			Assert.NotNull (Find ("GameOver"));
			Assert.Equal (play == 2, this.Log.Contains ("Ad show YOUR_SPOT_ID"));
			Assert.Contains (SoundManager.Instance.GetComponents<AudioSource> (), s => s.isPlaying && s.clip.name == "se-gameover");
			Do ("tap");
			// A tap after game over does not jump, so the body keeps falling.
			Assert.True (player.GetComponent<Rigidbody2D> ().velocity.y < 0);
			Do ("click Restart");
			Assert.Null (Find ("GameOver"));
			Assert.Equal (0f, player.transform.position.x);
			Assert.Equal (1f, player.transform.position.y, 1);
			Assert.Equal (2.2f, Camera.main.transform.position.x);
		}
	}

	[Fact]
	public void ClearingStage16OpensTheNextLevelWithItsFirstStage ()
	{
		GameManager game = Stage (1, 16);
		Finish ();
		Assert.NotNull (Find ("LevelClear"));
		Assert.Equal ("levelclear-0", game.imgLevelClear.sprite.name);
		// Clearing stage 16 of level 1 unlocks level 2 together with its first stage.
		Assert.True (SaveManager.GetBool ("__LEVEL_IS_ACTIVE_2__"));
		Assert.True (SaveManager.GetBoolArray ("__STAGE_IS_ACTIVE_2__") [0]);
		Do ("click NextLevel");
		Assert.Equal ("H A R D - 1", game.scoreSettings.txtStage.text);
	}

	[Fact]
	public void ClearingTheLastStageEndsTheGameAndMenuGoesBack ()
	{
		GameManager game = Stage (3, 16);
		Finish ();
		Assert.NotNull (Find ("LevelClear"));
		// Level 3 is the last level, so its level clear screen has no NextLevel button.
		Assert.Null (Find ("NextLevel"));
		Assert.Equal ("levelclear-3", game.imgLevelClear.sprite.name);
		Assert.StartsWith ("It is the end of the game", game.txtCompMsg.text);
		Do ("click Menu", "wait 4");
		Assert.NotNull (Get<TopManager> ());
	}

	[Fact]
	public void TheRankingGetsTheRunningStageNumberWhenSignedIn ()
	{
		LobiCoreBridge.signedIn = true;
		GameManager game = Stage (2, 5);
		Finish ();
		// Worked example: level 2 stage 5 is running stage 16 + 5 = 21. The ranking receives 21,
		// and the sprite index is one lower, 20, just as stage 1 of level 1 uses index 0.
		Assert.Equal ("stageclear-20", game.imgGameClear.sprite.name);
		Assert.Contains ("Lobi SendRanking jumping-taputapu-stage-clear 21\nNetworkError", this.Log);
		// When signed in, the clear goes straight to the ranking without a signup.
		Assert.DoesNotContain ("Signup", this.Log);
	}

	[Fact]
	public void ReviewPromptOrAdFollowThePlayCount ()
	{
		// Only a saved count of 4 brings the Review object, and only 3 brings the ad. The log
		// carries over between rounds, so 3 runs last and the earlier rounds can expect no ad.
		foreach (int count in new[] { 4, 2, 3 }) {
			SaveManager.SetInt ("__PLAY_COUNT__", count);
			Stage (1, 1);
			Finish ();
			Assert.Equal (count == 4, Find ("Review") != null);
			Assert.Equal (count == 3, this.Log.Contains ("Ad show YOUR_SPOT_ID"));
		}
	}

	[Fact]
	public void ReviewPromptInTheGame ()
	{
		// PlayerPrefs is cleared each round but the log is not, so ReviewDone runs last as the
		// only round that expects the store page to be opened.
		foreach (string button in new[] { "ReviewLater", "ReviewNone", "ReviewDone" }) {
			PlayerPrefs.DeleteAll ();
			SaveManager.SetInt ("__PLAY_COUNT__", 4);
			Stage (1, 1);
			Finish ();
			Do ("click " + button);
			Assert.Null (Find ("Review"));
			// Only ReviewLater leaves __IS_REVIEW__ set.
			Assert.Equal (button == "ReviewLater", SaveManager.GetBool ("__IS_REVIEW__"));
			Assert.Equal (button == "ReviewDone", this.Log.Contains ("OpenURL https://play.google.com/store/apps/details?id=jp.fennerel.jumpingtaputapu"));
		}
	}

	[Fact]
	public void EscapeGoesBackToTheMenuThroughTheLoadingScreen ()
	{
		GameManager game = Stage (1, 1);
		Do ("escape");
		Assert.NotNull (Find ("LoadingScreen"));
		// Escape shows the loading screen at 0%. One wait step later it reads 30%, and after three
		// more the menu scene is up.
		Assert.Equal ("LOADING: 0%", game.loading.loadingProgress.text);
		Do ("wait 1");
		Assert.Equal ("LOADING: 30%", game.loading.loadingProgress.text);
		Do ("wait 3");
		Assert.NotNull (Get<TopManager> ());
	}
}
