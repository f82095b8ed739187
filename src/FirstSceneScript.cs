/*
 * Handles a two-step yes/no prompt. Yes or No stores "AntiA" (-1 or 1), shows toActivate and plays
 * "PopUpOut" on animatedUi. Yes2 or No2 then stores "CamEffects" the same way, shows toActivate2
 * and plays "PopUpOut" on toActivate.
 */
using UnityEngine;

public class FirstSceneScript : MonoBehaviour
{
    public GameObject toActivate;
    public GameObject toActivate2;
    public GameObject animatedUi;

    public void Yes()
    {
        PlayerPrefs.SetInt("AntiA", -1);
        toActivate.SetActive(true);
        animatedUi.GetComponent<Animation>().Play("PopUpOut");
    }

    public void No()
    {
        PlayerPrefs.SetInt("AntiA", 1);
        toActivate.SetActive(true);
        animatedUi.GetComponent<Animation>().Play("PopUpOut");
    }

    /// <summary>
    /// Yes stores -1 and No stores 1, matching the first pair. This step animates toActivate out,
    /// so it expects toActivate to have been shown first.
    /// </summary>
    public void Yes2()
    {
        PlayerPrefs.SetInt("CamEffects", -1);
        toActivate2.SetActive(true);
        toActivate.GetComponent<Animation>().Play("PopUpOut");
    }

    public void No2()
    {
        PlayerPrefs.SetInt("CamEffects", 1);
        toActivate2.SetActive(true);
        toActivate.GetComponent<Animation>().Play("PopUpOut");
    }
}
