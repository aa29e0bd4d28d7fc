/*
 * Runs the game host twice in separate dotnet processes that share one prefs file. Values seen in
 * the second run must therefore come from disk, not from statics in the test process.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Game.Tests
{
	/// <summary>Saved progress (J4): what UserPrefs.Save writes is there again in a new run of the game.</summary>
	public class ProgressTests
	{
		static string Play (string prefs, string commands)
		{
			// The commands go to a temporary file whose path is passed after the host assembly;
			// PLAYERPREFS_PATH points the child process at the shared prefs file.
			string file = Path.GetTempFileName ();
			File.WriteAllText (file, commands);
			var start = new ProcessStartInfo ("dotnet", "\"" + typeof (Play.Host).Assembly.Location + "\" \"" + file + "\"") { RedirectStandardOutput = true };
			start.Environment ["PLAYERPREFS_PATH"] = prefs;
			using (var process = Process.Start (start)) {
				// The output is read to the end before WaitForExit so a full output pipe cannot
				// stall the child process.
				string output = process.StandardOutput.ReadToEnd ();
				process.WaitForExit ();
				return output;
			}
		}

		[Fact]
		public void ProgressAndSettingsSurviveARestart ()
		{
			string prefs = Path.Combine (Path.GetTempPath (), "progress-" + Guid.NewGuid () + ".prefs");
			// The first run shows the defaults, then sets 321 coins; AddCoins 9 makes 330, which
			// the second run reads back.
			string first = Play (prefs, "show UserPrefs isSound unlockLevelsArrays playerUnlockArray\n"
				+ "set UserPrefs.totalCoins 321\nset UserPrefs.currentLevel 5\nset UserPrefs.isSound false\nset UserPrefs.isMusic false\n"
				+ "scene Plugins\nframes 3\ncall GameManager AddCoins 9\n");
			Assert.Contains ("UserPrefs.isSound = True", first);
			Assert.Contains ("UserPrefs.unlockLevelsArrays = [1, 0, 0]", first);
			Assert.Contains ("UserPrefs.playerUnlockArray = [True, False, False, False]", first);

			string second = Play (prefs, "show UserPrefs totalCoins currentLevel isSound isMusic\nscene Plugins\nframes 3\n");
			Assert.Contains ("UserPrefs.totalCoins = 330", second);
			Assert.Contains ("UserPrefs.currentLevel = 5", second);
			Assert.Contains ("UserPrefs.isSound = False", second);
			Assert.Contains ("UserPrefs.isMusic = False", second);
			// Music was saved as off, so the menu music starts muted in the new run.
			Assert.Contains ("plays MenuMusic (muted)", second);
		}
	}
}
