// A plain stand-in of the Unity engine for running the game's scripts here: the UI components.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		public bool raycastTarget = true;
		Material _material;

		/// <summary>Never null: a default material until one is set.</summary>
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }

		public bool IsActive() { return isActiveAndEnabled; }
	}

	public class Text : Graphic {
		public string text = "";
		/// <summary>
		/// Every character counts as 10 units here, unlike Unity, which measures the laid-out text
		/// with its font.
		/// </summary>
		public float preferredWidth { get { return text.Length * 10; } }
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
	}

	public class Button : Selectable, IPointerClickHandler {
		public UnityEvent onClick = new UnityEvent();

		public virtual void OnPointerClick(PointerEventData eventData) {
			if(isActiveAndEnabled && interactable)
				onClick.Invoke();
		}
	}

	public class Slider : Selectable {
		public UnityEvent onValueChanged = new UnityEvent();
		float _min, _max = 1, _value;

		public float minValue { get { return _min; } set { _min = value; this.value = _value; } }
		public float maxValue { get { return _max; } set { _max = value; this.value = _value; } }

		/// <summary>Clamped to minValue..maxValue; a change invokes onValueChanged.</summary>
		public float value {
			get { return _value; }
			set {
				var v = value < _min ? _min : value > _max ? _max : value;
				if(v == _value)
					return;
				_value = v;
				onValueChanged.Invoke();
			}
		}
	}

	/// <summary>The placeholder graphic stays enabled only while the text is empty.</summary>
	public class InputField : Selectable {
		public Graphic placeholder;
		string _text = "";

		public string text { get { return _text; } set { _text = value ?? ""; Update(); } }

		void Update() {
			if(placeholder)
				placeholder.enabled = _text.Length == 0;
		}
	}

	public class CanvasScaler : Behaviour {
		public Vector2 referenceResolution = new Vector2(800, 600);
	}
}

namespace UnityEngine {
	/// <summary>A root canvas covers the screen: centred on it, sized to it.</summary>
	public class Canvas : Behaviour {
		public Rect pixelRect { get { return new Rect { width = Screen.width, height = Screen.height }; } }

		void Awake() { Update(); }

		void Update() {
			if(transform.parent && transform.parent.GetComponentInParent<Canvas>())
				return;
			var rect = (RectTransform)transform;
			rect.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			rect.sizeDelta = new Vector2(Screen.width, Screen.height);
		}
	}

	public class CanvasGroup : Component {
		public bool blocksRaycasts = true;
	}

	public static class RectTransformUtility {
		public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) {
			// The element and canvas are ignored and the point is always rounded, unlike Unity,
			// which leaves it unchanged unless the canvas is pixel perfect.
			return new Vector2(System.MathF.Round(point.x), System.MathF.Round(point.y));
		}
	}
}
