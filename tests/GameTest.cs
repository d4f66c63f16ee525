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

	/// <summary>Runs the commands and returns what was printed meanwhile.</summary>
	protected string Run (params string[] commands)
	{
		output.GetStringBuilder ().Clear ();
		foreach (string command in commands) {
			Program.Execute (command);
		}
		return output.ToString ();
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		Directory.Delete (dataPath, true);
	}
}
