/*
 * Spawns level pieces ahead of the player. Start places one of the first six barriers at y 20.3
 * and moves its trigger offset to 22. Each trigger entry then spawns a barrier at that piece's
 * NewLevelPosition, choosing from more prefabs as Score.LEVEL rises, and sometimes adds a powerup
 * or coin.
 */
using UnityEngine;

public class NewLevelScript : MonoBehaviour {

	public GameObject[] barriers;
	public GameObject[] powerups;
	public GameObject coin;
	public static string POOL_LEVEL = "Level";
	private int levelPieceMinimum;
	public GameObject lightSource;
	private int levelPiecesSpawned;

	// Use this for initialization
	void Start () {
		GameObject levelPiece = Instantiate(barriers[Random.Range(0, 6)], new Vector3(0.0f, 20.3f, 0.0f), Quaternion.identity);
		Vector2 off = levelPiece.transform.FindChild("NewLevelIndicatorTrigger").GetComponent<BoxCollider2D>().offset;
		off.y = 22.0f;
		levelPiece.transform.FindChild("NewLevelIndicatorTrigger").GetComponent<BoxCollider2D>().offset = off;
		coin = GameObject.Find ("Coin");
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		Vector3 position = coll.transform.parent.FindChild("NewLevelPosition").position;
		position.x = 0.0f;
		if (Score.LEVEL > 26) {
			levelPieceMinimum = 20;
				} else if (Score.LEVEL > 22) {
			levelPieceMinimum = 17;
				} else if (Score.LEVEL > 18) {
			levelPieceMinimum = 12;
		} else if (Score.LEVEL > 14) {
			levelPieceMinimum = 8;
		} else if (Score.LEVEL > 10) {
			levelPieceMinimum = 5;
		} else if (Score.LEVEL > 6) {
			levelPieceMinimum = 3;
		}
		// The int upper bound is exclusive: at level 0, prefabs 0–6 can be chosen, for example.
		// With 12 barriers, level 3 gives Clamp(10,0,12)=10, so 0–9.
		Instantiate(barriers[Random.Range(0, Mathf.Clamp(Score.LEVEL+7, 0, barriers.Length))], position, Quaternion.identity);

		levelPiecesSpawned++;
		// Every seventh piece moves the active light up to the new piece's height.
		if ((levelPiecesSpawned % 7 == 0) && lightSource.activeSelf) {
						Vector3 pos = lightSource.transform.position;
						pos.y = position.y;
						lightSource.transform.position = pos;
				}
		if (Score.score > 200 && Score.score < 210) {
			lightSource.SetActive(false);
		}

		// About 11% of pieces get a powerup and one in twelve a coin, each at a random x from -3.5
		// to 13.
		if (Random.Range (0, 100) < 11) {
						position.x = Random.Range (-3.5f, 13.0f);
						Instantiate (powerups [Random.Range (0, powerups.Length)], position, Quaternion.identity);
				}
		if (Random.Range (0, 12) == 1) {
						position.x = Random.Range (-3.5f, 13.0f);
						position.y = position.y+Random.Range(-5.0f, 5.0f);
						Instantiate (coin, position, Quaternion.identity);
				}
		
	}
}
