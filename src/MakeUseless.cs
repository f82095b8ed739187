/*
 * Replaces this object with uslessObj, at the same position and rotation, when it touches an
 * object tagged "Useless".
 */
using UnityEngine;

public class MakeUseless : MonoBehaviour {
    public GameObject uslessObj;

    void OnTriggerEnter (Collider other)
	
	{

        if (other.gameObject.tag == "Useless") {
            Instantiate(uslessObj, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
	}
}
