/*
 * Turns its transform each frame by the serialized rotationVector.
 */
using UnityEngine;

namespace Kakera
{
    public class Rotator : MonoBehaviour
    {
        [SerializeField]
        Vector3 rotationVector;

	    void Update () 
        {
            // Scaling by deltaTime makes rotationVector a rate in degrees per second, not per
            // frame.
            this.transform.Rotate(rotationVector * Time.deltaTime);
	    }
    }
}
