using UnityEngine;

public class TrailRendererOnly : MonoBehaviour {

	public static int bg;
	// Use this for initialization
	void Start () {
		// Int overload with an exclusive maximum, so bg is only ever 0 or 1.
		bg = Random.Range (0, 2);

		TrailRenderer tr = GetComponent<TrailRenderer>();
		tr.sortingLayerName = "Foreground";
		// Draws the trail just behind Foreground sprites that use order 0.
		tr.sortingOrder = -1;

	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButton(0))
		{
			var pos = Input.mousePosition;
			// ScreenToWorldPoint needs a distance from the camera. 1 places the point one unit in
			// front of it.
			pos.z = 1f;

			GameObject.Find("Touch").transform.localPosition = Camera.main.ScreenToWorldPoint(pos);
		}
	}
}
