/*
 * Waits selfDestructTime seconds, or skips the wait on a press if fadeOutOnTouch is set, then
 * lowers the material alpha by opacityDecrease each frame and, if destroy is set, destroys the
 * object once alpha falls below zero.
 */
using UnityEngine;

public class OpacityFadeOutOnly : MonoBehaviour {

	public float selfDestructTime = 2.0f;
	public float opacityDecrease = 0.2f;
	public bool fadeOutOnTouch;
	private float opacity = 1.0f;
	private float selfDestructTimeMax;
	public bool destroy;
	// Use this for initialization
	void Start () {
		selfDestructTimeMax = selfDestructTime;
	}
	
	// Update is called once per frame
	void Update () {
		if(fadeOutOnTouch){
		if (Input.GetMouseButton (0)) {
						selfDestructTime = 0.0f;
		}
		}
		if (selfDestructTime > 0.0f) {
			selfDestructTime -= Time.deltaTime;
		}
		else {
			if(opacity > 0.0f) {
				opacity -= opacityDecrease;
			}
			Color temp = GetComponent<Renderer>().material.color;
			temp.a = opacity;
			GetComponent<Renderer>().material.color = temp;

			if(opacity < 0.0f && destroy){

				Destroy(gameObject);
			}

		}
	}
}
