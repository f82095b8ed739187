using UnityEngine;
#pragma warning disable 618 
public class CamScript : MonoBehaviour {

	public bool extendedView;
	public GameObject toDeactivate;

	/// <summary>
	/// Toggles the saved flip. Any value but -1, the unset 0 included, is upright and switches to
	/// -1 in place by adding or updating InvertCam; -1 saves 1 and reloads the scene so Awake
	/// builds the camera without InvertCam.
	/// </summary>
	public void FlipCameraBy180(){
		if(PlayerPrefs.GetInt("CameraFlipped")!=-1){
			PlayerPrefs.SetInt("CameraFlipped",-1);
			if (!gameObject.GetComponent<InvertCam> ()) {
				gameObject.AddComponent<InvertCam> ();
			} else {
				gameObject.GetComponent<InvertCam> ().i = -1;
			}
		}else{
			PlayerPrefs.SetInt("CameraFlipped",1);
			Application.LoadLevel(Application.loadedLevel);
		}
		if (toDeactivate) {

			toDeactivate.SetActive (false);
		}
	}

	void Awake(){
		// Awake restores the saved flip and projection before Start, so every scene load rebuilds
		// the camera from PlayerPrefs.
		if (PlayerPrefs.GetInt ("CameraFlipped") == -1) {
			gameObject.AddComponent<InvertCam>();
		}
		// Any value but 1, unset included, gives orthographic. The negative near plane keeps
		// geometry behind the camera position visible in orthographic mode.
		if (PlayerPrefs.GetInt ("CamProjection") != 1) { //ORTHOGRAPHIC
			Camera.main.orthographic = true;
			Camera.main.nearClipPlane = -15.8f;
			}
		else      //NOT ORTHOGRAPHIC
		{
			Camera.main.orthographic = false;
			Camera.main.nearClipPlane = 0.1f;
			Camera.main.fieldOfView = 77f;
			// Mouse look is switched on only in perspective mode. This line requires the main
			// camera to have a parent.
			if (Camera.main.transform.parent.GetComponent<UnityStandardAssets.Utility.SimpleMouseRotator> ()) {
				Camera.main.transform.parent.GetComponent<UnityStandardAssets.Utility.SimpleMouseRotator> ().enabled = true;
			}
		}
	}

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("ScreenSpaceAmbientOcclusion") == -1) {
			gameObject.GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion> ().enabled = false;
		}
		if (PlayerPrefs.GetInt ("ComicLook") == -1) {
			// Scene 1 keeps edge detection even when ComicLook is off.
			if(Application.loadedLevel!=1){
				gameObject.GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.F8)){
			FlipCameraBy180();
				Application.LoadLevel(Application.loadedLevel);
		}
		
		if(Input.GetKeyDown(KeyCode.H)){
			if(Camera.main.orthographic){
				PlayerPrefs.SetInt("CamProjection",1);
			}else{
				PlayerPrefs.SetInt("CamProjection",-1);
			}
				Application.LoadLevel(Application.loadedLevel);
		}
		
		if(!extendedView){
			if (Camera.main.orthographic) {
				// Holding a key zooms 0.085 per frame, limited to about 5..13.4; each step checks
				// before adding, so the size can overshoot the limit by one step.
				if (Input.GetKey (KeyCode.KeypadMinus) && Camera.main.orthographicSize < 13.4f) {
					Camera.main.orthographicSize += 0.085f;
				} else if (Input.GetKey (KeyCode.KeypadPlus) && Camera.main.orthographicSize > 5f) {
					Camera.main.orthographicSize -= 0.085f;
				}
			}
		}
	}
}
