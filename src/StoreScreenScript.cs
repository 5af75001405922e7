/*
 * Store panel: it shows the stars-bought count from Game when opened, and each button hands one
 * purchase or a restore to Purchaser.singleton.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Store panel: star packs, remove-ads and the two cars, bought through Purchaser.
/// </summary>
public class StoreScreenScript : MonoBehaviour {
	public Text starsBoughtText;

	/// <summary>
	/// The count is refreshed on each opening. When no label is assigned, the update is skipped.
	/// </summary>
	private void OnEnable () {
		if (starsBoughtText != null)
			starsBoughtText.text = Game.starsBought.ToString ();
	}

	/// <summary>
	/// Button n passes Purchaser.itemN to BuyAction, and the panel makes no checks of its own
	/// before that call.
	/// </summary>
	public void BtnBuy1 () { Purchaser.singleton.BuyAction (Purchaser.item1); }
	public void BtnBuy2 () { Purchaser.singleton.BuyAction (Purchaser.item2); }
	public void BtnBuy3 () { Purchaser.singleton.BuyAction (Purchaser.item3); }
	public void BtnBuy4 () { Purchaser.singleton.BuyAction (Purchaser.item4); }
	public void BtnBuy5 () { Purchaser.singleton.BuyAction (Purchaser.item5); }
	public void BtnBuy6 () { Purchaser.singleton.BuyAction (Purchaser.item6); }

	public void BtnRestore () {
		Purchaser.singleton.RestorePurchases ();
	}

	public void OnBackButtonPressed () {
		ScreenHandler.instance.EnableMainMenuScreen ();
		gameObject.SetActive (false);
		AudioManager.instance.button.Play ();
	}
}
