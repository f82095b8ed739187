using UnityEngine;

public class BridgeScript : MonoBehaviour {

	int counter;
	public GameObject destroyedBridge;
	
	void Start () 
	{ //Setting up the counter
		counter = 0;
	}

	void Update ()
	{ //If more than one Brocken is on the bridge it will be destroyed
		// Collapses only with two or more tagged objects inside; a single one never breaks it.
		if(counter > 1)
		{ //Change the gameobject and destroys the old
			Instantiate(destroyedBridge, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Each exit of a tagged object undoes its enter, so the counter tracks what is currently
		// inside.
		if(other.gameObject.tag == "Brocken" || other.gameObject.tag == "PlayerToKill")
		{ //If the player I need to kill gets to the trigger then the counter increases by one 
			counter++;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Brocken"  || other.gameObject.tag == "PlayerToKill")
		{ //if the obstacle, or the player I need to kill, are removed from the trigger then the counter is decreased by one 
			counter--;
		}
	}
}
