using UnityEngine;

public class ObjectCleaner : MonoBehaviour {

	/// <summary>
	/// Destroys whatever enters the trigger, whatever its type or tag.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll){
		//HERE OBJECTS GET DESTROYED
		Destroy(coll.gameObject);
	}
}
