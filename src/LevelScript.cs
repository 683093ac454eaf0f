using UnityEngine;

/// <summary>
/// Start has no body, so attaching this changes nothing at runtime.
/// </summary>
public class LevelScript : MonoBehaviour {

	private bool firstInstantiated = true;
	// Use this for initialization
	void Start () {
	}
}
