/*
 * Removes this pop-up or sets its Toggle from the saved HidePopUps value 42; umgekehrt inverts
 * which pop-ups are kept when that value is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpMessage : MonoBehaviour {

	public bool umgekehrt;
	public bool isPopUpToggler;

	void Start () 
	{
		if(isPopUpToggler == false)
		{

			if(PlayerPrefs.GetInt("HidePopUps") == 42 && umgekehrt == false)
			{
				Destroy(gameObject);
			}
			if(PlayerPrefs.GetInt("HidePopUps") != 42 && umgekehrt == true)
			{
				Destroy (gameObject);
			}
		}
		else
		{
			if(PlayerPrefs.GetInt("HidePopUps") == 42)
			{
				GetComponent<Toggle>().isOn = true;
			}
			else
			{
				GetComponent<Toggle>().isOn = false;
			}
		}
	}
	

}
