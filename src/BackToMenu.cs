using UnityEngine;
public class BackToMenu : MonoBehaviour
{ //Button script to load back to menu
	void GoBack()
	{ //Loads back to level 1
		// Loads by build index, so scene order in the build settings matters.
		Application.LoadLevel(1);
	}
}
