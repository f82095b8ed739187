using UnityEngine;

[RequireComponent (typeof(Camera))]

public class InvertCam : MonoBehaviour {

	public int i = -1;
	/// <summary>
	/// Flipping the Y axis of the projection mirrors the image vertically when i is -1.
	/// </summary>
	void OnPreCull() {
   
		Camera.main.GetComponent<Camera> ().ResetWorldToCameraMatrix ();
		Camera.main.GetComponent<Camera> ().ResetProjectionMatrix ();
		Camera.main.GetComponent<Camera> ().projectionMatrix = GetComponent<Camera>().projectionMatrix * Matrix4x4.Scale(new Vector3(1,i,1));
		
   }
	
	
	// Called before we render the given Camera instance

	
	void OnPreRender() {
		
		// The mirror reverses triangle winding, so backface culling is inverted to keep the front
		// faces visible.
		GL.SetRevertBackfacing(true);
		
	}
	
	// Called after the given Camera instance is done rendering
	
	void OnPostRender() {
		
		GL.SetRevertBackfacing(false);
		
	}
	
}
