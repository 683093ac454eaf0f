/*
 * Fades the renderer's material alpha over fadingTime seconds, then destroys the object after a
 * further blackStayTimeAfterFade.
 */
using UnityEngine;

public class TransitionFade : MonoBehaviour {

	public bool fadeIn = true; // for fadeIn or fadeOut
	
	public float fadingTime = 0.4f;

	private float fadingTimeMax;
	
	public float blackStayTimeAfterFade = 0.2f;
	
	// Use this for initialization
	void Start () {
	
		fadingTimeMax = fadingTime;
		
		Color color = gameObject.GetComponent<Renderer>().material.color;
		color.a = 0f;
		gameObject.GetComponent<Renderer>().material.color = color;
		gameObject.GetComponent<Renderer>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Lerp clamps its factor to 0..1, so once fadingTime goes below zero the alpha holds its
		// end value. With fadeIn true the factor falls from 1 to 0, so alpha runs from 1 down to
		// 0.
		fadingTime -= Time.deltaTime;

		Color color = gameObject.GetComponent<Renderer>().material.color;


		if (fadeIn) {

			color.a = Mathf.Lerp (0, 1, fadingTime / fadingTimeMax);

		} else {

			color.a = Mathf.Lerp (1, 0, fadingTime / fadingTimeMax);
		}


		gameObject.GetComponent<Renderer>().material.color = color;
	
		// With 0.4 and 0.2, the object is destroyed about 0.6 seconds after Start.
		if (fadingTime <= (blackStayTimeAfterFade * -1) ) {
		
			Destroy (gameObject);
		}
	}
}
