// Stand-in for the camera plug-in's shake (not the plug-in): a plain component that counts shakes.
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public class ProCamera2DShake : UnityEngine.MonoBehaviour
	{
		public int shakes;

		public void Shake() { shakes++; }
	}
}
