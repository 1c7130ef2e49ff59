/*
 * Captures a screenshot named with the language, resolution and a random number whenever Space is
 * pressed, but the object survives only in the macOS editor.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour {

	public static ScreenShot instance;

	void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else { 
			Destroy(gameObject);
		}

		// Any other platform destroys the object, even when it became the instance.
		if (Application.platform != RuntimePlatform.OSXEditor) {
			Destroy (gameObject);
		}

	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Space)) {
			captureSS();
		}
	}

	void captureSS () {
		string scrString = Screen.width + "x" + Screen.height;
		ScreenCapture.CaptureScreenshot (PlayerPrefsManager.GetLanguage() + " - " + scrString + " - " + Random.Range(0 , 9999999) + ".jpg");
	}
}
