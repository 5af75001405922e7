using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a level's stars by turning on the first count filled stars.
/// </summary>
public class LevelUIStarController : MonoBehaviour {
	public GameObject[] filledStars;
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	internal void DisableStars () {
		gameObject.SetActive (false);
	}

	internal void EnableStars (int count) {
		// Count must not exceed filledStars.Length. Stars already on are never turned off, so a
		// smaller count later leaves the extra ones lit.
		for (int i = 0; i < count; i++) {
			filledStars [i].SetActive (true);
		}
		gameObject.SetActive (true);
	}
}
