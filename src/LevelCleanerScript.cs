using UnityEngine;

public class LevelCleanerScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any trigger entry destroys the whole parent level piece, not just this object.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll){
		Destroy(gameObject.transform.parent.gameObject);
	}
}
