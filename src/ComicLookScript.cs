/*
 * Keeps the "ComicLook" preference, the main camera's EdgeDetection effect and this object's
 * Toggle in step. Start applies the saved value, and changeToggle flips both the stored value and
 * the effect. A stored 1 means on; any other value, including an unset key, means off.
 */
using UnityEngine;
using UnityEngine.UI;  
using UnityStandardAssets.ImageEffects;

public class ComicLookScript : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.GetInt("ComicLook") == 1) {
            GetComponent<Toggle>().isOn = true;
            Camera.main.GetComponent<EdgeDetection>().enabled = true;
        }
        else{
            GetComponent<Toggle>().isOn = false;
            Camera.main.GetComponent<EdgeDetection>().enabled = false;
            
        }
    } 
    /// <summary>
    /// Flips from the stored preference, not from the Toggle's isOn, so each call inverts the state
    /// once: 1 becomes -1 and the effect turns off, and anything else becomes 1 and the effect
    /// turns on.
    /// </summary>
    public void changeToggle()
    {
        if (PlayerPrefs.GetInt("ComicLook") == 1) {
            PlayerPrefs.SetInt("ComicLook", -1);
            Camera.main.GetComponent<EdgeDetection>().enabled = false;
        }
        else{
           PlayerPrefs.SetInt("ComicLook", 1);
            Camera.main.GetComponent<EdgeDetection>().enabled = true;
           
        }     
    }   
}
