/*
 * Drives a pressure button from trigger contacts: OnTriggerStay presses it for a set of tags,
 * OnTriggerExit releases it, and a PlayerDead entering also releases it. Pressing and releasing
 * each act on up to four target objects, either toggling their active state or setting their
 * Animator "Anim" integer, with the appear, Animated and InverseAnimated flags choosing which. The
 * yellow variant instead only animates itself and sets the canvas flag that blocks player
 * switching. A pick-up button also starts a timed coroutine that swaps every Player and UpPicker
 * object for fresh prefab instances, with canPickUpChange keeping one swap pending at a time.
 */
using UnityEngine;
using System.Collections;

public class Button : MonoBehaviour {


	/// <summary>
	/// Animator that press and release write to, with "Anim" 1 on press and 0 on release.
	/// </summary>
	public Animator anim;
	/// <summary>
	/// Up to four targets; each is skipped wherever it is null, so any of them may be left
	/// unassigned.
	/// </summary>
	public GameObject otherObject;
	public GameObject otherObject1;
	public GameObject otherObject2;
	public GameObject otherObject3;
	/// <summary>
	/// When set, targets are driven through their Animator "Anim" value instead of SetActive, and
	/// appear is then ignored.
	/// </summary>
	public bool Animated;
	/// <summary>
	/// Flips the animated mapping: press writes 0 and release writes 1, and Start writes 1 so
	/// targets begin in the released state.
	/// </summary>
	public bool InverseAnimated;
	/// <summary>
	/// Lets the press sound play once per contact; cleared after playing in OnTriggerStay and set
	/// again on exit, on a PlayerDead entry and on a yellow Player entry.
	/// </summary>
	public bool playAudio=true;
	public bool isPickUpButton;
	/// <summary>
	/// With Animated off, true makes targets appear on press and vanish on release; false does the
	/// reverse.
	/// </summary>
	public bool appear=true;
	public GameObject playerObj;
	public GameObject pickUpObjects;
	/// <summary>
	/// Marks that the current swap has already made one playable player.
	/// </summary>
	private bool spawnedFirst;
	public bool isYellowButton;
	/// <summary>
	/// Keeps a second swap coroutine from starting while one is waiting; set back to true at the
	/// end of waitAndChange.
	/// </summary>
	private bool canPickUpChange=true;
		

	
	void Start(){
		if(InverseAnimated){
			if(otherObject!=null){
				otherObject.GetComponent<Animator>().SetInteger("Anim",1);
			}
			if(otherObject1!=null){
				otherObject1.GetComponent<Animator>().SetInteger("Anim",1);
			}
			if(otherObject2!=null){
				otherObject2.GetComponent<Animator>().SetInteger("Anim",1);
			}
			if(otherObject3!=null){
				otherObject3.GetComponent<Animator>().SetInteger("Anim",1);
			}
		}
	}




	void OnTriggerEnter (Collider collider ){

		// A Player stepping on a yellow button sets ChangeSwitchPlayer, which makes
		// CanvasScriptMine.SwitchPlayer do nothing; nothing here clears it.
		if(isYellowButton){
			if(collider.gameObject.tag=="Player"){
				GameObject.FindGameObjectWithTag("Canvas").GetComponent<CanvasScriptMine>().ChangeSwitchPlayer=true;
				playAudio=true;
				GetComponent<AudioSource>().Play();
				anim.SetInteger("Anim",0);
			}
		}
	// A PlayerDead entering runs the same release mapping as OnTriggerExit, on yellow and ordinary
	// buttons alike, and plays the sound.
	if(collider.gameObject.tag=="PlayerDead"){
		playAudio=true;
		anim.SetInteger("Anim",0);
			if(!appear && !Animated){
				if(otherObject!=null){
					otherObject.SetActive(true);
				}
				if(otherObject1!=null){
					otherObject1.SetActive(true);
				}
				if(otherObject2!=null){
					otherObject2.SetActive(true);
				}
				if(otherObject3!=null){
					otherObject3.SetActive(true);
				}
			}else{
				if(!Animated){
					if(otherObject!=null){
						otherObject.SetActive(false);
					}
					if(otherObject1!=null){
						otherObject1.SetActive(false);
					}
					if(otherObject2!=null){
						otherObject2.SetActive(false);
					}
					if(otherObject3!=null){
						otherObject3.SetActive(false);
					}
				}else{
					if(!InverseAnimated){
						if(otherObject!=null){
							otherObject.GetComponent<Animator>().SetInteger("Anim",0);
						}
						if(otherObject1!=null){
							otherObject1.GetComponent<Animator>().SetInteger("Anim",0);
						}
						if(otherObject2!=null){
							otherObject2.GetComponent<Animator>().SetInteger("Anim",0);
						}
						if(otherObject3!=null){
							otherObject3.GetComponent<Animator>().SetInteger("Anim",0);
						}
					}else{
						if(otherObject!=null){
							otherObject.GetComponent<Animator>().SetInteger("Anim",1);
						}
						if(otherObject1!=null){
							otherObject1.GetComponent<Animator>().SetInteger("Anim",1);
						}
						if(otherObject2!=null){
							otherObject2.GetComponent<Animator>().SetInteger("Anim",1);
						}
						if(otherObject3!=null){
							otherObject3.GetComponent<Animator>().SetInteger("Anim",1);
						}
					}
				}
			}
			GetComponent<AudioSource>().Play();
	}
}


	/// <summary>
	/// Runs every physics step while a collider stays inside, so the press is reapplied
	/// continuously; the mapping below mirrors the release in OnTriggerExit.
	/// </summary>
	void OnTriggerStay(Collider collider){
	if(!isYellowButton){
		if(collider.gameObject.tag=="Player" || collider.gameObject.tag=="PlayerWithSuperPowers" || collider.gameObject.tag=="Brocken" || collider.gameObject.tag=="DynamicParticle" || collider.gameObject.tag=="Feder" || collider.gameObject.tag=="PlayerToKill" || collider.gameObject.tag=="UpPicker"){
		anim.SetInteger("Anim",1);
			// Puts every UpPicker's Animator into state 1 and schedules the swap; canPickUpChange
			// stops repeated Stay calls from starting more coroutines during the three-second
			// wait.
			if(isPickUpButton && canPickUpChange){
				GameObject[] upPickers=GameObject.FindGameObjectsWithTag("UpPicker");
				foreach(GameObject upPicker in upPickers){
					upPicker.GetComponent<Animator>().SetInteger("Anim",1);
				}
				canPickUpChange=false;
				StartCoroutine(waitAndChange());
			}
			if(appear && !Animated){
				if(otherObject!=null){
					otherObject.SetActive(true);
				}
				if(otherObject1!=null){
					otherObject1.SetActive(true);
				}
				if(otherObject2!=null){
					otherObject2.SetActive(true);
				}
				if(otherObject3!=null){
					otherObject3.SetActive(true);
				}
			}else{
				if(!Animated){
					if(otherObject!=null){
						otherObject.SetActive(false);
					}
					if(otherObject1!=null){
						otherObject1.SetActive(false);
					}
					if(otherObject2!=null){
						otherObject2.SetActive(false);
					}
					if(otherObject3!=null){
						otherObject3.SetActive(false);
					}
				}else{
					// Example with InverseAnimated: Start set 1, the press writes 0 here, and the
					// release writes 1 again in OnTriggerExit.
					if(InverseAnimated){
						if(otherObject!=null){
							otherObject.GetComponent<Animator>().SetInteger("Anim",0);
						}
						if(otherObject1!=null){
							otherObject1.GetComponent<Animator>().SetInteger("Anim",0);
						}
						if(otherObject2!=null){
							otherObject2.GetComponent<Animator>().SetInteger("Anim",0);
						}
						if(otherObject3!=null){
							otherObject3.GetComponent<Animator>().SetInteger("Anim",0);
						}
					}else{
						if(otherObject!=null){
							otherObject.GetComponent<Animator>().SetInteger("Anim",1);
						}
						if(otherObject1!=null){
							otherObject1.GetComponent<Animator>().SetInteger("Anim",1);
						}
						if(otherObject2!=null){
							otherObject2.GetComponent<Animator>().SetInteger("Anim",1);
						}
						if(otherObject3!=null){
							otherObject3.GetComponent<Animator>().SetInteger("Anim",1);
						}
					}
				}
			}
			// DynamicParticle contacts press the button silently and on exit neither sound nor
			// re-arm playAudio, so a stream of particles cannot retrigger the sound.
			if(playAudio && collider.gameObject.tag!="DynamicParticle"){
				GetComponent<AudioSource>().Play();
				playAudio=false;
			}
		}
	}else{
		// Yellow buttons accept the same tags but animate only their own Animator, fetched with
		// GetComponent rather than the anim field.
		if(collider.gameObject.tag=="Player" || collider.gameObject.tag=="PlayerWithSuperPowers" || collider.gameObject.tag=="Brocken" || collider.gameObject.tag=="DynamicParticle" || collider.gameObject.tag=="Feder" || collider.gameObject.tag=="PlayerToKill" || collider.gameObject.tag=="UpPicker"){
			GetComponent<Animator>().SetInteger("Anim",1);
			if(playAudio && collider.gameObject.tag!="DynamicParticle"){
				GetComponent<AudioSource>().Play();
				playAudio=false;
			}
		}
	}
	}
	
	/// <summary>
	/// Releases on each qualifying exit even if another qualifying collider is still inside; that
	/// collider's next OnTriggerStay presses it again.
	/// </summary>
	void OnTriggerExit(Collider collider){
	if(!isYellowButton){
		if(collider.gameObject.tag=="UpPicker" || collider.gameObject.tag=="Player" || collider.gameObject.tag=="PlayerWithSuperPowers" || collider.gameObject.tag=="DynamicParticle" || collider.gameObject.tag=="Brocken" || collider.gameObject.tag=="Feder" || collider.gameObject.tag=="PlayerToKill"){
			if(collider.gameObject.tag!="DynamicParticle"){
				playAudio=true;
			}
		anim.SetInteger("Anim",0);
			if(!appear && !Animated){
				if(otherObject!=null){
					otherObject.SetActive(true);
				}
				if(otherObject1!=null){
					otherObject1.SetActive(true);
				}
				if(otherObject2!=null){
					otherObject2.SetActive(true);
				}
				if(otherObject3!=null){
					otherObject3.SetActive(true);
				}
			}else{
				if(!Animated){
					if(otherObject!=null){
						otherObject.SetActive(false);
					}
					if(otherObject1!=null){
						otherObject1.SetActive(false);
					}
					if(otherObject2!=null){
						otherObject2.SetActive(false);
					}
					if(otherObject3!=null){
						otherObject3.SetActive(false);
					}
				}else{
					if(!InverseAnimated){
						if(otherObject!=null){
							otherObject.GetComponent<Animator>().SetInteger("Anim",0);
						}
						if(otherObject1!=null){
							otherObject1.GetComponent<Animator>().SetInteger("Anim",0);
						}
						if(otherObject2!=null){
							otherObject2.GetComponent<Animator>().SetInteger("Anim",0);
						}
						if(otherObject3!=null){
							otherObject3.GetComponent<Animator>().SetInteger("Anim",0);
						}
					}else{
						if(otherObject!=null){
							otherObject.GetComponent<Animator>().SetInteger("Anim",1);
						}
						if(otherObject1!=null){
							otherObject1.GetComponent<Animator>().SetInteger("Anim",1);
						}
						if(otherObject2!=null){
							otherObject2.GetComponent<Animator>().SetInteger("Anim",1);
						}
						if(otherObject3!=null){
							otherObject3.GetComponent<Animator>().SetInteger("Anim",1);
						}
					}
				}
			}
			if(collider.gameObject.tag!="DynamicParticle"){
				GetComponent<AudioSource>().Play();
			}
		}
	}else{
		// This list leaves out DynamicParticle, so particles leaving a yellow button neither sound
		// nor release it.
		if(collider.gameObject.tag=="UpPicker" || collider.gameObject.tag=="Player" || collider.gameObject.tag=="PlayerWithSuperPowers" || collider.gameObject.tag=="Brocken" || collider.gameObject.tag=="Feder" || collider.gameObject.tag=="PlayerToKill"){
			GetComponent<AudioSource>().Play();
			playAudio=true;
			anim.SetInteger("Anim",0);
		}
	}
	}


	/// <summary>
	/// Waits three seconds, then looks objects up afresh, so only those present at that moment are
	/// swapped: each Player becomes a pickUpObjects instance and each UpPicker a playerObj instance
	/// at the same position and rotation. Reading temp after Destroy works because Unity defers
	/// destruction to the end of the frame. Example: with two UpPickers, the first new player gets
	/// CanBePlayed true and the second false.
	/// </summary>
	IEnumerator waitAndChange(){
		spawnedFirst=false;
		yield return new WaitForSeconds(3f);
		GameObject[] players=GameObject.FindGameObjectsWithTag("Player");
		GameObject[] upPickers=GameObject.FindGameObjectsWithTag("UpPicker");
		foreach (GameObject player in players) {
			Transform temp=player.transform;
			Destroy (player);
			Instantiate(pickUpObjects,temp.position,temp.rotation);
		}
		foreach (GameObject upPicker in upPickers) {
			Transform temp=upPicker.transform;
			Destroy (upPicker);
			GameObject newObj= Instantiate(playerObj,temp.position,temp.rotation) as GameObject;
			if(spawnedFirst){
				newObj.GetComponent<PlayerMove>().CanBePlayed=false;
			}else{
				newObj.GetComponent<PlayerMove>().CanBePlayed=true;
				spawnedFirst=true;
			}
		}
		canPickUpChange=true;
	}
}
