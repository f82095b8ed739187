/*
 * Steers a homing object toward the player. It explodes on contact with most other objects. Start
 * picks a target once, preferring "Player" over "PlayerWithSuperPowers". Update turns and moves
 * toward that target, and destroys this object once the target is gone. On a trigger hit, the
 * object either destroys the player and spawns hit, or spawns explosion, destroys itself and sets
 * every "Missile" object's speed to 5.
 */
using UnityEngine;
using System.Collections;

public class Follow : MonoBehaviour {
 	
	private Transform target;		
	public float moveSpeed;		
	public float rotationSpeed;	
	public Transform myTransform;
	public GameObject hit;
	public bool canMove = true;
	/// <summary>
	/// Starts at 0 and becomes 1 after the first hit. After that, player contact no longer kills
	/// the player and goes through the explosion branch instead.
	/// </summary>
	private int number;


	public GameObject elektro;
	public GameObject explosion;
	public GameObject ShooterDown;
	public bool dontChangePos;
	
	void Start()
	{
		GameObject go = GameObject.FindGameObjectWithTag("Player");
		
		if(go != null)
		{
			target = go.transform;
		}
        GameObject go2 = GameObject.FindGameObjectWithTag("PlayerWithSuperPowers");
        if (target == null && go2 != null)
        {
            target = go2.transform;
        }
		myTransform = transform;
	}

	void Update() {   

		if(target == null) {
			
			Destroy(this.gameObject);
		}
		else {	
			if(canMove)
			{
	
				// The Slerp fraction is rotationSpeed times deltaTime. For example, 2 × 0.02 turns
				// the object 4% of the way toward facing the target each frame.
				this.myTransform.rotation = Quaternion.Slerp (this.myTransform.rotation, Quaternion.LookRotation (target.position - this.myTransform.position),this.rotationSpeed * Time.deltaTime);
			   if(!dontChangePos)
					this.myTransform.position += this.myTransform.forward * this.moveSpeed * Time.deltaTime;
			}
		}
	}
	void OnTriggerEnter(Collider other) {
         if (other.tag != "Sphere")
        {
		    
		    // Only the first player contact kills. This object is not destroyed here, so it keeps
		    // following the player.
		    if ((other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerWithSuperPowers") && number == 0)
            {
			
			    number = 1; 
			    Instantiate(hit, other.gameObject.transform.position,other.gameObject.transform.rotation);	  		
                Destroy(other.gameObject);
		    }
else{
		
		if(canMove)
		{
            // Lasers and "BackGround" objects pass through. Any other collider, including a later
            // player contact, makes this object explode while canMove is true.
            if(other.gameObject.tag != "Laser" && other.gameObject.tag != "BackGround")
			{

			   if(other.gameObject.tag == "Shooter") {
				   	Instantiate(ShooterDown,other.transform.position, other.transform.rotation);	
                   Destroy(other.gameObject);
			   }
			
				number = 1;
               
                canMove = false;
                ResetMissileSpeed();
				
			    // Destroy takes effect at the end of the frame. Retagging first means other
			    // followers touching it in the same frame treat it as "BackGround" and ignore it.
			    gameObject.tag = "BackGround";
			    Instantiate(explosion, transform.position, transform.rotation);	  		

			    Destroy(gameObject);
            }
		}
        }
        }
	}

    /// <summary>
    /// Affects every object tagged "Missile", and each one must carry a Follow component.
    /// </summary>
    void ResetMissileSpeed()
    {
        GameObject[] missiles = GameObject.FindGameObjectsWithTag("Missile");
        if (missiles.Length != 0)
        {
            foreach (GameObject go in missiles)
            {
				go.GetComponent<Follow>().moveSpeed = 5;
            }
        }
    }
	
	IEnumerator Wait() {
		yield return new WaitForSeconds(4.0f);
		Destroy(this.gameObject);

	}
}
