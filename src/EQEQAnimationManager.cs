/*
 * Plays one animation state at a time on real time, so it keeps advancing while Time.timeScale is
 * zero. Update measures the real frame delta. PlayAnimation resets a named state and starts it.
 * AnimationUpdate sets the state's normalized time from accumulated seconds. When the state ends,
 * it lets the PauseMenu on the same object switch again and sets timeScale back to 1 if the
 * state's name contains Out.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class EQEQAnimationManager : MonoBehaviour {
	private float _timeAtLastFrame = 0f;
    private float _timeAtCurrentFrame = 0f;
	private float deltaTime = 0f;
    private AnimationState _currState;
	private bool isPlaying = false;
    private float _accumTime;
    private PauseMenu _pauseMenu;

    void Start()
    {
        _pauseMenu = GetComponent<PauseMenu>();
    }

	void Update() {
        _timeAtCurrentFrame = Time.realtimeSinceStartup;
        deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
        _timeAtLastFrame = _timeAtCurrentFrame;

		if (isPlaying) {
			AnimationUpdate ();
		}
	}

	/// <summary>
	/// Handles the per-frame update of the accumulated time
	/// </summary>
	private void AnimationUpdate() {
        // Time since the state started playing.
		_accumTime = _accumTime + deltaTime;

        // Set the normalized time.
		_currState.normalizedTime = _accumTime / _currState.length;

		// Example: 0.3 s into a 1.2 s state gives a normalized time of 0.25; once 1.2 s has
		// passed, the state is finished and disabled.
		if (_accumTime >= _currState.length) {
            OnAnimationCompleted();
            _currState.enabled = false;
            isPlaying = false;
		}
	}

	/// <summary>
	/// Looks the state up by name on this object's Animation, so the name must match a clip there;
	/// it then plays once at full weight from the start.
	/// </summary>
	public void PlayAnimation(string suffix) {
		_accumTime = 0f;
        _currState = GetComponent<Animation>()[suffix];
		_currState.weight = 1.0f;
		_currState.blendMode = AnimationBlendMode.Blend;
        _currState.wrapMode = WrapMode.Once;
        _currState.normalizedTime = 0f;
		_currState.enabled = true;
        isPlaying = true;
    }
    internal void OnAnimationCompleted()
    {
        // Writes a PauseMenu field directly, so a PauseMenu must be on the same GameObject.
        _pauseMenu._canSwitch = true;
        if (_currState.name.Contains("Out"))
        {
            Time.timeScale = 1;
        }
    }
}
