// Stand-in for the destructible sprite plug-in (not the plug-in): plain components holding the values.
namespace Destructible2D
{
	public class D2dDestructible : UnityEngine.MonoBehaviour
	{
		public UnityEngine.Color Color = UnityEngine.Color.white;
	}

	public class D2dQuadFracturer : UnityEngine.MonoBehaviour
	{
		public float RequiredDamage = 1;
	}
}
