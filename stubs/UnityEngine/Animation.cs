// Stand-in for the Unity engine (not Unity itself): legacy Animation clips and states, and an Animator that
// runs the host's states and their StateMachineBehaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }
	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

	public class AnimationEvent
	{
		public string functionName;
		public string stringParameter = "";
		public float time;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		internal readonly List<AnimationEvent> _events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { _events.Add(evt); }
	}

	public class AnimationState
	{
		internal Animation _owner;
		internal AnimationClip _clip;
		internal string _name;
		internal float _fadeTo, _fadeSpeed;

		public string name => _name;
		public AnimationClip clip => _clip;
		public float speed = 1, time, weight;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public float length => _clip.length;
		public float normalizedTime { get { return time / length; } set { time = value * length; } }

		// Advances the state, fades its weight, and sends the clip's events that it passes.
		internal void Step(float deltaTime)
		{
			if (_fadeSpeed > 0) {
				weight += Mathf.Clamp(_fadeTo - weight, -_fadeSpeed * deltaTime, _fadeSpeed * deltaTime);
				if (weight == _fadeTo) {
					_fadeSpeed = 0;
					enabled = _fadeTo > 0;
					if (!enabled) return;
				}
			}
			float from = time;
			time += deltaTime * speed;
			if (time < length) {
				Fire(from, time);
				return;
			}
			Fire(from, length);
			if (wrapMode == WrapMode.Loop && length > 0) {
				time %= length;
				Fire(0, time);
			} else if (wrapMode == WrapMode.ClampForever) {
				time = length;
			} else {
				enabled = false;
				time = 0;
			}
		}

		private void Fire(float from, float to)
		{
			foreach (AnimationEvent evt in _clip._events.ToArray()) {
				if (evt.time > from && evt.time <= to) _owner.gameObject.SendMessage(evt.functionName, evt.stringParameter);
			}
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> _states = new List<AnimationState>();

		internal override void OnCloned()
		{
			_states = _states.Select(s => new AnimationState { _owner = this, _clip = s._clip, _name = s._name, speed = s.speed, wrapMode = s.wrapMode }).ToList();
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			_states.Add(new AnimationState { _owner = this, _clip = clip, _name = newName, wrapMode = clip.wrapMode });
		}

		public AnimationState this[string name] => _states.FirstOrDefault(s => s.name == name);
		public IEnumerator GetEnumerator() => _states.GetEnumerator();
		public bool IsPlaying(string name) => this[name]?.enabled == true;

		// Stops the other states; a state already playing is not rewound.
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null) return false;
			foreach (AnimationState other in _states.Where(s => s != state)) {
				other.enabled = false;
				other.weight = 0;
			}
			if (!state.enabled) state.time = 0;
			state.enabled = true;
			state.weight = 1;
			state._fadeSpeed = 0;
			return true;
		}

		// Fades this state in and the others out over fadeLength seconds.
		public void CrossFade(string name, float fadeLength)
		{
			AnimationState state = this[name];
			if (state == null) return;
			if (fadeLength <= 0) {
				Play(name);
				return;
			}
			foreach (AnimationState s in _states.Where(s => s.enabled)) {
				s._fadeTo = 0;
				s._fadeSpeed = 1 / fadeLength;
			}
			if (!state.enabled) {
				state.time = 0;
				state.weight = 0;
				state.enabled = true;
			}
			state._fadeTo = 1;
			state._fadeSpeed = 1 / fadeLength;
		}

		public void Stop()
		{
			foreach (AnimationState state in _states) {
				state.enabled = false;
				state.time = 0;
				state.weight = 0;
			}
		}

		internal void Step(float deltaTime)
		{
			foreach (AnimationState state in _states.ToArray()) if (state.enabled) state.Step(deltaTime);
		}
	}

	public struct AnimatorStateInfo
	{
		internal string _name;
		public float normalizedTime;
		public bool IsName(string name) => _name == name;
	}

	public class ScriptableObject : Object { }

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		private class State
		{
			public string name;
			public float length;
			public StateMachineBehaviour[] behaviours;
		}

		private Dictionary<string, State> _triggers = new Dictionary<string, State>();
		private State _current;
		private float _time;
		private string _trigger;
		public AnimatorUpdateMode updateMode;

		// Stand-in only: the host's state machine, a state entered by a trigger.
		public void AddState(string trigger, string stateName, float length, params StateMachineBehaviour[] behaviours)
		{
			_triggers[trigger] = new State { name = stateName, length = length, behaviours = behaviours };
		}

		// The state changes on the Animator's next update, after the scripts' Update.
		public void SetTrigger(string name) { _trigger = name; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { _name = _current?.name, normalizedTime = _current == null ? 0 : _time / _current.length };

		internal override void OnCloned() { _current = null; _trigger = null; }

		internal void Step()
		{
			if (_trigger != null && _triggers.TryGetValue(_trigger, out State next)) {
				_trigger = null;
				if (_current != null) foreach (StateMachineBehaviour b in _current.behaviours) b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
				_current = next;
				_time = 0;
				foreach (StateMachineBehaviour b in next.behaviours) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
			} else if (_current != null) {
				_time += updateMode == AnimatorUpdateMode.UnscaledTime ? Engine.Step : Time.deltaTime;
				foreach (StateMachineBehaviour b in _current.behaviours) b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
			}
		}
	}
}
