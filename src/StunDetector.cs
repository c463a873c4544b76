/*
 * Calls the assigned Yorp's CollidePlayer whenever a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class StunDetector : MonoBehaviour
{
    [SerializeField]
    private Yorp _yorp;

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            _yorp.CollidePlayer();
        }
    }
}
