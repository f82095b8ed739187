using UnityEngine;

namespace ZenraVel
{
    public class Rotate : MonoBehaviour
    { //Script that rotates an Object
        public int x = 5;
        public int y = 3;
        public int z = 5;

        /// <summary>
        /// Net spin about the vertical axis is (y - z) degrees per second, so the defaults give -2.
        /// </summary>
        public void Update()
        { // rotates the Object
            transform.Rotate(Vector3.right, x * Time.deltaTime);
            transform.Rotate(Vector3.up, y * Time.deltaTime);
            transform.Rotate(Vector3.down, z * Time.deltaTime);
        }
    }
}
