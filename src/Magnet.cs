using UnityEngine;

public class Magnet : MonoBehaviour
{
	public Animator anim;
	private GameObject lastHitObj;
	private bool normal = true;

	/// <summary>
	/// A gravity-flip zone; each entry toggles global gravity and this zone's normal state.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{	

        if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerToKill" || other.gameObject.tag == "PlayerWithSuperPowers" || other.gameObject.tag == "Brocken")
		{
			// lastHitObj keeps one object from flipping gravity twice before it leaves, but
			// another object entering meanwhile flips it again.
			if (lastHitObj != other.gameObject)
			{
				lastHitObj = other.gameObject;
				Physics.gravity *= -1;
				
				//change normalGravity of Player
			
								
								
								GetComponent<AudioSource>().Play();
								
				// normal tracks this zone's own toggle, so two zones can disagree with the actual
				// sign of Physics.gravity.
				if (normal) {
                    
					GameObject[] player = GameObject.FindGameObjectsWithTag("Player");

					if (player.Length != 0)
						{
							foreach (GameObject go in player)
							{
								
                                    // Assumes every "Player" has a PlayerMove component; without
                                    // one this throws.
                                    go.GetComponent<PlayerMove>().normalGravity = false;
										
							}
						}

                    GameObject[] player2 = GameObject.FindGameObjectsWithTag("PlayerWithSuperPowers");

                    if (player2.Length != 0)
                    {
                        foreach (GameObject go in player2)
                        {

                            go.GetComponent<PlayerMove>().normalGravity = false;

                        }
                    }

                    GameObject[] player3 = GameObject.FindGameObjectsWithTag("Brocken");

                    if (player3.Length != 0)
                    {
                        foreach (GameObject go in player3)
                        {

                            // Broken pieces are rotated 180 degrees on Z to match the flipped
                            // gravity.
                            go.transform.eulerAngles = new Vector3(0f, 0f, 180f);

                        }
                    }
				 	anim.SetInteger("Anim", 1);
					normal = false;
				}

				else {
                    
					GameObject[] player = GameObject.FindGameObjectsWithTag("Player");

					if (player.Length != 0)
						{
							foreach (GameObject go in player)
							{
								
								go.GetComponent<PlayerMove>().normalGravity = true;
										
							}
						}

                    GameObject[] player2 = GameObject.FindGameObjectsWithTag("PlayerWithSuperPowers");

                    if (player2.Length != 0)
                    {
                        foreach (GameObject go in player2)
                        {

                            go.GetComponent<PlayerMove>().normalGravity = true;

                        }
                    }

                    GameObject[] player3 = GameObject.FindGameObjectsWithTag("Brocken");

                    if (player3.Length != 0)
                    {
                        foreach (GameObject go in player3)
                        {

                            go.transform.eulerAngles = new Vector3(0f, 0f, 0f);

                        }
                    }
				 	// Animator parameter Anim is 1 when flipped and 0 when normal.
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
