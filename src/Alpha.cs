using UnityEngine;
using Steamworks;

public class Alpha : MonoBehaviour {
	public AudioClip[] clips;
	public AudioSource levelLoadedaudio;
	int lastLevel;
	public bool isLinuxBuild;
	
	void Awake () 
	{
		// Kept across scene loads so the music and lastLevel survive each level change.
		DontDestroyOnLoad (transform.gameObject);
		if(isLinuxBuild)
		{
			Debug.Log("Due to Linux build: Effects removed");
			PlayerPrefs.SetString("IsLinuxBuild","FALSE");
		}
		else
		{
			PlayerPrefs.SetString("IsLinuxBuild","TRUE");
		}
	}

	void Update()
	{ //Play random music clip on main menu
		if (!GetComponent<AudioSource>().isPlaying)
		{
			// Integer Random.Range excludes the upper bound, so any index 0..Length-1 can be
			// picked; an empty array throws here.
			GetComponent<AudioSource>().clip = clips[Random.Range(0,clips.Length)];
			GetComponent<AudioSource>().Play();
		}

		if (Input.GetKeyDown(KeyCode.F10))
		{ // Easter Egg: unlocks great cheater achievement
			SteamUserStats.SetAchievement("Cheater01");
			SteamUserStats.StoreStats ();
		}

		if(Input.GetKey(KeyCode.F7) && Input.GetKey(KeyCode.F5)) 
		{ //Just for the beta testing: Removes all settings that are set by players!
			PlayerPrefs.SetInt("ComicLook", -1);
			PlayerPrefs.SetInt("ScreenSpaceAmbientOcclusion", 1);
			PlayerPrefs.SetInt("AntiA", 1);
			PlayerPrefs.SetInt("CamEffects", 1);
			PlayerPrefs.SetInt("CamProjection", -1);
			PlayerPrefs.SetInt("CameraFlipped", 1);
			PlayerPrefs.SetInt("HidePopUps", 0);
			Debug.Log("Settings Resetted");
		}
	}

	void OnLevelWasLoaded(int level)
	{
		// Loading the same scene index again counts as a restart; scenes 0 to 2 never count.
		if(level > 2 && level == lastLevel)
		{
			print("restart");
			PlayerPrefs.SetInt("NumberOfRestarts",PlayerPrefs.GetInt("NumberOfRestarts")+1);
			int Restarts = PlayerPrefs.GetInt("NumberOfRestarts");
			// The count only grows by one, so each achievement fires once as it reaches 25, 75 or
			// 150.
			if (Restarts == 25)
			{ //Unlocks 25 Restarts achievement
				SteamUserStats.SetAchievement("Restart1");
				SteamUserStats.StoreStats ();
			}
			if (Restarts == 75)
			{ //Unlocks 75 Restarts achievement
				SteamUserStats.SetAchievement("Restart2");
				SteamUserStats.StoreStats ();
			}
			if (Restarts == 150)
			{ //Unlocks 150 Restarts achievement
				SteamUserStats.SetAchievement("Restart3");
				SteamUserStats.StoreStats ();
			}
		}
		if(lastLevel != level)
		{
			levelLoadedaudio.Play();
		}
		lastLevel = level; //saves last level number!
		Cursor.visible = false; //Hides the cursor on every level start
		// Scaled waits run faster from here on; a WaitForSeconds(4) lasts about 2.7 real seconds.
		Time.timeScale = 1.5f;
		if(level > 4) //Saves level that was completed
		{
			PlayerPrefs.SetInt("LEVEL", level);
		}
	}
}
