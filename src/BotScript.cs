using UnityEngine;

public class BotScript : MonoBehaviour {

	public GameObject wholeObj; //the alive drone body
	public GameObject deadbody; // after the destroyin of the drone the new object is "deadbody" which is the bokrenDrone par
	
	void OnTriggerEnter(Collider other)
	{ //Checks if collided with player
		// Either Player tag kills the drone; the dead body takes this object's position and
		// rotation.
		if(other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerWithSuperPowers")
		{
			Instantiate(deadbody, transform.position, transform.rotation);
			Destroy(wholeObj);
		}
	}
}
