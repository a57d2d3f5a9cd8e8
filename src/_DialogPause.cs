/*
 * Pause-menu button handlers: resume tells gControl through SendMessage and hides this dialog,
 * quit unloads unused assets and loads scene index 0, and retry reloads the current scene.
 */
using UnityEngine;

public class _DialogPause : MonoBehaviour {

	public GameObject gControl;

	public void onResume(){
		gControl.SendMessage("onResume");
		gameObject.SetActive(false);
	}

	public void onQuit(){
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(0);
	}

	public void onRetry(){
		Application.LoadLevel(Application.loadedLevel);
	}

	public void onFacebook(){
		Application.OpenURL("https://www.facebook.com/SampleGamePage");
	}
}
