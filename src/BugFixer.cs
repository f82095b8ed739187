using UnityEngine;

public class BugFixer : MonoBehaviour {
	
	void OnTriggerEnter(Collider other)
	{ // This script is used to prevent the player from falling through the floor
		if(other.gameObject.tag == "PlayerWithSuperPowers" || other.gameObject.tag == "Player")
		{
			// Lifts the player 0.5 units on each entry, keeping x and z.
			other.gameObject.transform.position = new Vector3(other.gameObject.transform.position.x ,other.gameObject.transform.position.y + 0.5f ,other.gameObject.transform.position.z);
		}
	}
}
