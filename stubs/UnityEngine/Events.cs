// Plain stand-in of the Unity engine for running the game's scripts here: events and pointer handlers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>
	/// Persistent listeners come from a prefab as a method name, called on the nearest component of the
	/// owner object or its parents that has it; runtime listeners are added in code.
	/// </summary>
	public class UnityEvent
	{
		internal List<GameObject> _owners = new List<GameObject>();
		internal List<string> _methods = new List<string>();
		List<UnityAction> _listeners = new List<UnityAction>();

		internal void AddPersistent(GameObject owner, string method)
		{
			_owners.Add(owner);
			_methods.Add(method);
		}

		public void AddListener(UnityAction call) { _listeners.Add(call); }
		public void RemoveListener(UnityAction call) { _listeners.Remove(call); }

		public void Invoke()
		{
			for (int i = 0; i < _methods.Count; i++)
			{
				bool called = false;
				for (var t = _owners[i].transform; t != null && !called; t = t.parent)
					foreach (var c in t.gameObject._components)
					{
						var method = FindMethod(c.GetType(), _methods[i]);
						if (method == null)
							continue;
						method.Invoke(c, null);
						called = true;
						break;
					}
				if (!called)
					Host.Log("no method " + _methods[i] + " above " + _owners[i].name);
			}
			foreach (var call in _listeners.ToArray())
				call();
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
				foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == 0)
						return m;
			return null;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

	public class PointerEventData
	{
		public Vector2 position;
		public Vector2 pressPosition;
		public int pointerId = -1;
		public bool dragging;
		public GameObject pointerDrag;
	}

	public static class ExecuteEvents
	{
		/// <summary>
		/// Finds the first object from target up through its parents with an active handler of type T and
		/// calls every such handler on it; returns that object or null.
		/// </summary>
		public static GameObject ExecuteHierarchy<T>(GameObject target, Action<T> call) where T : IEventSystemHandler
		{
			for (var t = target ? target.transform : null; t != null; t = t.parent)
			{
				var handlers = new List<T>();
				foreach (var c in t.gameObject._components)
					if (c is T && !c._destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled))
						handlers.Add((T)(object)c);
				if (handlers.Count == 0)
					continue;
				foreach (var h in handlers)
					call(h);
				return t.gameObject;
			}
			return null;
		}
	}
}
