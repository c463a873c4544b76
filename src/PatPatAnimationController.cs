/*
 * Plays one of six clips on a single Animation component, each through its own public method. For
 * each clip the inspector chooses whether it starts with Play or with CrossFade over its own fade
 * length, so each method reads only its clip, its transition setting and its fade length. Callers
 * also read the public clips' lengths to time how long to wait before acting. A new clip can be
 * started before the current one has finished.
 */
using UnityEngine;

public class PatPatAnimationController : MonoBehaviour
{
    // Instead of switching until animations are completely finished, play can be called before the initial animation has finished, the animation controller should be able to handle this

    // Variables to identify which type of transition should be used

    [SerializeField]
    private enum AnimationTransitions
    {
        /// <summary>
        /// Starts the clip at once and cuts off what was playing, so the matching fade length is
        /// ignored.
        /// </summary>
        Play,
        /// <summary>
        /// Blends from the current clip over the matching fade length, in seconds.
        /// </summary>
        Crossfade,
    }

    [SerializeField] private Animation _animation;

    [SerializeField] private AnimationClip _idle;

    public AnimationClip _clear1;

    public AnimationClip _clear2;

    public AnimationClip _eatUp;

    public AnimationClip _eatLeft;

    public AnimationClip _eatRight;

    [SerializeField] private AnimationTransitions _idleTransition;

    [SerializeField] private AnimationTransitions _clear1Transition;

    [SerializeField] private AnimationTransitions _clear2Transition;

    [SerializeField] private AnimationTransitions _eatUpTransition;

    [SerializeField] private AnimationTransitions _eatLeftTransition;

    [SerializeField] private AnimationTransitions _eatRightTransition;

    // Animation crossfade length variables

    [SerializeField] private float _idleCrossfadeLength;

    [SerializeField] private float _clear1CrossfadeLength;

    [SerializeField] private float _clear2CrossfadeLength;

    [SerializeField] private float _eatUpCrossfadeLength;

    [SerializeField] private float _eatLeftCrossfadeLength;

    [SerializeField] private float _eatRightCrossfadeLength;

    // Methods to switch the animation

    public void PlayIdle()
    {
        if (_idleTransition == AnimationTransitions.Play)
        {
            // The clip is looked up by name, so it must be added to this Animation component under
            // that name.
            _animation.Play(_idle.name);
        }
        else
        {
            // Every value other than Play falls through to the blend.
            _animation.CrossFade(_idle.name, _idleCrossfadeLength);
        }
    }

    public void PlayClear1()
    {
        if (_clear1Transition == AnimationTransitions.Play)
        {
            _animation.Play(_clear1.name);
        }
        else
        {
            _animation.CrossFade(_clear1.name, _clear1CrossfadeLength);
        }
    }

    public void PlayClear2()
    {
        if (_clear2Transition == AnimationTransitions.Play)
        {
            _animation.Play(_clear2.name);
        }
        else
        {
            _animation.CrossFade(_clear2.name, _clear2CrossfadeLength);
        }
    }

    public void PlayEatUp()
    {
        if (_eatUpTransition == AnimationTransitions.Play)
        {
            _animation.Play(_eatUp.name);
        }
        else
        {
            _animation.CrossFade(_eatUp.name, _eatUpCrossfadeLength);
        }
    }

    public void PlayEatLeft()
    {
        if (_eatLeftTransition == AnimationTransitions.Play)
        {
            _animation.Play(_eatLeft.name);
        }
        else
        {
            _animation.CrossFade(_eatLeft.name, _eatLeftCrossfadeLength);
        }
    }

    public void PlayEatRight()
    {
        if (_eatRightTransition == AnimationTransitions.Play)
        {
            // The eat and clear methods follow the same pattern as idle, with their own setting
            // and length.
            _animation.Play(_eatRight.name);
        }
        else
        {
            _animation.CrossFade(_eatRight.name, _eatRightCrossfadeLength);
        }
    }
}
