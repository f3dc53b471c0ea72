// Stand-in for the Unity engine's UI, events and event-system types that the game's scripts use: data and listeners only.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {

	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		private readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { calls.ForEach(c => c()); }
	}

	public class UnityEvent<T0> {
		private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { calls.ForEach(c => c(arg0)); }
	}
}

namespace UnityEngine.EventSystems {

	public interface ICancelHandler {
	}
}

namespace UnityEngine.SceneManagement {

	/// <summary>Imported by spawnModifiers; nothing of it is called.</summary>
	public static class SceneManager {
	}
}

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = string.Empty;
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class InputField : Behaviour {
		public string text = string.Empty;
		public readonly UnityEvent<string> onEndEdit = new UnityEvent<string>();
	}

	public class Slider : Behaviour {
		private float current;
		public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

		/// <summary>A new value is passed to the listeners.</summary>
		public float value {
			get { return current; }
			set {
				if (current != value) {
					current = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class Button : Behaviour {
		public readonly UnityEvent onClick = new UnityEvent();
	}
}
