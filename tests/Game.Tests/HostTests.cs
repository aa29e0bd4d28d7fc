/*
 * Checks that a bad command, an unknown object, method or member, or malformed arguments each log
 * one line, and that later commands in the same batch still run.
 */
using Xunit;

namespace Game.Tests
{
	/// <summary>The start's own error paths: a bad line prints one line and the run goes on.</summary>
	public class HostTests
	{
		[Fact]
		public void UnknownCommandsObjectsMethodsAndMembersAreReportedAndTheRunGoesOn ()
		{
			var run = GameRun.AtMainMenu ();
			// The valid show comes after all the failing commands, so its output proves the batch
			// was not cut short.
			string log = run.Run ("fly away", "call Nobody Jump", "call MenuManager NoSuchMethod", "set UserPrefs.nothing 1", "frames two",
				"show MenuManager currentMenu");
			Assert.Contains ("Unknown command: fly", log);
			Assert.Contains ("No active object named or tagged Nobody", log);
			Assert.Contains ("MenuManager has no method NoSuchMethod", log);
			Assert.Contains ("No member UserPrefs.nothing", log);
			Assert.Contains ("Bad arguments for frames", log);
			Assert.Contains ("[show] MenuManager.currentMenu = 0", log);
		}

		[Fact]
		public void FindTakesATagOfSeveralWords ()
		{
			var run = GameplayTests.Level (0);
			// find takes both words after it as one tag, and the touch runs first so a Single
			// Joystick clone exists to be found.
			Assert.Contains ("[find] Single Joystick: Single Joystick(Clone)", run.Run ("touch 100 100", "find Single Joystick"));
		}
	}
}
