// Stand-in for the 2D light plug-in (not the plug-in): a plain component that counts its rebuilds.
public class DynamicLight : UnityEngine.MonoBehaviour
{
	public int rebuilds;

	public void Rebuild() { rebuilds++; }
}
