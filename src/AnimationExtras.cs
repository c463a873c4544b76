using UnityEngine;
using System.Collections;

/// <summary>
/// Advances queued animation states by real time, so they keep playing even when Time.timeScale is
/// zero.
/// </summary>
public class AnimationExtras : MonoBehaviour {
	private float lastRealTime;
	
	// Array with all the states:
	private ArrayList states = new ArrayList();
	
	// Plays animation only once, whenever you call this method.
	public void PlayOnce(AnimationState state) {
		states.Add(state);
	}
	
	void Update() {
		for(int i = 0; i < states.Count; ++i) {
			AnimationState state = (AnimationState)states[i];
			state.weight = 1f;
			state.enabled = true;
			// The first frame's step measures from zero, so it can be as long as the time since
			// startup.
			state.time = state.time + (Time.realtimeSinceStartup - lastRealTime);   
			
			// if animation has finished, remove from list
			if (state.time >= state.length) {
				states.RemoveAt(i--);
			}
		}
		lastRealTime = Time.realtimeSinceStartup;
	}
}
