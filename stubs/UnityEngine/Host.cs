// Plain stand-in of the Unity engine for running the game's scripts here: what only the player needs.
// It runs frames and the messages, destroys, copies and awakes objects, and turns typed commands into
// pointer, key and touch input; Show lists what a person would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Every frame advances time by exactly this step, unlike Unity, where deltaTime is the
		/// real length of the frame.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		internal static List<GameObject> _roots = new List<GameObject>();
		internal static bool _loadingTemplate;
		internal static string _sceneName = "";
		internal static string _pendingScene;
		internal static List<AsyncOperation> _loads = new List<AsyncOperation>();
		internal static List<string> _logs = new List<string>();

		class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public float until; public AsyncOperation load; }
		static List<Routine> _routines = new List<Routine>();
		static List<KeyValuePair<Object, float>> _doomed = new List<KeyValuePair<Object, float>>();
		static HashSet<Assembly> _booted = new HashSet<Assembly>();
		static int _shownSounds;

		/// <summary>Clip names played, in order.</summary>
		public static List<string> Sounds = new List<string>();
		/// <summary>Exceptions thrown by the game's messages and handlers, logged as the engine does.</summary>
		public static List<string> Errors = new List<string>();
		public static List<string> Logs { get { return _logs; } }
		public static string Scene { get { return _sceneName; } }
		public static Action<string> Output = Console.WriteLine;

		public static void Log(string line) { Output(line); }

		/// <summary>An empty world at time 0: every object, routine, input and record goes.</summary>
		public static void Reset()
		{
			foreach (var root in _roots.ToArray())
				DestroyNow(root);
			_roots.Clear(); _routines.Clear(); _doomed.Clear(); _loads.Clear();
			Sounds.Clear(); Errors.Clear(); _logs.Clear();
			_shownSounds = 0; _sceneName = ""; _pendingScene = null;
			Time.time = 0; Time.deltaTime = 0;
			Screen.width = 1920; Screen.height = 1080;
			ClearInput();
		}

		/// <summary>Runs the [RuntimeInitializeOnLoadMethod] statics of an assembly, once.</summary>
		public static void Boot(Assembly assembly)
		{
			if (!_booted.Add(assembly))
				return;
			// Every such method runs here, in type order, whatever load type its attribute names;
			// Unity runs the default AfterSceneLoad ones only after the first scene has loaded.
			foreach (var type in assembly.GetTypes())
				foreach (var method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
						method.Invoke(null, null);
		}

		/// <summary>Loads a scene at once, as the start of the program does.</summary>
		public static void LoadScene(string name)
		{
			_pendingScene = name;
			SwitchScene();
		}

		public static void Run(float seconds)
		{
			for (int i = Mathf.Max(1, Mathf.CeilToInt(seconds / FrameTime - 0.001f)); i > 0; i--)
				Frame();
		}

		public static void Frame()
		{
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			foreach (var load in _loads.ToArray())
			{
				// Progress rises by 0.1 a frame and stops at 0.9 until allowSceneActivation, not
				// with real loading as in Unity; a finished load switches scene at the end of this
				// frame.
				load.progress = Mathf.Min(0.9f, load.progress + 0.1f);
				if (load.progress >= 0.9f && load.allowSceneActivation)
				{
					_loads.Remove(load);
					load.progress = 1;
					load.isDone = true;
					_pendingScene = load._scene;
				}
			}
			var live = Live().ToList();
			foreach (var c in live)
				if (!c._started && Runs(c))
				{
					c._started = true;
					Call(c, "Start");
				}
			// Unlike Unity, no FixedUpdate or LateUpdate is sent; a frame has only Start, Update,
			// coroutines and OnGUI.
			foreach (var c in live)
				if (Runs(c))
					Call(c, "Update");
			// A coroutine is dropped when its behaviour is merely disabled, unlike Unity, which
			// stops coroutines only when the object is deactivated or the behaviour destroyed.
			foreach (var routine in _routines.ToArray())
				if (!routine.owner || !routine.owner.isActiveAndEnabled)
					_routines.Remove(routine);
				else if (Time.time >= routine.until && (routine.load == null || routine.load.isDone))
					Advance(routine);
			// OnGUI runs once per frame, unlike Unity, which calls it for each GUI event, layout
			// and repaint at least.
			foreach (var c in Live().ToList())
				if (Runs(c))
					Call(c, "OnGUI");
			foreach (var pair in _doomed.ToArray())
				if (pair.Value <= Time.time)
				{
					_doomed.Remove(pair);
					DestroyNow(pair.Key);
				}
			SwitchScene();
			ClearInput();
		}

		static bool Runs(Component c)
		{
			return !c._destroyed && c._gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
		}

		static void SwitchScene()
		{
			if (_pendingScene == null)
				return;
			var name = _pendingScene;
			_pendingScene = null;
			// Every root goes, including any that Unity would keep across loads through
			// DontDestroyOnLoad.
			foreach (var root in _roots.ToArray())
				DestroyNow(root);
			_routines.Clear(); _doomed.Clear(); _loads.Clear();
			_sceneName = name;
			Catch(() => SceneManager.RaiseLoaded(name));
		}

		static void ClearInput()
		{
			Input._touches = new Touch[0];
			Input._keyUp = KeyCode.None;
		}

		static IEnumerable<Component> Live()
		{
			foreach (var root in _roots.ToArray())
				foreach (var c in Live(root))
					yield return c;
		}

		static IEnumerable<Component> Live(GameObject go)
		{
			if (!go.activeInHierarchy)
				yield break;
			foreach (var c in go._components.ToArray())
				yield return c;
			foreach (var child in go.transform._children.ToArray())
				foreach (var c in Live(child.gameObject))
					yield return c;
		}

		/// <summary>Components of type T on active objects of the scene, in hierarchy order.</summary>
		internal static IEnumerable<T> All<T>()
		{
			foreach (var c in Live())
				if (c is T && !c._destroyed)
					yield return (T)(object)c;
		}

		static Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();

		internal static void Call(Component c, string message)
		{
			var key = c.GetType().FullName + ":" + message;
			MethodInfo method;
			if (!_messages.TryGetValue(key, out method))
			{
				for (var type = c.GetType(); type != null && method == null; type = type.BaseType)
					method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				_messages[key] = method;
			}
			if (method != null)
				Catch(() => method.Invoke(c, null));
		}

		static void Catch(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				Errors.Add(e.ToString());
				Log("error: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n').FirstOrDefault());
			}
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (var c in go._components.ToArray())
				AwakeComponent(c);
			foreach (var child in go.transform._children.ToArray())
				AwakeTree(child.gameObject);
		}

		internal static void AwakeComponent(Component c)
		{
			if (c._awoken || c._destroyed)
				return;
			c._awoken = true;
			Call(c, "Awake");
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj)
				_doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void DestroyNow(Object obj)
		{
			if (obj._destroyed)
				return;
			var go = obj as GameObject;
			var c = obj as Component;
			if (go != null)
			{
				foreach (var child in go.transform._children.ToArray())
					DestroyNow(child.gameObject);
				foreach (var component in go._components.ToArray())
					if (!(component is Transform))
						DestroyNow(component);
				go._destroyed = go.transform._destroyed = true;
				if (go.transform._parent != null)
					go.transform._parent._children.Remove(go.transform);
				_roots.Remove(go);
			}
			else if (c != null)
			{
				if (c._awoken)
					Call(c, "OnDestroy");
				c._destroyed = true;
				c._gameObject._components.Remove(c);
			}
			else
				obj._destroyed = true;
		}

		internal static GameObject GameObjectOf(Object obj)
		{
			return obj as GameObject ?? (obj as Component).gameObject;
		}

		/// <summary>
		/// Copies a tree: every public field of a game component and every
		/// field of an engine component; references into the tree point into the copy.
		/// </summary>
		internal static Object Instantiate(Object original, Transform parent)
		{
			var source = GameObjectOf(original);
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone;
			_loadingTemplate = true;
			try
			{
				clone = CloneTree(source, null, map);
			}
			finally
			{
				_loadingTemplate = false;
			}
			foreach (var pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, typeof(Component), map);
			clone.name = source.name + "(Clone)";
			MarkLive(clone);
			clone.transform.SetParent(parent, false);
			if (parent == null)
				AwakeTree(clone);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy._active = source._active;
			var from = (RectTransform)source.transform;
			var to = (RectTransform)copy.transform;
			to.SetParent(parent, false);
			to.localPosition = from.localPosition; to.localScale = from.localScale; to.localEulerAngles = from.localEulerAngles;
			to.sizeDelta = from.sizeDelta;
			map[source] = copy;
			map[from] = to;
			foreach (var c in source._components)
				if (!(c is Transform) && !c._destroyed)
				{
					var cc = (Component)Activator.CreateInstance(c.GetType(), true);
					cc._gameObject = copy;
					copy._components.Add(cc);
					map[c] = cc;
				}
			foreach (var child in source.transform._children)
				CloneTree(child.gameObject, to, map);
			return copy;
		}

		static void MarkLive(GameObject go)
		{
			go._template = false;
			foreach (var child in go.transform._children)
				MarkLive(child.gameObject);
		}

		static void CopyFields(object from, object to, Type stop, Dictionary<object, object> map)
		{
			for (var type = from.GetType(); type != stop && type != null; type = type.BaseType)
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engine = type.Assembly == typeof(Host).Assembly;
					// A private field marked [SerializeField] on a game component is not copied,
					// unlike Unity's Instantiate, which copies it.
					bool serialized = (field.IsPublic && (field.Attributes & FieldAttributes.NotSerialized) == 0);
					if ((engine || serialized) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
						field.SetValue(to, CloneValue(field.GetValue(from), map));
				}
		}

		static object CloneValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
				return value;
			object mapped;
			if (value is Object)
				return map.TryGetValue(value, out mapped) ? mapped : value;
			var type = value.GetType();
			if (value is UnityEvent)
			{
				var from = (UnityEvent)value;
				var to = new UnityEvent();
				for (int i = 0; i < from._methods.Count; i++)
					to.AddPersistent((GameObject)CloneValue(from._owners[i], map), from._methods[i]);
				return to;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value)
					list.Add(CloneValue(item, map));
				return list;
			}
			if (type.IsValueType || ((type.Attributes & TypeAttributes.Serializable) != 0 && type.GetConstructor(Type.EmptyTypes) != null))
			{
				var copy = type.IsValueType ? value : Activator.CreateInstance(type);
				CopyFields(value, copy, typeof(object), map);
				return copy;
			}
			// A public field of any other reference type ends up holding the same object in
			// original and copy, where Unity would leave the copy's field as its constructor set
			// it.
			return value;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner };
			r.stack.Push(routine);
			_routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		static void Advance(Routine r)
		{
			r.load = null;
			while (r.stack.Count > 0)
			{
				var top = r.stack.Peek();
				bool more = false;
				Catch(() => more = top.MoveNext());
				if (!more)
				{
					r.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator)
				{
					r.stack.Push((IEnumerator)top.Current);
					continue;
				}
				var wait = top.Current as WaitForSeconds;
				// WaitForEndOfFrame, like any value other than WaitForSeconds or a load, resumes
				// on the next frame here, not at the end of the current frame as in Unity.
				r.until = wait != null ? Time.time + wait._seconds - 0.0001f : 0;
				r.load = top.Current as AsyncOperation;
				return;
			}
			_routines.Remove(r);
		}

		// ---- the player's commands ----

		/// <summary>An active object by its path of names from a root; a name may end in [n].</summary>
		public static GameObject Find(string path)
		{
			var parts = path.Trim('/').Split('/');
			Transform current = null;
			foreach (var part in parts)
			{
				var name = part;
				int index = 0, bracket = part.IndexOf('[');
				if (bracket > 0 && part.EndsWith("]"))
				{
					index = int.Parse(part.Substring(bracket + 1, part.Length - bracket - 2));
					name = part.Substring(0, bracket);
				}
				var candidates = current == null ? _roots.Select(r => r.transform) : current._children;
				current = candidates.Where(t => t.gameObject.activeInHierarchy && t.gameObject.name == name).Skip(index).FirstOrDefault();
				if (current == null)
					return null;
			}
			return current.gameObject;
		}

		public static string PathOf(GameObject go)
		{
			var path = go.name;
			for (var t = go.transform._parent; t != null; t = t._parent)
				path = t.gameObject.name + "/" + path;
			return path;
		}

		/// <summary>The screen point of an object: UI objects stand in screen pixels, the rest go through the camera.</summary>
		public static Vector2 ScreenPoint(GameObject go)
		{
			if (go.GetComponentInParent<Canvas>() != null || !Camera.main)
				return go.transform.position;
			return Camera.main.WorldToScreenPoint(go.transform.position);
		}

		/// <summary>The topmost UI raycast target under a screen point, or null.</summary>
		public static GameObject RaycastUI(Vector2 point)
		{
			// Topmost means last in hierarchy order here; canvas sorting orders are not weighed as
			// in Unity.
			GameObject top = null;
			foreach (var graphic in All<Graphic>())
			{
				var rect = graphic.transform as RectTransform;
				var size = Vector3.Scale(rect.lossyScale, rect.sizeDelta);
				var centre = rect.position;
				// The rect is taken as centred on its position with no rotation, whereas Unity
				// tests it around its pivot.
				if (!graphic.raycastTarget || !graphic.IsActive() || Mathf.Abs(point.x - centre.x) > size.x / 2 || Mathf.Abs(point.y - centre.y) > size.y / 2)
					continue;
				bool blocked = false;
				for (var t = graphic.transform; t != null; t = t.parent)
				{
					var group = t.GetComponent<CanvasGroup>();
					blocked |= group != null && !group.blocksRaycasts;
				}
				if (!blocked)
					top = graphic.gameObject;
			}
			return top;
		}

		static PointerEventData _pointer;
		static GameObject _pressed;

		static PointerEventData Pointer(Vector2 position)
		{
			return new PointerEventData { position = position, pressPosition = position, pointerId = -1 };
		}

		static void Down(GameObject target, PointerEventData data)
		{
			_pointer = data;
			_pressed = target;
			Input.mousePosition = data.position;
			Catch(() => ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(data)));
		}

		static void Up(GameObject releasedOn)
		{
			var data = _pointer;
			var pressed = _pressed;
			_pointer = null;
			_pressed = null;
			if (data == null)
				return;
			Catch(() => ExecuteEvents.ExecuteHierarchy<IPointerUpHandler>(pressed, h => h.OnPointerUp(data)));
			if (releasedOn == pressed && !data.dragging)
				Catch(() => ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(pressed, h => h.OnPointerClick(data)));
		}

		public static void Tap(GameObject go)
		{
			Down(go, Pointer(ScreenPoint(go)));
			Up(go);
			Frame();
		}

		public static void Hold(GameObject go, float seconds)
		{
			Down(go, Pointer(ScreenPoint(go)));
			Run(seconds);
			Up(go);
			Frame();
		}

		/// <summary>A click on the screen: on the topmost UI raycast target there, else OnMouseDown on the collider hit.</summary>
		public static void Click(float x, float y)
		{
			var target = RaycastUI(new Vector2(x, y));
			if (target == null)
			{
				// Only OnMouseDown is sent, with no OnMouseUp or OnMouseUpAsButton, and only when
				// no UI target lies under the point; Unity's mouse messages ignore UI.
				var hit = Camera.main ? Physics.RaycastAll(Camera.main.ScreenPointToRay(new Vector3(x, y, 0))).OrderBy(h => h.distance).FirstOrDefault() : default(RaycastHit);
				if (hit.collider != null)
					foreach (var c in hit.collider.gameObject._components.ToArray())
						Call(c, "OnMouseDown");
			}
			else
			{
				Down(target, Pointer(new Vector2(x, y)));
				Up(target);
			}
			Frame();
		}

		public static void Press(float x, float y)
		{
			var target = RaycastUI(new Vector2(x, y));
			if (target != null)
				Down(target, Pointer(new Vector2(x, y)));
			Frame();
		}

		public static void Release(float x, float y)
		{
			if (_pointer != null)
				_pointer.position = new Vector2(x, y);
			Up(RaycastUI(new Vector2(x, y)));
			Frame();
		}

		/// <summary>A drag on the screen from one point to another over a few frames.</summary>
		public static void Drag(float x1, float y1, float x2, float y2)
		{
			var target = RaycastUI(new Vector2(x1, y1));
			if (target != null)
				DragFrom(target, new Vector2(x1, y1), new Vector2(x2, y2), null);
		}

		/// <summary>Drags the object at one path and drops it on the object at another.</summary>
		public static void DragTo(GameObject item, GameObject target)
		{
			DragFrom(item, ScreenPoint(item), ScreenPoint(target), target);
		}

		static void DragFrom(GameObject target, Vector2 from, Vector2 to, GameObject dropOn)
		{
			var data = Pointer(from);
			Down(target, data);
			Frame();
			// Begin drag is sent before the pointer has moved, whereas Unity's event system waits
			// until it passes the drag threshold.
			Catch(() => data.pointerDrag = ExecuteEvents.ExecuteHierarchy<IBeginDragHandler>(target, h => h.OnBeginDrag(data)));
			data.dragging = true;
			const int steps = 4;
			for (int i = 1; i <= steps; i++)
			{
				var next = from + (to - from) * ((float)i / steps);
				data.position = next;
				Input.mousePosition = next;
				if (data.pointerDrag != null)
					Catch(() => ExecuteEvents.ExecuteHierarchy<IDragHandler>(data.pointerDrag, h => h.OnDrag(data)));
				Frame();
			}
			if (dropOn != null)
				Catch(() => ExecuteEvents.ExecuteHierarchy<IDropHandler>(dropOn, h => h.OnDrop(data)));
			if (data.pointerDrag != null)
				Catch(() => ExecuteEvents.ExecuteHierarchy<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data)));
			Up(null);
			Frame();
		}

		/// <summary>Two fingers for one frame, at their positions and with their moves since the last frame.</summary>
		public static void Pinch(Vector2 a, Vector2 b, Vector2 deltaA, Vector2 deltaB)
		{
			Input._touches = new[] { new Touch { position = a, deltaPosition = deltaA }, new Touch { position = b, deltaPosition = deltaB } };
			Frame();
		}

		public static void Key(KeyCode key)
		{
			Input._keyUp = key;
			Frame();
		}

		public static void TypeText(GameObject go, string text)
		{
			go.GetComponent<InputField>().text = text;
			Frame();
		}

		public static void Slide(GameObject go, float value)
		{
			Catch(() => go.GetComponent<Slider>().value = value);
			Frame();
		}

		/// <summary>What a person sees: texts, buttons, pictures, world objects on screen, camera effects and new sounds.</summary>
		public static string Show()
		{
			var text = new StringBuilder();
			text.AppendFormat("scene {0}, time {1:0.00} s\n", _sceneName, Time.time);
			foreach (var c in Live().ToList())
			{
				var go = c.gameObject;
				if (c is Text && ((Text)c).IsActive())
					text.AppendFormat("text {0}: {1}\n", PathOf(go), ((Text)c).text.Replace("\n", "\\n"));
				else if (c is Selectable && ((Selectable)c).enabled)
					text.AppendFormat("{0} {1}{2}\n", c is Slider ? "slider" : c is InputField ? "field" : "button", PathOf(go),
						(c is Slider ? " = " + ((Slider)c).value : c is InputField ? ": " + ((InputField)c).text : "") + (((Selectable)c).interactable ? "" : " (disabled)"));
				else if (c is Image && ((Image)c).sprite != null && ((Image)c).IsActive())
					text.AppendFormat("image {0}: {1}{2}\n", PathOf(go), ((Image)c).sprite.name, ((Image)c).color.g < 1 || ((Image)c).material.color.g < 1 ? " (grey)" : "");
				else if (c is Renderer && ((Renderer)c).enabled && go.GetComponentInParent<Canvas>() == null)
				{
					var p = ScreenPoint(go);
					text.AppendFormat("world {0} at {1:0},{2:0}\n", PathOf(go), p.x, p.y);
				}
			}
			if (Camera.main)
			{
				var effects = Camera.main.GetComponents<Component>().Where(c => !(c is Transform) && !(c is Camera)).Select(c => c.GetType().Name);
				text.AppendFormat("camera at {0}, yaw {1:0}, size {2:0.#}; {3}\n", Camera.main.transform.position, Camera.main.transform.eulerAngles.y,
					Camera.main.orthographicSize, string.Join(", ", effects));
			}
			text.AppendFormat("sounds: {0}\n", string.Join(", ", Sounds.Skip(_shownSounds)));
			_shownSounds = Sounds.Count;
			return text.ToString();
		}
	}
}
