/*
 * Destroys every object that enters this trigger, except one tagged "PlayerWithSuperPowers". When
 * destroyself is set, it also removes itself seven seconds after starting.
 */
using UnityEngine;
using System.Collections;

public class DestroyOther : MonoBehaviour
{
    public bool destroyself;

	// Use this for initialization
	void Start () {
	    if (destroyself)
        {
            StartCoroutine(Wait());
        }
	}
	void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag != "PlayerWithSuperPowers") {
			Destroy(other.gameObject);
			
        }
	}


    IEnumerator Wait() {
		yield return new WaitForSeconds(7.0f);
		Destroy(this.gameObject);

	}
}
