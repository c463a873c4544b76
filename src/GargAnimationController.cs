/*
 * Plays the Garg's clips on a legacy Animation component, one method per clip. Each method checks
 * that clip's own transition setting. It either starts the clip at once with Play or blends into
 * it with CrossFade over that clip's fade length. Clips are started by name, so each one must be
 * added to _animation.
 */
using UnityEngine;

public class GargAnimationController : MonoBehaviour {

    [SerializeField]
    private Animation _animation;

    [SerializeField]
    private AnimationClip _idle, _runLeft, _runRight, _chargeLeft, _chargeRight, _eatLeft, _eatRight, _deathRight;

    /// <summary>
    /// Each fade length is used only when the matching transition is Crossfade; with Play it is
    /// ignored.
    /// </summary>
    [SerializeField]
    private float _idleCrossfadeLength, _runLeftCrossfadeLength, _runRightCrossfadeLength, _chargeLeftCrossfadeLength, _chargeRightCrossfadeLength, _eatLeftCrossfadeLength, _eatRightCrossfadeLength, _deathRightCrossfadeLength;

    [SerializeField] 
    private AnimationTransitions _idleTransition, _runLeftTransition, _runRightTransition, _chargeLeftTransition, _chargeRightTransition, _chargeTransition, _eatLeftTranisition, _eatRightTranisition, _deathRightTransition;

    /// <summary>
    /// Serialized per clip, so the choice between an instant switch and a blend is made in the
    /// Inspector rather than in code.
    /// </summary>
    [SerializeField]
    private enum AnimationTransitions
    {
        Play,
        Crossfade
    }

    public void PlayIdle()
    {
        // For example, with _idleTransition set to Crossfade and _idleCrossfadeLength at 0.3, the
        // idle clip fades in over 0.3 seconds while the playing clip fades out.
        if (_idleTransition == AnimationTransitions.Play) _animation.Play(_idle.name);

        else _animation.CrossFade(_idle.name, _idleCrossfadeLength);
    }

    public void PlayRunLeft()
    {
        if (_runLeftTransition == AnimationTransitions.Play) _animation.Play(_runLeft.name);

        else _animation.CrossFade(_runLeft.name, _runLeftCrossfadeLength);
    }


    public void PlayRunRight()
    {
        if (_runRightTransition == AnimationTransitions.Play) _animation.Play(_runRight.name);

        else _animation.CrossFade(_runRight.name, _runRightCrossfadeLength);
    }

    public void PlayChargeLeft()
    {
        if (_chargeLeftTransition == AnimationTransitions.Play) _animation.Play(_chargeLeft.name);

        else _animation.CrossFade(_chargeLeft.name, _chargeLeftCrossfadeLength);
    }

    public void PlayChargeRight()
    {
        if (_chargeRightTransition == AnimationTransitions.Play) _animation.Play(_chargeRight.name);

        else _animation.CrossFade(_chargeRight.name, _chargeRightCrossfadeLength);
    }


    public void PlayEatRight()
    {
        if (_eatRightTranisition == AnimationTransitions.Play) _animation.Play(_eatRight.name);

        else _animation.CrossFade(_eatRight.name, _eatRightCrossfadeLength);
    }

    public void PlayEatLeft()
    {
        if (_eatLeftTranisition == AnimationTransitions.Play) _animation.Play(_eatLeft.name);

        else _animation.CrossFade(_eatLeft.name, _eatLeftCrossfadeLength);
    }

    /// <summary>
    /// Death has only a right-facing clip, so this is the one death method.
    /// </summary>
    public void PlayDeathRight()
    {
        if (_deathRightTransition == AnimationTransitions.Play) _animation.Play(_deathRight.name);

        else _animation.CrossFade(_deathRight.name, _deathRightCrossfadeLength);
    }
}
