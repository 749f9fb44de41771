/*
 * Tests the parts below the scenes one at a time: the PlayerPrefs save helpers, the utility
 * methods, and the sound manager with its source pools. It also covers the moving platforms and
 * the panda riding them. The platform tests start stage 1-1 to get the game scene's prefabs. They
 * then create one more platform at (0, 3) through NewPlatform and time its movement in wait steps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PartsTests : Scene
{
	[Fact]
	public void SavedValuesAndArraysRoundTripWithDefaultsForMissingKeys ()
	{
		// Worked example: true, false, true is stored as "1#0#1", and writing an empty array
		// afterwards leaves that string unchanged.
		SaveManager.SetBoolArray ("bools", new[] { true, false, true });
		SaveManager.SetIntArray ("ints", new[] { 3, 0, 12 });
		SaveManager.SetStringArray ("strings", new[] { "000", "a" });
		SaveManager.SetBoolArray ("bools", new bool[0]);
		Assert.Equal ("1#0#1", PlayerPrefs.GetString ("bools"));
		Assert.Equal (new[] { true, false, true }, SaveManager.GetBoolArray ("bools"));
		Assert.Equal (new[] { 3, 0, 12 }, SaveManager.GetIntArray ("ints"));
		Assert.Equal (new[] { "000", "a" }, SaveManager.GetStringArray ("strings"));
		// A missing key returns an array of the requested length filled with default values.
		Assert.Equal (new bool[4], SaveManager.GetBoolArray ("missing", 4));
		Assert.Equal (new int[2], SaveManager.GetIntArray ("missing", 2));
		Assert.Equal (new string[3], SaveManager.GetStringArray ("missing", 3));
		// For a missing key GetBool returns true unless another default is passed.
		Assert.True (SaveManager.GetBool ("missing"));
		Assert.False (SaveManager.GetBool ("missing", false));
		Assert.Equal (5, SaveManager.GetInt ("missing", 5));
		Assert.Equal (0.5f, SaveManager.GetFloat ("missing", 0.5f));
		Assert.Equal ("x", SaveManager.GetString ("missing", "x"));
		SaveManager.SetBool ("bool", false);
		SaveManager.SetFloat ("float", 0.25f);
		SaveManager.SetString ("string", "y");
		Assert.False (SaveManager.GetBool ("bool"));
		Assert.Equal (0.25f, SaveManager.GetFloat ("float"));
		Assert.Equal ("y", SaveManager.GetString ("string"));
	}

	[Fact]
	public async Task UtilitiesPlayAClipShuffleAListAndSaveABool ()
	{
		AudioSource source = new GameObject ("Source").AddComponent<AudioSource> ();
		Utilities.PlaySFX (source, new AudioClip ("clip", 1), 0.5f, true);
		Assert.True (source.isPlaying && source.loop);
		Assert.Equal (0.5f, source.volume);
		List<int> list = Enumerable.Range (0, 300).ToList ();
		// The shuffle runs on a pool thread with a ten-second limit, so a shuffle that never ends
		// fails the test instead of hanging it.
		Task shuffle = Task.Run (() => list.Shuffle ());
		Assert.Same (shuffle, await Task.WhenAny (shuffle, Task.Delay (10000)));
		// The list must differ from 0..299 in order yet sort back to it, so items are moved but
		// never lost or repeated.
		Assert.NotEqual (Enumerable.Range (0, 300), list);
		Assert.Equal (Enumerable.Range (0, 300), list.OrderBy (i => i));
		Utilities.SetBool ("bool", true);
		Assert.True (Utilities.GetBool ("bool"));
		// A stored 2 reads as false.
		PlayerPrefs.SetInt ("bool", 2);
		Assert.False (Utilities.GetBool ("bool"));
	}

	[Fact]
	public void OneSoundManagerLoadsTheSavedVolumesAndStaysAcrossScenes ()
	{
		SaveManager.SetFloat ("__SOUND_BGM__", 0.25f);
		Menu ();
		SoundManager sound = SoundManager.Instance;
		Assert.Equal (0.25f, sound.volume.BGM);
		// Loading the game scene must not add a second manager: the same instance stays and only
		// one object carries the tag.
		Engine.LoadScene (1);
		Do ("wait 2");
		Assert.Same (sound, SoundManager.Instance);
		Assert.Single (GameObject.FindGameObjectsWithTag ("SoundManager"));
		sound.volume.Mute = true;
		sound.volume.SE = 0.1f;
		Do ("wait 1");
		// Mute and volume changes reach the sources within one step, and the fifth source takes
		// the effect volume.
		Assert.All (sound.GetComponents<AudioSource> (), s => Assert.True (s.mute));
		Assert.Equal (0.1f, sound.GetComponents<AudioSource> () [4].volume);
	}

	[Fact]
	public void SoundPoolsDropAnEffectWhenEverySourceIsBusyAndStopCallsClear ()
	{
		Menu ();
		SoundManager sound = SoundManager.Instance;
		// Eight clear effects keep the effect sources busy, so the jump played after them is
		// dropped instead of taking a source.
		for (int i = 0; i < 8; i++) {
			sound.PlaySE (CommonConsts.SE_IDX_CLEAR);
		}
		sound.PlaySE (CommonConsts.SE_IDX_JUMP);
		Assert.DoesNotContain (sound.GetComponents<AudioSource> (), s => s.clip != null && s.clip.name == "se-jump");
		sound.StopSE ();
		sound.StopBGM ();
		sound.PlayBGM (CommonConsts.BGM_IDX_GAME);
		// Three clips are appended to the music list before PlayBGM(4), and the check expects
		// bgm-game alone still playing afterwards.
		sound.bgm = sound.bgm.Concat (new[] { new AudioClip ("bgm-2", 1), new AudioClip ("bgm-3", 1), new AudioClip ("bgm-4", 1) }).ToArray ();
		sound.PlayBGM (4);
		Assert.Equal (new[] { "bgm-game" }, sound.GetComponents<AudioSource> ().Where (s => s.isPlaying).Select (s => s.clip.name));
	}

	static Platform NewPlatform (int index)
	{
		// The platform prefab is taken from the level settings by index, so the game scene must
		// already be loaded.
		Transform prefab = Get<GameManager> ().levelSettings.Platforms [index].platformPrefab;
		Platform platform = ((Transform)Object.Instantiate (prefab, new Vector3 (0, 3), Quaternion.identity)).GetComponent<Platform> ();
		platform.ResetPlatform ();
		return platform;
	}

	[Fact]
	public void APointsPlatformPausesAtEachEndAndTurnsBack ()
	{
		Stage (1, 1);
		Platform platform = NewPlatform (3);
		// Worked example: after 61 steps the platform is at x -1, and 29 steps later it still
		// rests there. Within the next 60 it has turned past -0.7 toward its second point, index
		// 1.
		Do ("wait 61");
		Assert.Equal (-1f, platform.transform.position.x, 3);
		Do ("wait 29");
		Assert.Equal (-1f, platform.transform.position.x, 3);
		Do ("wait 60");
		Assert.True (platform.transform.position.x > -0.7f);
		Assert.Equal (1, platform.curPoint);
		platform.ResetPlatform ();
		// With the start point reversed, the platform heads the other way and reaches x 0.5 in 30
		// steps.
		platform.InverseStartPoint ();
		Do ("wait 30");
		Assert.Equal (0.5f, platform.transform.position.x, 1);
	}

	[Fact]
	public void APivotPlatformKeepsItsRadiusAndInverseSpeedTurnsItTheOtherWay ()
	{
		Stage (1, 1);
		Platform platform = NewPlatform (6);
		Do ("wait 30");
		Vector3 offset = platform.transform.position - new Vector3 (0, 3);
		// The platform circles the spawn point at radius 0.8 and is above it after 30 steps.
		Assert.Equal (0.8f, offset.magnitude, 3);
		Assert.True (offset.y > 0);
		// The second run is measured from where the first ended. With the speed inverted, the
		// platform is below that point after 30 steps at the same radius.
		Vector3 pivot = platform.transform.position;
		platform.ResetPlatform ();
		platform.InverseSpeed ();
		Do ("wait 30");
		offset = platform.transform.position - pivot;
		Assert.Equal (0.8f, offset.magnitude, 3);
		Assert.True (offset.y < 0);
	}

	[Fact]
	public void ThePandaRidesAMovingPlatformAndJumpsOnlyWhileStandingAndAlive ()
	{
		Stage (1, 1);
		Player player = Get<Player> ();
		// A tap in the air does not jump, so the panda keeps falling.
		Do ("tap", "wait 5");
		Assert.True (player.GetComponent<Rigidbody2D> ().velocity.y < 0);
		Platform platform = NewPlatform (3);
		player.transform.position = new Vector3 (0, 3.5f);
		// Dropped onto the platform, the panda becomes its child and keeps its local position
		// while the platform carries it left.
		Do ("wait 40");
		Assert.Equal (platform.transform, player.transform.parent);
		Vector3 standing = player.transform.localPosition;
		Do ("wait 10");
		Assert.Equal (standing, player.transform.localPosition);
		Assert.True (player.transform.position.x < -0.3f);
		// A dead panda ignores taps and stays on the platform.
		player.Death ();
		Do ("tap");
		Assert.Equal (platform.transform, player.transform.parent);
		player.SetAlive ();
		player.transform.position = new Vector3 (platform.transform.position.x, 3.5f);
		// Once alive and standing again, a tap detaches the panda from the platform and sends it
		// upward.
		Do ("wait 40", "tap", "wait 2");
		Assert.Null (player.transform.parent);
		Assert.True (player.GetComponent<Rigidbody2D> ().velocity.y > 0);
	}
}
