/*
 * Trigger contacts set the grounded, player-touching and drag state that Update reads each frame
 * to play or stop the landing sound and to switch spikes and mass.
 */
using UnityEngine;
using UnityEngine.UI;
using Steamworks;

public class Brocken : MonoBehaviour {
	
	public GameObject spikes;
	Rigidbody rb;
	public bool isGrounded;
	public bool touchesPlayer;
	public AudioSource audio;
	
	void Start () 
	{
		rb = GetComponent<Rigidbody>();
	}


	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			touchesPlayer = true;
		}
		else if(other.gameObject.tag == "Ground")
		{
			isGrounded = true;
		}
		if(other.gameObject.tag == "Sphere")
		{
			// A Sphere contact slows the block with high drag, and any other contact drops a
			// raised drag back to zero.
			GetComponent<Rigidbody>().drag  = 13;
		}
		else if(GetComponent<Rigidbody>().drag > 1)
		{
			GetComponent<Rigidbody>().drag  = 0;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			touchesPlayer = false;
		}
		if(other.gameObject.tag == "Ground")

		{
			isGrounded = false;
		}
		if(other.gameObject.tag == "Sphere")
		{
			GetComponent<Rigidbody>().drag  = 0;
		}
	}
	void Update()
	{
		// Plays only while grounded, touching the player and falling faster than 0.6.
		if(isGrounded && touchesPlayer && GetComponent<Rigidbody>().velocity.y < -0.6f && !audio.isPlaying)
		{
			audio.Play();
		}
		else if(!isGrounded || !touchesPlayer || (GetComponent<Rigidbody>().velocity.magnitude <= 0.03f))
		{
			audio.Stop();
		}

		// if left mouse button is released reset the drag
		if(Input.GetMouseButtonUp(0))
		{
			GetComponent<Rigidbody>().drag = 0;
		}

		// enables spikes only while the block is moving vertically
		if(rb.velocity.y < -0.22 || rb.velocity.y > 0.22)
		{
			spikes.SetActive(true);
			// Heavier while moving vertically faster than 0.22 in either direction, and light
			// again once nearly still.
			rb.mass = 4f;
		}
		else
		{
			spikes.SetActive(false);
			rb.mass = 0.5f;
		}
	}
}
