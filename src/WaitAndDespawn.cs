/*
 * Returns the object to the named pool after despawnTime seconds.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class WaitAndDespawn : MonoBehaviour {

	public string poolName;
	public float despawnTime = 6f;
	
	// Use this for initialization
	void Start () {
	
		StartCoroutine (DespawnMe());

	}

	IEnumerator DespawnMe(){
	
		yield return new WaitForSeconds (despawnTime);

		// If the pool lookup or the despawn throws, the object is destroyed instead.
		try{
			PoolManager.Pools[poolName].Despawn (gameObject.transform);
			
		}catch{
			Destroy (gameObject);
		}
	}
}
