/*
 * Drives a Garg's two attack reactions by writing into its EnemyStateMachine. ChargeAtPlayer sets
 * direction and speed and plays the charge clip. EatPlayer halts the Garg, plays the eat clip and,
 * once that clip's length has passed, costs the player a life and returns to the map. Start must
 * run before either call, because it fetches the state machine and animation controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Garg : MonoBehaviour {

    [SerializeField]
    private float _animChargeSpeed = 1.0f;

    [SerializeField]
    private float _chargeSpeed;

    private EnemyStateMachine _stateMachine;
    private AnimationController _animationController;

    // Use this for initialization
    void Start ()
    {
        _stateMachine = gameObject.GetComponent<EnemyStateMachine>();
        _animationController = _stateMachine._animationController;
        _animationController.ChargeAnimSpeed(_animChargeSpeed);
    }

    public void EatPlayer(bool left)
    {
        _stateMachine.StopAllCoroutines();

        _animationController.Stop();

        if (left) _animationController.PlayEatLeft();

        else _animationController.PlayEatRight();

        // Zero horizontal input holds the Garg in place while the eat clip plays.
        _stateMachine._horizontalInput = 0;

        //keen dies
        StartCoroutine(WaitForAnimationEnd(_animationController.EatAnimLength));
    }

    public void ChargeAtPlayer(bool left)
    {       
            _stateMachine.StopAllCoroutines();
            _animationController.Stop();
 
            //charge animation and set input for movement

            if (left)
            {
                _animationController.PlayChargeLeft();
                _stateMachine._horizontalInput = -1.0f;
            }
            else
            {
                _animationController.PlayChargeRight();
                _stateMachine._horizontalInput = 1.0f;
            }

            // Input of -1 or 1 gives the direction; _chargeSpeed replaces the state machine's
            // speed for the charge.
            _stateMachine._speed = _chargeSpeed;       
    }


    /// <summary>
    /// Waits for the eat clip's length, so the life is taken only after the clip has played.
    /// </summary>
    IEnumerator WaitForAnimationEnd(float seconds)
    {     
        yield return new WaitForSeconds(seconds);
        _animationController.PlayIdleLeft();

        //keen dies, back to map
        GameManager.Instance.UpdateLives(-1);
        GameManager.Instance.ReturnToMap();

    }


}
