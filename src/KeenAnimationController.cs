using UnityEngine;

/// <summary>
/// Plays the map player's run and idle clips, either cutting straight to each or crossfading, as set
/// per clip.
/// </summary>
public class KeenAnimationController : MonoBehaviour
{
    [SerializeField]
    private Animation _animation;

    [SerializeField]
    private AnimationClip _idle;
    [SerializeField]
    private AnimationClip _run;

    private enum AnimationTransitions { Play, Crossfade };
    [SerializeField]
    private AnimationTransitions _idleTransition;
    [SerializeField]
    private AnimationTransitions _runTransition;

    [SerializeField]
    private float _idleCrossfadeLength;
    [SerializeField]
    private float _runCrossfadeLength;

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

    public void PlayRun()
    {
        if (_runTransition == AnimationTransitions.Play)
        {
            _animation.Play(_run.name);
        }
        else
        {
            _animation.CrossFade(_run.name, _runCrossfadeLength);
        }
    }
}
