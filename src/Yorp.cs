/*
 * Stuns the Yorp when the player touches it: the state machine's coroutines stop and the stun clip
 * plays. Once the clip's length has passed, control goes back to the state machine as state 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Yorp : MonoBehaviour
{
    [SerializeField]
    private BoxCollider _pushCollider;
    [SerializeField]
    private BoxCollider _stunCollider;
    private EnemyStateMachine _stateMachine;
    private AnimationController _animationController;

    // Start is called before the first frame update
    void Start()
    {
        _stateMachine = gameObject.GetComponent<EnemyStateMachine>();
        _animationController = _stateMachine._animationController;
    }

    public void CollidePlayer()
    {
        // Only the state machine's coroutines stop; WaitForStunEnd runs on this component, so it
        // is not cancelled.
        _stateMachine.StopAllCoroutines();
        _animationController.PlayStun();
        StartCoroutine(WaitForStunEnd());
    }

    IEnumerator WaitForStunEnd()
    {
        _stateMachine._horizontalInput = 0;
        // With both triggers off, neither one fires again until the clip ends.
        _stunCollider.enabled = false;
        _pushCollider.enabled = false;
        yield return new WaitForSeconds(_animationController.StunAnimLength);
        _pushCollider.enabled = true;
        _stunCollider.enabled = true;
        _stateMachine.GetNewState(0);
    }
}
