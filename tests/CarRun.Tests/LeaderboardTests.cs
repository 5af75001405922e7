/*
 * Runs the leaderboard client against a ScoreBoardServer hosted in the test process on a loopback
 * port. Each test that needs the server starts its own and stops it in finally. Other players'
 * scores and profile reads go straight to server.Handle, while the game reaches the server over
 * HTTP between simulated frames, so WaitFor polls for the result. Rows are read as the Text labels
 * of the leaderboard panel.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using ScoreServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The leaderboard: VelrinorBoard against the server stand-in (in-process, on a free loopback
// port) and the leaderboard panel.
public class LeaderboardTests {
	static ScoreBoardServer StartServer () {
		// Port 0 makes the OS choose a free port. The listener is stopped so the server can bind
		// that port.
		TcpListener port = new TcpListener (IPAddress.Loopback, 0);
		port.Start ();
		int free = ((IPEndPoint)port.LocalEndpoint).Port;
		port.Stop ();
		ScoreBoardServer server = new ScoreBoardServer ();
		server.Start (free);
		return server;
	}

	// The board answers over real HTTP while frames are simulated: run frames until done() holds.
	static bool WaitFor (TestGame game, Func<bool> done) {
		// Polls at most 300 times, 5 frames and a 5 ms sleep each, so HTTP replies have time to
		// arrive. It returns the condition's final value rather than throwing.
		for (int i = 0; i < 300 && !done (); i++) {
			game.Run ("frames 5");
			Thread.Sleep (5);
		}
		return done ();
	}

	static string Text (string name) {
		return TestGame.Find<Text> (name).text;
	}

	// Another player's score, posted as VelrinorBoard posts it (board 1 chase, 2 pursuit).
	static string Send (ScoreBoardServer server, string device, int score, int board = 1) {
		// request_id is Gameid followed by the board number, so board 2 sends Gameid + "2".
		return server.Handle ("/sendscoreapi/parse", "{\"data\":{\"request_id\":\"" + VelrinorBoard.Gameid + board + "\",\"deviceId\":\"" + device + "\",\"request\":{\"data\":{\"score\":\"" + score + "\"}}}}");
	}

	static JsonElement Reply (string json) {
		return JsonDocument.Parse (json).RootElement;
	}

	static JsonElement Profile (ScoreBoardServer server, string device) {
		// Asks for one device's profile and returns its userprofile object. The request_id "x"
		// does not name a board.
		return Reply (server.Handle ("/api/parse", "{\"data\":{\"request_id\":\"x\",\"device_info\":{\"deviceId\":\"" + device + "\"}}}")).GetProperty ("userprofile");
	}

	// ---------- the features, one test each ----------

	[Fact]
	public void TheDeviceCheckAtStartKeepsTheServersName () {
		ScoreBoardServer server = StartServer ();
		try {
			Profile (server, "someone else");		// the server has named one device before
			using (TestGame game = new TestGame (server.Url)) {
				Assert.True (WaitFor (game, () => VelrinorBoard.initializedLeaderboard));
				// This device is the second one the server has named, so it gets "Player2", and
				// the client keeps that name.
				Assert.Equal ("Player2", VelrinorBoard.PlayerName);
				Assert.Equal (Profile (server, SystemInfo.deviceUniqueIdentifier).GetProperty ("userName").GetString (), VelrinorBoard.PlayerName);
			}
		} finally {
			server.Stop ();
		}
	}

	[Fact]
	public void AFinishedRunsScoreFillsTheRowsAndTheGameOverLabel () {
		ScoreBoardServer server = StartServer ();
		try {
			// Scores are shown divided by 100 with two decimals: 99999 shows as "999.99" and 1 as
			// "0.01".
			Send (server, "best", 99999);
			Send (server, "low1", 1);
			Send (server, "low2", 1);
			using (TestGame game = new TestGame (server.Url)) {
				Assert.True (WaitFor (game, () => VelrinorBoard.sentHighScoreToServer));
				game.Run ("frames 30", "click MenuScreenScript BtnPlayGame");
				UnityEngine.Random.InitState (7);
				// With no input the player walks until the first hit, for at most 900 frames.
				for (int i = 0; i < 900 && PlayerMoveX.GameStatus != 0; i++)
					game.Run ("frames 1");
				Assert.Equal (GameState.GameOver, Game.gameState);
				int score = ScoreVelrinorManager.instance.score;
				Assert.True (score > 1);		// above low1 and low2's 0.01
				// The finished run puts my row second, below 999.99 and above the two 0.01 scores,
				// which gives rank 2 of 4.
				Assert.True (WaitFor (game, () => Text ("GlobalScore1") == score + ".00"));
				Assert.Equal ("2", Text ("GlobalRank1"));
				Assert.Equal ("Me", Text ("GlobalName1"));
				Assert.Equal ("999.99", Text ("GlobalScore0"));
				Assert.Equal ("0.01", Text ("GlobalScore2"));
				Assert.Equal ("2/4", Text ("RankText"));
				string look = game.Run ("look");
				// Rank 2 of 4 gives (4 - 2) / 4 = 50%.
				Assert.Contains ("UserMessageLabel: You are better than 50% of players", look);
				Assert.Contains ("exceptions: 0", look);
			}
		} finally {
			server.Stop ();
		}
	}

	[Fact]
	public void TheMenuOpensThePanelAndTheToggleShowsTheOtherBoard () {
		ScoreBoardServer server = StartServer ();
		try {
			Send (server, "chaser", 5000, 1);
			Send (server, "pursuer", 7000, 2);
			using (TestGame game = new TestGame (server.Url)) {
				Assert.True (WaitFor (game, () => VelrinorBoard.sentHighScoreToServer));
				game.Run ("frames 5", "click MenuScreenScript BtnLeaderboardScreen");
				Assert.True (WaitFor (game, () => Text ("GlobalName1") == "Me"));
				string look = game.Run ("frames 1", "look");
				Assert.Contains ("  LeaderboardScreen\n", look);
				Assert.DoesNotContain ("  MenuScreenScript\n", look);
				// Opening the panel from the menu sets the current tab to 4.
				Assert.Equal (4, Game.currentTab);
				Assert.Contains ("GlobalName0: Player1", look);
				Assert.Contains ("GlobalScore0: 50.00", look);
				Assert.Contains ("GlobalScore1: 0.00", look);
				Assert.Contains ("RankText: 2/2", look);

				// The toggle switches from board 1 to board 2, where the only other player scored
				// 7000.
				game.Run ("click LeaderboardScreen ToggleChasePursuitLeaderboard");
				Assert.True (WaitFor (game, () => Text ("GlobalName0") == "Player2"));
				Assert.Equal ("70.00", Text ("GlobalScore0"));
				Assert.Equal ("Me", Text ("GlobalName1"));
				Assert.Equal ("0.00", Text ("GlobalScore1"));

				game.Run ("click LeaderboardScreen ToggleChasePursuitLeaderboard");
				Assert.True (WaitFor (game, () => Text ("GlobalName0") == "Player1"));
				Assert.Equal ("50.00", Text ("GlobalScore0"));
				Assert.Contains ("exceptions: 0", game.Run ("look"));
			}
		} finally {
			server.Stop ();
		}
	}

	[Fact]
	public void TheArrowsPageFiveRanksWithTheRankChangeOnMyRow () {
		ScoreBoardServer server = StartServer ();
		try {
			// Seven other players with scores from 1000 to 7000 rank above my 0.
			for (int i = 1; i <= 7; i++)
				Send (server, "other" + i, i * 1000);
			using (TestGame game = new TestGame (server.Url)) {
				// The first contact sends my best, 0.00: rank 8 of 8.
				Assert.True (WaitFor (game, () => Text ("GlobalRank4") == "8/8"));
				Send (server, "other8", 8000);		// someone passes me: rank 9 of 9
				game.Run ("click Main Camera BtnTab4");
				Assert.True (WaitFor (game, () => Text ("GlobalRank4") == "9/9"));
				Assert.True (TestGame.Active ("LeaderboardScreen"));
				// Dropping from rank 8 to rank 9 shows as -1 on my row.
				Assert.Equal ("-1", Text ("GlobalRankChange4"));

				// Paging down shows ranks 5 to 9. Rank 5 belongs to the 4000 player, and my own
				// row is rank 9.
				game.Run ("click LeaderboardScreen DownArrow");
				Assert.True (WaitFor (game, () => Text ("GlobalRank0") == "5"));
				Assert.Equal (new[] { "5", "6", "7", "8", "9" }, Array.ConvertAll (new[] { 0, 1, 2, 3, 4 }, i => Text ("GlobalRank" + i)));
				Assert.Equal ("40.00", Text ("GlobalScore0"));
				Assert.Equal ("Me", Text ("GlobalName4"));
				Assert.Equal ("-1", Text ("GlobalRankChange4"));
				// Only my row shows a rank change, and the others stay empty.
				Assert.Equal (string.Empty, Text ("GlobalRankChange0"));

				game.Run ("click LeaderboardScreen UpArrow");
				// Paging up shows ranks 1 to 4 in rows 0 to 3, and row 4 still holds my own rank
				// 9/9.
				Assert.True (WaitFor (game, () => Text ("GlobalRank0") == "1"));
				Assert.Equal ("80.00", Text ("GlobalScore0"));
				Assert.Equal ("4", Text ("GlobalRank3"));
				Assert.Equal ("9/9", Text ("GlobalRank4"));
				Assert.Equal ("Me", Text ("GlobalName4"));
				Assert.Equal ("-1", Text ("GlobalRankChange4"));
			}
		} finally {
			server.Stop ();
		}
	}

	[Fact]
	public void TheEditedNameIsSavedAndShowsInTheRows () {
		ScoreBoardServer server = StartServer ();
		try {
			using (TestGame game = new TestGame (server.Url)) {
				Assert.True (WaitFor (game, () => VelrinorBoard.sentHighScoreToServer));
				game.Run ("frames 5", "click MenuScreenScript BtnLeaderboardScreen");
				Assert.True (WaitFor (game, () => Text ("GlobalName0") == "Me"));
				// The edit screen opens with the current name filled in and an empty email field.
				game.Run ("click LeaderboardScreen BtnEditNameLeaderboard", "frames 1");
				Assert.True (TestGame.Active ("LBEditScreen"));
				Assert.Equal ("Player1", TestGame.Find<InputField> ("NameInput").text);
				Assert.Equal (string.Empty, TestGame.Find<InputField> ("EmailInput").text);

				TestGame.Find<InputField> ("NameInput").text = "Ace";
				TestGame.Find<InputField> ("EmailInput").text = "ace@example.com";
				game.Run ("click LBEditScreen BtnSave", "frames 1");
				Assert.False (TestGame.Active ("LBEditScreen"));
				string device = SystemInfo.deviceUniqueIdentifier;
				Assert.True (WaitFor (game, () => Profile (server, device).GetProperty ("userName").GetString () == "Ace"));
				Assert.Equal ("ace@example.com", Profile (server, device).GetProperty ("email") [0].GetString ());

				// The next fetch: the server's rows carry the new name, which is mine ("Me").
				TestGame.Find<Text> ("GlobalName0").text = string.Empty;
				game.Run ("click LeaderboardScreen ToggleChasePursuitLeaderboard");
				Assert.True (WaitFor (game, () => Text ("GlobalName0") == "Me"));
				Assert.Equal ("0.00", Text ("GlobalScore0"));
				// Rows in a reply to another player's score now carry the new name.
				Assert.Contains ("\"userName\":\"Ace\"", Send (server, "other", 1));
			}
		} finally {
			server.Stop ();
		}
	}

	[Fact]
	public void BackClosesThePanelToTheMenuUnlessTheGameIsOverAndTheTabsSwapTheRows () {
		using (TestGame game = new TestGame ()) {
			// No server URL is given here, and only the panel's own tab switching and back button
			// are checked.
			game.Run ("frames 5", "click MenuScreenScript BtnLeaderboardScreen", "frames 2");
			game.Run ("click LeaderboardScreen ButtonSocialClicked");
			Assert.True (TestGame.Active ("SocialEntries"));
			Assert.False (TestGame.Active ("GlobalEntries"));
			Assert.True (TestGame.Active ("SocialBtnIndicator"));
			game.Run ("click LeaderboardScreen BtnGlobalClicked");
			Assert.False (TestGame.Active ("SocialEntries"));
			Assert.True (TestGame.Active ("GlobalEntries"));
			Assert.True (TestGame.Active ("GlobalBtnIndicator"));

			game.Run ("click LeaderboardScreen OnBackButtonPressed", "frames 2");
			Assert.False (TestGame.Active ("LeaderboardScreen"));
			Assert.True (TestGame.Active ("MenuScreenScript"));
			// Going back to the menu resets the current tab to 1.
			Assert.Equal (1, Game.currentTab);

			// After a game over the panel closes over the game-over screen.
			game.Run ("click MenuScreenScript BtnPlayGame");
			UnityEngine.Random.InitState (7);
			for (int i = 0; i < 900 && PlayerMoveX.GameStatus != 0; i++)
				game.Run ("frames 1");
			// Once the run is over, the leaderboard is opened through the screen handler. Going
			// back from it then returns to the game-over screen, not to the menu.
			game.Run ("frames 2", "click ScreenHandler EnableLeaderboardScreen", "frames 2");
			Assert.True (TestGame.Active ("LeaderboardScreen"));
			game.Run ("click LeaderboardScreen OnBackButtonPressed", "frames 2");
			Assert.False (TestGame.Active ("LeaderboardScreen"));
			Assert.False (TestGame.Active ("MenuScreenScript"));
			Assert.True (TestGame.Active ("GameoverScreen"));
			Assert.Contains ("exceptions: 0", game.Run ("look"));
		}
	}

	[Fact]
	public void WithTheServerDownNothingThrowsAndTheRowsStay () {
		using (TestGame game = new TestGame ()) {
			// No server is given, so every request the panel makes fails.
			game.Run ("frames 30", "click MenuScreenScript BtnLeaderboardScreen", "frames 30");
			Assert.True (TestGame.Active ("LeaderboardScreen"));
			game.Run ("click LeaderboardScreen ToggleChasePursuitLeaderboard", "frames 10",
				"click LeaderboardScreen DownArrow", "frames 10", "click LeaderboardScreen UpArrow", "frames 10",
				"click LeaderboardScreen BtnEditNameLeaderboard", "click LBEditScreen BtnSave", "frames 30");
			// The short sleep gives failed requests time to come back before the final frames run.
			Thread.Sleep (50);
			string look = game.Run ("frames 10", "look");
			Assert.False (VelrinorBoard.initializedLeaderboard);
			// The row labels stay empty, and the board never counts as initialized.
			Assert.Equal (string.Empty, Text ("GlobalRank0"));
			Assert.Equal (string.Empty, Text ("GlobalName4"));
			Assert.Equal (string.Empty, Text ("RankText"));
			Assert.Contains ("  LeaderboardScreen\n", look);
			Assert.Contains ("exceptions: 0", look);
		}
	}

	// ---------- the rules the features rest on ----------

	[Theory]
	[InlineData ("1/4", "", 0, "75")]
	[InlineData ("4/4", "", 0, "0")]
	[InlineData ("2/3", "", 0, "33")]
	[InlineData ("9/10", "1/10", 1, "90")]
	public void TheGameOverLabelPlacesTheRankOfTheBoardJustSent (string rank1, string rank2, int board, string percent) {
		using (TestGame game = new TestGame ()) {
			VelrinorBoard.globalLeaderBoard1Rank = rank1;
			VelrinorBoard.globalLeaderBoard2Rank = rank2;
			// The label uses the rank of the board just sent: board 0 reads rank1 and board 1
			// reads rank2. The percent is (total - rank) / total, truncated: "1/4" gives 75, "2/3"
			// gives 33, and board 1 with "1/10" gives 90.
			VelrinorBoard.instance.leaderBoard = board;
			GameoverScreen.updatePercentage (ScreenHandler.instance.userMessageLabel);
			Assert.Equal ("You are better than " + percent + "% of players", ScreenHandler.instance.userMessageLabel.text);
		}
	}

	[Fact]
	public void FetchingTheTopRowsWithMineAmongThemKeepsTheFifth () {
		ScoreBoardServer server = StartServer ();
		try {
			using (TestGame game = new TestGame (server.Url)) {
				Assert.True (WaitFor (game, () => Text ("GlobalName0") == "Me"));	// my 0.00 is on the board
				for (int i = 1; i <= 4; i++)
					Send (server, "later" + i, 0);
				VelrinorBoard.instance.fetchScore (ScreenHandler.instance.leaderboardScreen.GetComponent<LeaderboardScreen> (), 0);
				Assert.True (WaitFor (game, () => Text ("GlobalRank4") != string.Empty));
				// My row is already among the top five, so the fifth row shows rank 5 instead of
				// being replaced by my own row.
				Assert.Equal ("Me", Text ("GlobalName0"));
				Assert.Equal ("5", Text ("GlobalRank4"));
				Assert.Equal ("Player5", Text ("GlobalName4"));
			}
		} finally {
			server.Stop ();
		}
	}

	[Fact]
	public void AnEmailWithoutAtIsNotSent () {
		ScoreBoardServer server = StartServer ();
		try {
			using (TestGame game = new TestGame (server.Url)) {
				Assert.True (WaitFor (game, () => VelrinorBoard.initializedLeaderboard));
				LBEditScreen edit = TestGame.Find<LBEditScreen> ("LBEditScreen");
				edit.nameInput.text = "Bo";
				// An email without "@" must not be stored. The name is still saved, and the wait
				// below uses the name to know the save has arrived.
				edit.emailInput.text = "bo.example.com";
				game.Run ("click LBEditScreen BtnSave");
				string device = SystemInfo.deviceUniqueIdentifier;
				Assert.True (WaitFor (game, () => Profile (server, device).GetProperty ("userName").GetString () == "Bo"));
				Assert.Equal (0, Profile (server, device).GetProperty ("email").GetArrayLength ());
			}
		} finally {
			server.Stop ();
		}
	}

	[Fact]
	public void ARowShowsItsRankRiseOrFall () {
		using (TestGame game = new TestGame ()) {
			LBEntryStub row = TestGame.Find<LBEntryStub> ("GlobalRow2");
			// A rise is shown with a leading "+", a fall with its minus sign, and 0 leaves the
			// label empty. ResetUpdateRanks clears any shown change.
			row.UpdateRanks (3);
			Assert.Equal ("+3", row.rankChange.text);
			row.UpdateRanks (-2);
			Assert.Equal ("-2", row.rankChange.text);
			row.UpdateRanks (0);
			Assert.Equal (string.Empty, row.rankChange.text);
			row.UpdateRanks (1);
			row.ResetUpdateRanks ();
			Assert.Equal (string.Empty, row.rankChange.text);
		}
	}
}
