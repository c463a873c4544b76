// Stand-in for the Unity engine (not Unity itself): objects, components, the transform hierarchy and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool _destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// As in Unity, a destroyed object compares equal to null.
		private static bool Alive(Object o) => !ReferenceEquals(o, null) && !o._destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
		/// <summary>
		/// Only a GameObject can be cloned in this stub, and any other Object throws
		/// InvalidCastException. Unity also accepts a component and returns the matching component
		/// of the copied object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone((GameObject)original, position, rotation);
		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { if (Alive(obj)) Engine.Destroy(obj); }
		public static T[] FindObjectsOfType<T>() where T : Component => Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<T>()).ToArray();
	}

	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool _active = true;
		internal bool _asset;
		internal readonly List<Component> _components = new List<Component>();

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool withTransform)
		{
			this.name = name;
			if (withTransform) {
				AddComponent<Transform>();
				Engine.Created(this);
			}
		}

		public Transform transform => (Transform)_components[0];
		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			_active = value;
			if (value) Engine.AwakePending();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			Engine.AwakePending();
			return component;
		}

		internal void Attach(Component component)
		{
			component._gameObject = this;
			_components.Add(component);
			if (component is MonoBehaviour behaviour) Engine.Pending(behaviour);
		}

		public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}
		private static void Collect<T>(GameObject go, List<T> found)
		{
			found.AddRange(go._components.OfType<T>());
			foreach (Transform child in go.transform) {
				if (child.gameObject.activeSelf) Collect(child.gameObject, found);
			}
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws a
		/// UnityException.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		// Calls the named method, private or public, on every enabled behaviour of this object.
		public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value);
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		public GameObject gameObject => _gameObject;
		public Transform transform => _gameObject.transform;
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public T GetComponent<T>() => _gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => _gameObject.GetComponentsInChildren<T>();

		internal Component CloneFor(GameObject go)
		{
			// This is a shallow copy, so list and array fields stay shared with the original.
			// Unity's Instantiate gives serialized lists and arrays their own copies.
			Component copy = (Component)MemberwiseClone();
			copy._gameObject = go;
			copy.OnCloned();
			return copy;
		}
		// Gives a copy its own state where a shallow copy would share it.
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field in the stub, so changing it calls neither OnEnable nor OnDisable,
		/// as Unity's property does.
		/// </summary>
		public bool enabled = true;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal string _methodName;
		internal bool _stopped;
		internal double _resumeAt;
		internal int _frame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _started;

		internal override void OnCloned() { _awoken = false; _started = false; }

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName) => Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName, false).Invoke(this, null), methodName);

		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);

		public void StopAllCoroutines() => Engine.StopCoroutines(this, null);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal override void OnCloned() { _parent = null; _children = new List<Transform>(); }

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		// Keeps the world position, rotation and scale, as Unity does.
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 worldPosition = position, scale = lossyScale;
				Quaternion worldRotation = rotation;
				_parent?._children.Remove(this);
				_parent = value;
				value?._children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
			}
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
			return _parent == null ? local : _parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(localRotation) * ((_parent == null ? point : _parent.InverseTransformPoint(point)) - localPosition);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		// Moves along this transform's own axes.
		public void Translate(Vector3 translation) { position += rotation * translation; }

		public int childCount => _children.Count;
		public Transform GetChild(int index) => _children[index];
		/// <summary>
		/// This matches only a direct child's exact name, unlike Unity, which also follows
		/// slash-separated paths to deeper children.
		/// </summary>
		public Transform Find(string childName) => _children.FirstOrDefault(c => c.name == childName);
		public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();
	}
}
