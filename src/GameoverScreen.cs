using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game-over panel of the lane run.
/// </summary>
public class GameoverScreen : MonoBehaviour {
	/// <summary>
	/// Writes how many players the last submitted score beats, from the board's "rank/total".
	/// </summary>
	public static void updatePercentage (Text label) {
		string rank = (VelrinorBoard.instance != null && VelrinorBoard.instance.leaderBoard == 1) ? VelrinorBoard.globalLeaderBoard2Rank : VelrinorBoard.globalLeaderBoard1Rank;
		string[] parts = rank.Replace ("\\", string.Empty).Split ('/');
		int current, total;
		if (parts.Length < 2 || !int.TryParse (parts [0], out current) || !int.TryParse (parts [1], out total) || total <= 0)
			return;
		int percent = (total - current) * 100 / total;
		label.text = "You are better than " + percent + "% of players";
	}
}
