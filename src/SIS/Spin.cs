using UnityEngine;

namespace SIS
{
	public class Spin : MonoBehaviour {
	
		public float rotationsPerSecond = 0.1f;
	
		// Update is called once per frame
		void Update () {
			Vector3 r = transform.localEulerAngles;
			// Subtracting turns clockwise; 0.1 takes 36 degrees per second, one turn per ten
			// seconds.
			r.z -= rotationsPerSecond * 360 * Time.deltaTime;
			transform.localEulerAngles = r;
		}
	}
}
