using UnityEngine;

public class MenuLevitateScript : MonoBehaviour {

	private float MAX_LEVITATE = 3.0f;
	private float act_float;

	// Use this for initialization
	void Start () {
		act_float = MAX_LEVITATE;
	}
	
	// Update is called once per frame
	void Update () {
		// act_float counts down from 3 s and wraps back, a repeating 3 s cycle.
		act_float -= Time.deltaTime;
		if (act_float <= 0.0f) {
						act_float = MAX_LEVITATE;
				}
	}
}
