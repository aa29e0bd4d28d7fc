using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Runs commands on the start's own host, as play/ does, and keeps the transcript.</summary>
	public class GameRun
	{
		static GameRun ()
		{
			Environment.SetEnvironmentVariable ("PLAYERPREFS_PATH", Path.Combine (Path.GetTempPath (), "game-tests-" + Environment.ProcessId + ".prefs"));
		}

		readonly Host host = new Host ();
		public string Transcript { get; private set; } = "";

		/// <summary>Runs the lines and returns what they printed.</summary>
		public string Run (params string[] lines)
		{
			var writer = new StringWriter ();
			var console = Console.Out;
			Console.SetOut (writer);
			try {
				foreach (var line in lines) host.Execute (line);
				host.Flush ();
			} finally {
				Console.SetOut (console);
			}
			Transcript += writer;
			return writer.ToString ();
		}

		public static GameObject Find (string name) { return Host.Find (name); }

		/// <summary>A new run from the start scene to the main menu, its more-games popup closed.</summary>
		public static GameRun AtMainMenu ()
		{
			var run = new GameRun ();
			run.Run ("scene Plugins", "frames 3", "call MoreGames Button_No", "frames 1");
			return run;
		}
	}
}
