using System.Globalization;
using System.IO;
using UnityEngine;
using Kayac.Lobi.SDK;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new world with the example's scenes, cleared PlayerPrefs, a seeded Random,
/// English texts and nobody signed in, and reads what the game writes to its log.
/// </summary>
public abstract class Scene : System.IDisposable
{
	private readonly TextWriter console = System.Console.Out;
	private readonly StringWriter log = new StringWriter ();

	protected Scene ()
	{
		Engine.Clear ();
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (1);
		CultureInfo.CurrentUICulture = new CultureInfo ("en-US");
		LobiCoreBridge.signedIn = false;
		Scenes.Register ();
		System.Console.SetOut (this.log);
	}

	public void Dispose ()
	{
		System.Console.SetOut (this.console);
	}

	protected string Log {
		get { return this.log.ToString (); }
	}

	protected static void Do (params string[] commands)
	{
		foreach (string command in commands) {
			Program.Run (command);
		}
	}

	protected static T Get<T> () where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	protected static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	/// <summary>
	/// Starts the menu scene as the program does: the first launch when nothing is saved.
	/// </summary>
	protected static void Menu ()
	{
		Engine.LoadScene (0);
		Engine.Step ();
	}

	/// <summary>
	/// Starts a stage after a first launch has set up the save data.
	/// </summary>
	protected static GameManager Stage (int level, int stage)
	{
		Menu ();
		SaveManager.SetInt ("__SELECT_LEVEL__", level);
		SaveManager.SetInt ("__SELECT_STAGE__", stage);
		Engine.LoadScene (1);
		Engine.Step ();
		return Get<GameManager> ();
	}

	/// <summary>
	/// Drops the panda onto the goal, so that every platform passes out of view.
	/// </summary>
	protected static void Finish ()
	{
		Get<Player> ().transform.position = Find ("Goal").transform.position + new Vector3 (0, 1);
		Do ("wait 90");
	}
}
