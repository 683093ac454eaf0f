using UnityEngine;

/// <summary>
/// State of one shot of a ball. Pooled balls keep their state, so each shot starts with
/// resetAmmuBall.
/// </summary>
public class AmmuBall : MonoBehaviour {

	public float longShotDistance = 12.0f;
	private Vector3 shotStart;
	private bool wallTouched = false;

	public void resetAmmuBall(){
		shotStart = transform.position;
		wallTouched = false;
	}

	public bool longShotDone(){
		return (transform.position - shotStart).magnitude >= longShotDistance;
	}

	/// <summary>
	/// True while the ball has touched nothing but bricks since the reset.
	/// </summary>
	public bool noWallShotDone(){
		return !wallTouched;
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag != "Obstacle") {
			wallTouched = true;
		}
	}
}
