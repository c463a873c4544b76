/*
 * Pulls each rigidbody staying inside this trigger toward this object's position, once per physics
 * contact step.
 */
using UnityEngine;

public class Planet_Gravity : MonoBehaviour
{
    public float gravityMagnitude = 100.0f;

    private Vector3 vectorNormal;

    void OnTriggerStay(Collider other)
    {
        if (other.GetComponent<Rigidbody>() != null)
        {
            vectorNormal = transform.position - other.transform.position;
            // The offset is not normalised, so farther bodies get pulled harder.
            other.GetComponent<Rigidbody>().AddForce(vectorNormal * Time.deltaTime * gravityMagnitude);
        }
    }
}
