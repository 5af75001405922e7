using UnityEngine;

/// <summary>
/// The lane runner's one button: a touch or a mouse press.
/// </summary>
public static class InputController {
	/// <summary>True only in the frame the press starts.</summary>
	public static bool UserButtonPressedDown {
		get {
			return Input.GetMouseButtonDown (0)
				|| (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began);
		}
	}

	/// <summary>True while the press is held.</summary>
	public static bool UserButtonPressedContinous {
		get {
			return Input.GetMouseButton (0)
				|| (Input.touchCount > 0 && Input.GetTouch (0).phase != TouchPhase.Ended && Input.GetTouch (0).phase != TouchPhase.Canceled);
		}
	}
}
