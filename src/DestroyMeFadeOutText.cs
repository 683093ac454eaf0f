using UnityEngine;

/// <summary>
/// Once enabled, fades the TextMesh out by fadeSpeed alpha per second and then destroys the object.
/// </summary>
public class DestroyMeFadeOutText : MonoBehaviour {

	public float fadeSpeed = 1.0f;

	void Update () {
		Color col = GetComponent<TextMesh>().color;
		col.a -= fadeSpeed * Time.deltaTime;
		GetComponent<TextMesh>().color = col;
		if (col.a <= 0.0f) {
			Destroy(gameObject);
		}
	}
}
