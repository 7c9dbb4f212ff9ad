// Plain stand-in of the Unity engine for running the game's scripts here: objects, components, transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool _destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static void Destroy(Object obj, float delay = 0) { Host.Destroy(obj, delay); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Host.Instantiate(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Host.Instantiate(original, parent); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare name, unlike Unity, which appends the type in brackets.
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal Transform _transform;
		internal bool _active = true;
		internal bool _template;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here. In Unity only UI objects have one, and the
			// others a plain Transform.
			_transform = new RectTransform { _gameObject = this };
			_components.Add(_transform);
			if (!Host._loadingTemplate)
				Host._roots.Add(this);
			else
				_template = true;
		}

		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy
		{
			get { return _active && !_template && !_destroyed && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is sent here, unlike Unity.
			_active = value;
			if (value && activeInHierarchy)
				Host.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform))
				return _transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			if (activeInHierarchy)
				Host.AwakeComponent(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in _components)
				if (!c._destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in _components)
				if (!c._destroyed && c is T)
					list.Add((T)(object)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _transform.GetComponentInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _transform.GetComponentInParent<T>(); }
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		internal bool _awoken, _started;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject._transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !_gameObject.activeInHierarchy && !_gameObject._template)
				return default(T);
			var found = _gameObject.GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in transform)
			{
				if (!includeInactive && !child._gameObject._active)
					continue;
				found = child.GetComponentInChildren<T>(includeInactive);
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t._parent)
			{
				var found = t._gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && _gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get { return _parent; } }
		public int childCount { get { return _children.Count; } }

		public Vector3 position
		{
			// World position ignores the parents' rotation and scale, which Unity applies.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Vector3 eulerAngles
		{
			get { return _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = _parent == null ? value : value - _parent.eulerAngles; }
		}

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 point) { return position + Vector3.Scale(lossyScale, point); }

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			var world = position;
			var euler = eulerAngles;
			if (_parent != null)
				_parent._children.Remove(this);
			else
				Host._roots.Remove(_gameObject);
			_parent = parent;
			if (parent != null)
				parent._children.Add(this);
			else if (!_gameObject._template && !_gameObject._destroyed)
				Host._roots.Add(_gameObject);
			if (worldPositionStays)
			{
				position = world;
				eulerAngles = euler;
			}
			if (_gameObject.activeInHierarchy)
				Host.AwakeTree(_gameObject);
		}

		public Transform GetChild(int index) { return _children[index]; }
		public int GetSiblingIndex() { return _parent == null ? Host._roots.IndexOf(_gameObject) : _parent._children.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			// Does nothing for a root object here, while Unity reorders the scene's roots.
			if (_parent == null)
				return;
			_parent._children.Remove(this);
			_parent._children.Insert(Math.Min(Math.Max(index, 0), _parent._children.Count), this);
		}

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		/// <summary>A path of child names separated by '/'.</summary>
		public Transform Find(string path)
		{
			var current = this;
			foreach (var part in path.Split('/'))
			{
				current = current._children.Find(child => child._gameObject.name == part);
				if (current == null)
					return null;
			}
			return current;
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(_children).GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition { set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
