using Xunit;

public class StartTests {
	[Fact]
	public void LaunchShowsHomeScreenWithoutException () {
		using (TestGame game = new TestGame ()) {
			string look = game.Run ("frames 90", "look");
			Assert.Contains ("MenuScreenScript", look);
			Assert.Contains ("Miles:", look);
			Assert.Contains ("exceptions: 0", look);
		}
	}
}
