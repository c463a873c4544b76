/*
 * Plays a Yorp's idle, run, stun and death clips on a legacy Animation component. Each clip is
 * either started directly or cross-faded, according to its own inspector transition and fade
 * length. Clips are looked up by name, so each must be added to _animation. An unassigned clip
 * throws when its name is read.
 */
using UnityEngine;

public class YorpAnimationController : MonoBehaviour
{
    [SerializeField]
    private Animation _animation;

    [SerializeField]
    private AnimationClip _idle;
    [SerializeField]
    private AnimationClip _runLeft;
    [SerializeField]
    private AnimationClip _runRight;
    [SerializeField]
    private AnimationClip _stun;
    [SerializeField]
    private AnimationClip _deathLeft;
    [SerializeField]
    private AnimationClip _deathRight;

    /// <summary>
    /// Crossfade blends over the matching length field, while Play cuts straight over and stops
    /// other clips on the layer; unset fields default to Play.
    /// </summary>
    private enum AnimationTransitions { Play, Crossfade };
    [SerializeField]
    private AnimationTransitions _idleTransition;
    [SerializeField]
    private AnimationTransitions _runLeftTransition;
    [SerializeField]
    private AnimationTransitions _runRightTransition;
    [SerializeField]
    private AnimationTransitions _stunTransition;
    [SerializeField]
    private AnimationTransitions _deathLeftTransition;
    [SerializeField]
    private AnimationTransitions _deathRightTransition;

    /// <summary>
    /// Seconds of blend, used only when that clip's transition is Crossfade.
    /// </summary>
    [SerializeField]
    private float _idleCrossfadeLength;
    [SerializeField]
    private float _runLeftCrossfadeLength;
    [SerializeField]
    private float _runRightCrossfadeLength;
    [SerializeField]
    private float _stunCrossfadeLength;
    [SerializeField]
    private float _deathLeftCrossfadeLength;
    [SerializeField]
    private float _deathRightCrossfadeLength;

    /// <summary>
    /// Idle uses one clip for both facings, unlike run and death.
    /// </summary>
    public void PlayIdle()
    {
        if (_idleTransition == AnimationTransitions.Play)
        {
            _animation.Play(_idle.name);
        }
        else
        {
            _animation.CrossFade(_idle.name, _idleCrossfadeLength);
        }
    }

    /// <summary>
    /// Left and right runs have separate clips and settings.
    /// </summary>
    public void PlayRunLeft()
    {
        if (_runLeftTransition == AnimationTransitions.Play)
        {
            _animation.Play(_runLeft.name);
        }
        else
        {
            _animation.CrossFade(_runLeft.name, _runLeftCrossfadeLength);
        }
    }

    public void PlayRunRight()
    {
        if (_runRightTransition == AnimationTransitions.Play)
        {
            _animation.Play(_runRight.name);
        }
        else
        {
            _animation.CrossFade(_runRight.name, _runRightCrossfadeLength);
        }
    }

    /// <summary>
    /// Stun uses one clip whatever the facing.
    /// </summary>
    public void PlayStun()
    {
        if (_stunTransition == AnimationTransitions.Play)
        {
            _animation.Play(_stun.name);
        }
        else
        {
            _animation.CrossFade(_stun.name, _stunCrossfadeLength);
        }
    }

    /// <summary>
    /// Death clips are split by side, like the runs.
    /// </summary>
    public void PlayDeathLeft()
    {
        if (_deathLeftTransition == AnimationTransitions.Play)
        {
            _animation.Play(_deathLeft.name);
        }
        else
        {
            _animation.CrossFade(_deathLeft.name, _deathLeftCrossfadeLength);
        }
    }

    /// <summary>
    /// Right death reads only right-side fields.
    /// </summary>
    public void PlayDeathRight()
    {
        if (_deathRightTransition == AnimationTransitions.Play)
        {
            _animation.Play(_deathRight.name);
        }
        else
        {
            _animation.CrossFade(_deathRight.name, _deathRightCrossfadeLength);
        }
    }
}
