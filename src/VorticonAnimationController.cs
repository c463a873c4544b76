/*
 * Plays the Vorticon's idle, move, jump, land and death clips on a legacy Animation component.
 * Each clip is either started directly or cross-faded, according to its own inspector setting.
 * Clips are played by name, so each one must be added to _animation under that name. An unassigned
 * clip makes its method throw when .name is read. Callers choose a facing by picking the Left or
 * Right method.
 */
using UnityEngine;

public class VorticonAnimationController : MonoBehaviour
{
    [SerializeField]
    private Animation _animation;

    [SerializeField]
    private AnimationClip _idleLeft;
    [SerializeField]
    private AnimationClip _idleRight;
    public AnimationClip _moveLeft;
    public AnimationClip _moveRight;
    [SerializeField]
    private AnimationClip _jumpLeft;
    [SerializeField]
    private AnimationClip _jumpRight;
    [SerializeField]
    private AnimationClip _landLeft;
    [SerializeField]
    private AnimationClip _landRight;
    [SerializeField]
    private AnimationClip _deathRight;

    /// <summary>
    /// Play switches straight to the clip and stops other clips on its layer; Crossfade blends in
    /// over the matching length field. Fields left unset default to Play.
    /// </summary>
    private enum AnimationTransitions { Play, Crossfade };
    [SerializeField]
    private AnimationTransitions _idleLeftTransition;
    [SerializeField]
    private AnimationTransitions _idleRightTransition;
    [SerializeField]
    private AnimationTransitions _moveLeftTransition;
    [SerializeField]
    private AnimationTransitions _moveRightTransition;
    [SerializeField]
    private AnimationTransitions _jumpLeftTransition;
    [SerializeField]
    private AnimationTransitions _jumpRightTransition;
    [SerializeField]
    private AnimationTransitions _landLeftTransition;
    [SerializeField]
    private AnimationTransitions _landRightTransition;
    [SerializeField]
    private AnimationTransitions _deathRightTransition;

    /// <summary>
    /// Seconds of blend for each clip, read only when that clip's transition is Crossfade.
    /// </summary>
    [SerializeField]
    private float _idleLeftCrossfadeLength;
    [SerializeField]
    private float _idleRightCrossfadeLength;
    [SerializeField]
    private float _moveLeftCrossfadeLength;
    [SerializeField]
    private float _moveRightCrossfadeLength;
    [SerializeField]
    private float _jumpLeftCrossfadeLength;
    [SerializeField]
    private float _jumpRightCrossfadeLength;
    [SerializeField]
    private float _landLeftCrossfadeLength;
    [SerializeField]
    private float _landRightCrossfadeLength;
    [SerializeField]
    private float _deathRightCrossfadeLength;

    /// <summary>
    /// Every Play method follows this pattern: the clip's own transition field chooses Play or
    /// CrossFade, and its own length field sets the fade.
    /// </summary>
    public void PlayIdleLeft()
    {
        if (_idleLeftTransition == AnimationTransitions.Play)
        {
            _animation.Play(_idleLeft.name);
        }
        else
        {
            _animation.CrossFade(_idleLeft.name, _idleLeftCrossfadeLength);
        }
    }

    /// <summary>
    /// Right idle has its own settings, so tuning the left idle leaves this one unchanged.
    /// </summary>
    public void PlayIdleRight()
    {
        if (_idleRightTransition == AnimationTransitions.Play)
        {
            _animation.Play(_idleRight.name);
        }
        else
        {
            _animation.CrossFade(_idleRight.name, _idleRightCrossfadeLength);
        }
    }

    /// <summary>
    /// _moveLeft is public, so other scripts can swap the clip this plays by name.
    /// </summary>
    public void PlayMoveLeft()
    {
        if (_moveLeftTransition == AnimationTransitions.Play)
        {
            _animation.Play(_moveLeft.name);
        }
        else
        {
            _animation.CrossFade(_moveLeft.name, _moveLeftCrossfadeLength);
        }
    }

    /// <summary>
    /// The same holds for _moveRight, whose current clip name is looked up on each call.
    /// </summary>
    public void PlayMoveRight()
    {
        if (_moveRightTransition == AnimationTransitions.Play)
        {
            _animation.Play(_moveRight.name);
        }
        else
        {
            _animation.CrossFade(_moveRight.name, _moveRightCrossfadeLength);
        }
    }

    /// <summary>
    /// With a Play transition, the jump cuts off a running move clip at once.
    /// </summary>
    public void PlayJumpLeft()
    {
        if (_jumpLeftTransition == AnimationTransitions.Play)
        {
            _animation.Play(_jumpLeft.name);
        }
        else
        {
            _animation.CrossFade(_jumpLeft.name, _jumpLeftCrossfadeLength);
        }
    }

    /// <summary>
    /// Right jump reads only its own transition and fade length.
    /// </summary>
    public void PlayJumpRight()
    {
        if (_jumpRightTransition == AnimationTransitions.Play)
        {
            _animation.Play(_jumpRight.name);
        }
        else
        {
            _animation.CrossFade(_jumpRight.name, _jumpRightCrossfadeLength);
        }
    }

    /// <summary>
    /// Each land method reads only its own side's clip and settings.
    /// </summary>
    public void PlayLandRight()
    {
        if (_landRightTransition == AnimationTransitions.Play)
        {
            _animation.Play(_landRight.name);
        }
        else
        {
            _animation.CrossFade(_landRight.name, _landRightCrossfadeLength);
        }
    }

    public void PlayLandLeft()
    {
        if (_landLeftTransition == AnimationTransitions.Play)
        {
            _animation.Play(_landLeft.name);
        }
        else
        {
            _animation.CrossFade(_landLeft.name, _landLeftCrossfadeLength);
        }
    }

    /// <summary>
    /// The only death clip; no left-facing one exists to call.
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
