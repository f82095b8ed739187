/*
 * Moves a projectile in one of four world directions at 15 units per second, turning it on layers
 * 9 to 12, pushing rigidbodies and breaking Breakable objects. A coroutine arms it shortly after
 * spawning; until then only Breakable hits count, and later its tag becomes Spikes.
 */
using UnityEngine;
using System.Collections;

public class ChangeTagAfter : MonoBehaviour {
	
	private bool canBeDestroyed;
	public int direction;
	private Transform lastObjTouched;
	public GameObject whoShotIt;
	public GameObject destroyedBrocken;
	
	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().pitch=Random.Range(0.8f,2f);
		StartCoroutine (waitAndChange());
	}
	
	// Update is called once per frame
	void Update () {
		// direction 0 is left, 1 right, 2 up and 3 down; any other value leaves it still.
		if (direction==0) {
			transform.Translate(Vector3.left*Time.deltaTime*15f, Space.World);
		} else if (direction==1) {
			transform.Translate(Vector3.right*Time.deltaTime*15f, Space.World);
		}
		if (direction==2) {
			transform.Translate(Vector3.up*Time.deltaTime*15f, Space.World);
		}
		if (direction==3) {
			transform.Translate(Vector3.down*Time.deltaTime*15f, Space.World);
		}
	}
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag=="Breakable"){
			Instantiate(destroyedBrocken,other.gameObject.transform.position,other.gameObject.transform.rotation);
			Destroy(other.gameObject);
			Destroy(this.gameObject);
		}else if(canBeDestroyed){
			// Touching a player other than the shooter retags it Spikes at once.
			if((other.gameObject.tag=="Player" || other.gameObject.tag=="PlayerToKill") && other.gameObject!=whoShotIt){
				gameObject.tag="Spikes";
			}else if(other.gameObject.layer!=9 && other.gameObject.layer!=10 && other.gameObject.layer!=11 && other.gameObject.layer!=12){
				if(other.GetComponent<Rigidbody>()!=null && other.gameObject.isStatic==false){
					if (direction==0) {
						other.GetComponent<Rigidbody>().AddForce(Vector3.left*36f);
					} else if (direction==1) {
						other.GetComponent<Rigidbody>().AddForce(Vector3.right*36f);
					}
					if (direction==2) {
						other.GetComponent<Rigidbody>().AddForce(Vector3.up*36f);
					}
					if (direction==3) {
						other.GetComponent<Rigidbody>().AddForce(Vector3.down*36f);
					}
				}
				if(other.gameObject.tag!="Player" && other.gameObject.tag!="PlayerToKill" && other.gameObject.tag!="PlayerDead"){
				Destroy(gameObject);
				}
			}else if(other.gameObject.transform.parent!=lastObjTouched){
				if(other.gameObject.layer==9){
					if(direction==0){
						lastObjTouched=other.gameObject.transform.parent;
						direction=3;
					}else{
						lastObjTouched=other.gameObject.transform.parent;
						direction=1;
					}
				}else if(other.gameObject.layer==10){
					if(direction==1){
						lastObjTouched=other.gameObject.transform.parent;
						direction=3;
					}else{
						lastObjTouched=other.gameObject.transform.parent;
						direction=0;
					}
				}else if(other.gameObject.layer==11){
					if(direction==1){
						lastObjTouched=other.gameObject.transform.parent;
						direction=2;
					}else{
						lastObjTouched=other.gameObject.transform.parent;
						direction=0;
					}
				}else if(other.gameObject.layer==12){
					if(direction==0){
						lastObjTouched=other.gameObject.transform.parent;
						direction=2;
					}else{
						lastObjTouched=other.gameObject.transform.parent;
						direction=1;
					}
				}
			}
		}
	}
	IEnumerator waitAndChange() {
		yield return new WaitForSeconds(0.02f);
		// From here the collider is solid, so OnTriggerEnter only fires for colliders that are
		// triggers themselves.
		GetComponent<BoxCollider> ().isTrigger = false;
		canBeDestroyed = true;
		yield return new WaitForSeconds(0.05f);
		gameObject.tag="Spikes";
	}
}
