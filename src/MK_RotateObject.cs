using UnityEngine;

public class MK_RotateObject : MonoBehaviour {

	public float speed;

	// Update is called once per frame
	void Update () {

		// Turns speed degrees per frame, not per second. At 60 fps, a speed of 2 gives 120°/s.
		transform.Rotate (new Vector3 (0, speed, 0));
	}
}
