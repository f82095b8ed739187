/*
 * Flips the global Physics.gravity each time a player-like or "Brocken" object enters. The normal
 * flag tracks which way gravity points. Each flip also sets PlayerMove.normalGravity on "Player"
 * and "PlayerWithSuperPowers" objects, rotates "Brocken" objects, sets the animator's "Anim" value
 * and plays the audio. A "PlayerToKill" object can trigger the flip but has no flag set.
 */
using UnityEngine;

public class Magnet : MonoBehaviour
{
	public Animator anim;
	private GameObject lastHitObj;
	private bool normal = true;

	void OnTriggerEnter (Collider other)
	{	

        if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerToKill" || other.gameObject.tag == "PlayerWithSuperPowers" || other.gameObject.tag == "Brocken")
		{
			// lastHitObj stops an object that stays inside the trigger from flipping gravity
			// again. It is cleared in OnTriggerExit, so the same object must leave and re-enter to
			// flip again.
			if (lastHitObj != other.gameObject)
			{
				lastHitObj = other.gameObject;
				// Multiplying by -1 reverses the vector in place. For example, (0,-9.81,0) becomes
				// (0,9.81,0), and a second entry restores it.
				Physics.gravity *= -1;
				
				//change normalGravity of Player
			
								
								
								GetComponent<AudioSource>().Play();
								
				if (normal) {
                    
					GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

					if (players.Length != 0)
						{
							foreach (GameObject go in players)
							{
								
                                    go.GetComponent<PlayerMove>().normalGravity = false;
										
							}
						}

                    GameObject[] superPlayers = GameObject.FindGameObjectsWithTag("PlayerWithSuperPowers");

                    if (superPlayers.Length != 0)
                    {
                        foreach (GameObject go in superPlayers)
                        {

                            go.GetComponent<PlayerMove>().normalGravity = false;

                        }
                    }

                    GameObject[] brockens = GameObject.FindGameObjectsWithTag("Brocken");

                    if (brockens.Length != 0)
                    {
                        foreach (GameObject go in brockens)
                        {

                            // Turns each "Brocken" object 180 degrees about Z to match the
                            // reversed gravity.
                            go.transform.eulerAngles = new Vector3(0f, 0f, 180f);

                        }
                    }
				 	// Anim 1 marks the flipped state; the else branch sets it back to 0.
				 	anim.SetInteger("Anim", 1);
					normal = false;
				}

				else {
                    
					GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

					if (players.Length != 0)
						{
							foreach (GameObject go in players)
							{
								
								go.GetComponent<PlayerMove>().normalGravity = true;
										
							}
						}

                    GameObject[] superPlayers = GameObject.FindGameObjectsWithTag("PlayerWithSuperPowers");

                    if (superPlayers.Length != 0)
                    {
                        foreach (GameObject go in superPlayers)
                        {

                            go.GetComponent<PlayerMove>().normalGravity = true;

                        }
                    }

                    GameObject[] brockens = GameObject.FindGameObjectsWithTag("Brocken");

                    if (brockens.Length != 0)
                    {
                        foreach (GameObject go in brockens)
                        {

                            go.transform.eulerAngles = new Vector3(0f, 0f, 0f);

                        }
                    }
				 	// Rotations and flags are set absolutely, not toggled, so this branch fully
				 	// restores the upright state.
				 	anim.SetInteger("Anim", 0);
					normal = true;
				}

            }
        }
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject == lastHitObj)
		{
			lastHitObj = null;
		}
	}
}
