using UnityEngine;

/// <summary>
/// Marks a runner for cameraFollowFendavan; positiveZ tells which way it runs.
/// </summary>
public class PlayerRun : MonoBehaviour {
	public bool positiveZ;
}
