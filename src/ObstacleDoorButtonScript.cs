/*
 * A button that opens a door when hit. The first instance in a session spawns a tutorial hint one
 * unit below itself plus a marker ring. The first collision hides the button and disables its
 * collider, and Update then slides the parent right by increaseFactor each frame until 1.35 units
 * are covered.
 */
using UnityEngine;

public class ObstacleDoorButtonScript : MonoBehaviour {

	public GameObject tutorial_hitbutton;
	public static bool tutorialShown = false;
	private bool mark = false;
	public GameObject markObj;
	private bool activated = false;
	private float sum = 0.0f;
	public float increaseFactor = 0.05f;
	private float openingGap;
	// Use this for initialization
	void Start () {
		openingGap = 1.35f;
	}
	
	// Update is called once per frame
	void Update () {
		if (!tutorialShown) {
						mark = true;
						Vector3 pos = tutorial_hitbutton.transform.position;
			pos.y = transform.position.y-1.0f;
			tutorial_hitbutton.transform.position = pos;
			Instantiate(tutorial_hitbutton, pos, Quaternion.identity);
			tutorialShown = true;
				}

		if (mark) {
						GameObject g = Instantiate (markObj, transform.position, Quaternion.identity);
						g.GetComponent<RingScript> ().alphaDecreaseIncrement = 0.008f;
						mark = false;
				}

		// Steps happen per frame, not per second, so with the default 0.05 the door needs about 27
		// frames to open.
		if (activated && sum < openingGap) {
						Vector3 pos = gameObject.transform.parent.position;
						pos.x += increaseFactor;
						sum += increaseFactor;
						gameObject.transform.parent.position = pos;
				}
	}

	void OnCollisionEnter2D(Collision2D other){
				if (activated) { return; }
				activated = true;
				gameObject.GetComponent<SpriteRenderer> ().enabled = false;
				gameObject.GetComponent<PolygonCollider2D> ().enabled = false;
	}
}
