// Stand-in for the game engine's UI module (UnityEngine.UI) and its events (UnityEngine.Events):
// texts, images, buttons and input fields keep their state; the host clicks and types through them.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase {
		/// <summary>A copy with the same listeners, for Instantiate.</summary>
		internal abstract UnityEventBase Copy();
	}

	public class UnityEvent : UnityEventBase {
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			calls.Add(call);
		}

		public void Invoke() {
			foreach (UnityAction call in calls.ToArray()) {
				call();
			}
		}

		internal override UnityEventBase Copy() {
			// Copy keeps listeners added with AddListener, whereas Unity's Instantiate carries
			// only persistent listeners to the clone, not runtime ones.
			return new UnityEvent { calls = new List<UnityAction>(calls) };
		}
	}

	public class UnityEvent<T0> : UnityEventBase {
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) {
			calls.Add(call);
		}

		public void Invoke(T0 arg0) {
			foreach (UnityAction<T0> call in calls.ToArray()) {
				call(arg0);
			}
		}

		internal override UnityEventBase Copy() {
			return new UnityEvent<T0> { calls = new List<UnityAction<T0>>(calls) };
		}
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1;
		public bool preserveAspect;
	}

	public struct ColorBlock {
		public Color normalColor;
		public Color pressedColor;
		public Color highlightedColor;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
		public ColorBlock colors;
	}

	public class InputField : Behaviour {
		public string text = "";
		public UnityEvent<string> onEndEdit = new UnityEvent<string>();
	}
}
