// Stand-in for the glow renderer effect (not the plug-in): a plain component; nothing is drawn.
namespace MKGlowSystem
{
	public class MKGlow : UnityEngine.MonoBehaviour { }
}
