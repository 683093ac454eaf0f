/*
 * Keeps one object in eight, counted across every instance through a static counter, and destroys
 * the rest.
 */
using UnityEngine;

public class TurnOnGameObjectRandomly : MonoBehaviour{

	public static int levelPieceNumber = 0;
	
	private int everyXLevelPieceSpawnLight = 8;
	
	// Use this for initialization
	void Start () {

		levelPieceNumber++;
		
		// The 8th, 16th and 24th instances survive and move to a random x between 0 and 26.
		if (levelPieceNumber % everyXLevelPieceSpawnLight == 0) {
		
			Vector3 pos = gameObject.transform.position;
			pos.x = Random.value * 26;
			gameObject.transform.position = pos;

		} else {

			Destroy (gameObject);
		}
	}
	

}
