using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void LaunchShowsHomeScreenWithoutException () {
		using (TestGame game = new TestGame ()) {
			string look = game.Run ("frames 90", "look");
			Assert.Contains ("MenuScreenScript", look);
			Assert.Contains ("Miles:", look);
			Assert.Contains ("exceptions: 0", look);
			// A scene without an AudioManager starts too (set-up: a scene of its own).
			EngineLoop.Reset ();
			AudioManager.instance = null;
			EngineLoop.Build (() => new GameObject ("ScreenHandler").AddComponent<ScreenHandler> ().loadingScreen = new GameObject ("LoadingScreen"));
			game.Run ("frames 1");
			Assert.Equal (0, EngineLoop.ExceptionCount);
		}
	}
}
