using UnityEngine;

public class AudioRunFixBug : MonoBehaviour
{ 
	/// <summary>
	/// Non-Player colliders unmute the source while inside and mute it when they leave.
	/// </summary>
	void OnTriggerStay(Collider other)
	{ //Removes the runsound at specific places
		if(other.gameObject.tag != "Player")
		{
			GetComponent<AudioSource>().mute = false;
		}
	}

	void OnTriggerExit(Collider other)
	{ //Removes the runsound at specific places
		if(other.gameObject.tag != "Player")
		{
			GetComponent<AudioSource>().mute = true;
		}
	}
}
