using UnityEngine;

/// <summary>
/// Full-screen black overlay on the persistent "Alpha" object. BeginFade(1) darkens it and
/// BeginFade(-1) clears it; every level load starts the fade back to clear.
/// </summary>
public class SceneFader : MonoBehaviour {

	float fadeSpeed = 1.5f;
	float alpha;
	int fadeDir = -1;

	void OnGUI()
	{ // Drawn every frame; at 1.5 per scaled second it is fully black within NextLevel's 0.8 s wait
		alpha = Mathf.Clamp01(alpha + fadeDir * fadeSpeed * Time.deltaTime);
		GUI.color = new Color(0, 0, 0, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
	}

	public float BeginFade(int direction)
	{
		fadeDir = direction;
		return fadeSpeed;
	}

	void OnLevelWasLoaded(int level)
	{
		BeginFade(-1);
	}
}
