/*
 * Plays an object's intro, loop and outro clips on one Animation component, starting each at once
 * or crossfading into it, as chosen per clip in the inspector. The intro clip is public so a
 * caller can read its length and time the loop to start after it.
 */
using UnityEngine;
using Enums;

public class YorpHoloAnimationController : MonoBehaviour
{
    [SerializeField] private Animation _animation;
    public AnimationClip _intro;
    [SerializeField] private AnimationClip _loop;
    [SerializeField] private AnimationClip _outro;
    /// <summary>
    /// These fields take the nested enum at the end of this class, not the one in Enums, because
    /// the class's own type is found first.
    /// </summary>
    [SerializeField] private AnimationTransitions _introTransition;
    [SerializeField] private AnimationTransitions _loopTransition;
    [SerializeField] private AnimationTransitions _outroTransition;
    [SerializeField] private float _introCrossfadeLength;
    [SerializeField] private float _loopCrossfadeLength;
    [SerializeField] private float _outroCrossfadeLength;

    public void PlayIntro()
    {
        if(_introTransition == AnimationTransitions.Play)
        {
            _animation.Play(_intro.name);
        }
        else
        {
            // Blends from the clip now playing into the intro over _introCrossfadeLength seconds.
            _animation.CrossFade(_intro.name, _introCrossfadeLength);
        }
    }

    public void PlayLoop()
    {
        if (_loopTransition == AnimationTransitions.Play)
        {
            _animation.Play(_loop.name);
        }
        else
        {
            _animation.CrossFade(_loop.name, _loopCrossfadeLength);
        }
    }

    public void PlayOutro()
    {
        if (_outroTransition == AnimationTransitions.Play)
        {
            _animation.Play(_outro.name);
        }
        else
        {
            _animation.CrossFade(_outro.name, _outroCrossfadeLength);
        }
    }

    [SerializeField]
    private enum AnimationTransitions
    {
        /// <summary>
        /// Play is 0, so a transition field never set in the inspector starts its clip at once.
        /// </summary>
        Play,
        Crossfade
    }
}
