/*
 * Calls CollideSolid on the assigned EnemyStateMachine whenever a collider tagged Solid enters
 * this trigger.
 */
using UnityEngine;

public class SolidDetector : MonoBehaviour
{
    [SerializeField]
    private EnemyStateMachine _stateMachine;

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Solid")
        {
            _stateMachine.CollideSolid();
        }
    }
}
