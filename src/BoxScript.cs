using UnityEngine;

public class BoxScript : MonoBehaviour
{ //Noramlly the only box in the game - lights up in the other player color - easy to see what is wrong or right
	public GameObject newBox;
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{ //Then the player successfuly gets to the box - otherwise the player needs to restart the level!
			// Player and this box are both removed; newBox takes the box's position and rotation.
			Destroy(other.gameObject);
			Instantiate(newBox, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
}
