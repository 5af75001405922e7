using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One leaderboard row: rank, name, score and the rank change since the last look.
/// </summary>
public class LBEntryStub : MonoBehaviour {
	public Text playerRank;
	public Text playerName;
	public Text playerScore;
	public Text rankChange;

	/// <summary>delta = previous rank - current rank, so positive means the player went up.</summary>
	public void UpdateRanks (int delta) {
		if (rankChange == null)
			return;
		if (delta > 0)
			rankChange.text = "+" + delta;
		else if (delta < 0)
			rankChange.text = delta.ToString ();
		else
			rankChange.text = string.Empty;
	}

	public void ResetUpdateRanks () {
		if (rankChange != null)
			rankChange.text = string.Empty;
	}
}
