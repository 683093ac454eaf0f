/*
 * Loads a Unity scene by name, doing nothing when the name is null or empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonScene : MonoBehaviour {

	public void LoadScene(string sceneName)
	{
		if (string.IsNullOrEmpty(sceneName))
			return;
		
		UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
	}
}
