using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game of example/ in a fresh data folder, as a new process would, and drives it
/// with the start's typed commands, keeping what it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ().ToString ("N"));
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected GameTest ()
	{
		Console.SetOut (output);
	}

	/// <summary>Launches, or relaunches on the same data folder.</summary>
	protected void Launch ()
	{
		Host.Clear (typeof (GameManager).Assembly);
		Program.Start (dataPath);
	}

	protected ShipController Ship { get { return GameManager.Instance.mPlayer; } }

	/// <summary>Closes the daily panel if it shows, starts a run and pages through the tutorial.</summary>
	protected void StartRun (bool tutorial = true)
	{
		if (GameManager.Instance.everyDayPanel.gameObject.activeSelf) {
			Run ("click EveryDayPanel/ButtonClose");
		}
		Run ("key Space");
		if (tutorial) {
			Run ("click GamePanel/Tutorial", "click GamePanel/Tutorial", "click GamePanel/Tutorial");
		}
	}

	/// <summary>A copy of a prefab of the scene put at a point, d units ahead of the ship by default.</summary>
	protected T Place<T> (T prefab, float ahead = 0) where T : Component
	{
		T copy = UnityEngine.Object.Instantiate (prefab);
		copy.transform.position = Ship.transform.position + Ship.transform.forward * ahead;
		return copy;
	}

	/// <summary>Ends the run as a win, rescuing all the swimmers the level asks for at once.</summary>
	protected void WinRun ()
	{
		for (int i = GameManager.SaveDropNum; i < GameManager.PlayerLevel + 2; i++) {
			Place (CoinManager.Instance.swimmerPrefab);
		}
		Run ("wait 1");
	}

	/// <summary>Three hits, each after the blink that follows the one before.</summary>
	protected void Sink ()
	{
		for (int i = 0; i < 3; i++) {
			Ship.HitToDeath ();
			Run ("wait 3.1");
		}
	}

	/// <summary>Runs the commands and returns what was printed since the last run.</summary>
	protected string Run (params string[] commands)
	{
		foreach (string command in commands) {
			Program.Execute (command);
		}
		string printed = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return printed;
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		Directory.Delete (dataPath, true);
	}
}
