using UnityEngine;

namespace ZenraVel
{
    public class Rotate : MonoBehaviour
    { //Script that rotates an Object
        public int x = 5;
        public int y = 3;
        public int z = 5;

        /// <summary>
        /// Turns x, y and z degrees per second about the object's own x, y and z axes.
        /// </summary>
        public void Update()
        { // rotates the Object
            transform.Rotate(Vector3.right, x * Time.deltaTime);
            transform.Rotate(Vector3.up, y * Time.deltaTime);
            transform.Rotate(Vector3.forward, z * Time.deltaTime);
        }
    }
}
