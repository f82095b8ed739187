/*
 * Kills any "Player" or "PlayerWithSuperPowers" object that enters this trigger, leaving deadbody
 * in its place with the same position and rotation.
 */
using UnityEngine;

public class LaserScript : MonoBehaviour {

    public GameObject deadbody;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerWithSuperPowers")
        {
            Instantiate(deadbody, other.gameObject.transform.position, other.gameObject.transform.rotation);
            Destroy(other.gameObject);
        }
    }
}
