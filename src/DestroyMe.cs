using UnityEngine;

/// <summary>
/// Once enabled, destroys its object after destroyTime seconds. Also names the ammo pool.
/// </summary>
public class DestroyMe : MonoBehaviour {

	public static string POOL_AMMU = "Ammu";
	public float destroyTime = 2.0f;

	void Update () {
		destroyTime -= Time.deltaTime;
		if (destroyTime <= 0.0f) {
			Destroy(gameObject);
		}
	}
}
