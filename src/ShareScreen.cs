using UnityEngine;

/// <summary>
/// Share prompt shown after every 10th game.
/// </summary>
public class ShareScreen : MonoBehaviour {
	public void BtnShare () {
		SocialDemo.shareGameText ();
		gameObject.SetActive (false);
	}

	public void BtnClose () {
		gameObject.SetActive (false);
	}
}
