/*
 * Runs when a death sequence starts. It applies the blood and fisheye camera effects and counts
 * the death in "KillNumber" on levels past index 2. It unlocks Steam achievements at set totals.
 * Three seconds later it checks once for any "Player", "PlayerToKill" or "PlayerWithSuperPowers"
 * object. If none remain, it fades out and loads the next level index.
 */
using UnityEngine;
using System.Collections;
using Steamworks;
using UnityStandardAssets.ImageEffects;

public class NextLevel : MonoBehaviour
{
	public GameObject[] playerAlive;
	public GameObject[] playerAlive2;
    public GameObject[] playerAlive3;

	// Use this for initialization
	void Start () 
	{
        // The blood amount is a random value from 0.15 to 1.3, so each death looks a little
        // different.
        Camera.main.GetComponent<BleedBehavior>().BloodAmount = 	Random.Range(0.15f, 1.3f);
        Camera.main.gameObject.GetComponent<Fisheye>().enabled = true;
        Camera.main.GetComponent<Fisheye>().strengthX = 0.8f;
        Camera.main.GetComponent<Fisheye>().strengthY = 0.8f;
        if (Application.loadedLevel > 2)
        {
            // Unset keys read as 0, so the first counted death stores 1.
            int death = PlayerPrefs.GetInt("KillNumber") + 1;
            PlayerPrefs.SetInt("KillNumber", death);

			// death is the count including this death, so "Die1Time" unlocks on the first.
			if(death == 1)
			{
                SteamUserStats.SetAchievement("Die1Time");
                SteamUserStats.StoreStats();
			}
			// Exact matches mean each achievement fires only on the death that reaches that total,
			// not on later ones.
			if(death == 50)
			{
                SteamUserStats.SetAchievement("Die50Times");
                SteamUserStats.StoreStats();
			}
			if(death == 125)
			{
                SteamUserStats.SetAchievement("Die125Times");
                SteamUserStats.StoreStats();
			}

   
        }
		StartCoroutine(nextLevelNow());
	}

	IEnumerator nextLevelNow () 
	{
		yield return 	new WaitForSeconds(3);
		 // These arrays are filled here, so any values set in the inspector are overwritten.
		 playerAlive = GameObject.FindGameObjectsWithTag("Player");
		 playerAlive2 = GameObject.FindGameObjectsWithTag("PlayerToKill");
         playerAlive3 = GameObject.FindGameObjectsWithTag("PlayerWithSuperPowers");
		 // All three tags must be absent. If any remains after the three seconds, the level does
		 // not advance and no later check runs.
		 if(playerAlive.Length == 0 && playerAlive2.Length == 0 && playerAlive3.Length == 0)
		 {
            GameObject alphaObj = GameObject.FindGameObjectWithTag("Alpha");    

            // get the SceneFader-component and start the fade out
            alphaObj.GetComponent<SceneFader>().BeginFade(1);

            //wait some milliseconds for fadeout
            yield return new WaitForSeconds(0.8f);


			// Advances by build index, so the next level must follow the current one in build
			// order.
			Application.LoadLevel (Application.loadedLevel + 1);
		 }
	}
}
