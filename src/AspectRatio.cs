using UnityEngine;

public class AspectRatio : MonoBehaviour
{
	void Start () 
	{ //Placed on the MainCamera to disable the screen overview that causes problems on different resolutions
		float targetaspect = 16.0f / 9.0f;
		float windowaspect = (float)Screen.width / (float)Screen.height;
		// Below 1 the window is narrower than 16:9 and gets bars top and bottom, e.g. 4:3 gives
		// height 0.75 and y 0.125.
		float scaleheight = windowaspect / targetaspect;
		Camera camera = GetComponent<Camera>();
		if (scaleheight < 1.0f) 
		{
			Rect rect = camera.rect;			
			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;
			camera.rect = rect;
		}
		else 
		{			
			float scalewidth = 1.0f / scaleheight;
			Rect rect = camera.rect;
			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;			
			camera.rect = rect;
		}
	}
}
