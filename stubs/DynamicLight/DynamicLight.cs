// Stand-in for the 2D light plug-in (not the plug-in): a plain component; nothing is lit.
public class DynamicLight : UnityEngine.MonoBehaviour
{
	public void Rebuild() { }
}
