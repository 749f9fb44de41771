// Plain stand-in for the Unity engine's UI and events: what each element shows, and the events
// that clicks, sliders and toggles raise. Only the members that the game and example/ call.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public delegate void UnityAction<T0> (T0 arg0);

	public class UnityEvent
	{
		private readonly List<UnityAction> calls = new List<UnityAction> ();

		public void AddListener (UnityAction call)
		{
			this.calls.Add (call);
		}

		public void Invoke ()
		{
			foreach (UnityAction call in this.calls.ToArray ()) {
				call ();
			}
		}
	}

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>> ();

		public void AddListener (UnityAction<T0> call)
		{
			this.calls.Add (call);
		}

		public void Invoke (T0 arg0)
		{
			foreach (UnityAction<T0> call in this.calls.ToArray ()) {
				call (arg0);
			}
		}
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	/// <summary>
	/// A blank placeholder with a name.
	/// </summary>
	public class Sprite : Object
	{
		public Sprite (string name)
		{
			this.name = name;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		/// <summary>
		/// A click reaches it only while the button is enabled and active in the hierarchy.
		/// </summary>
		public UnityEvent onClick = new UnityEvent ();

		public Image image {
			get { return this.GetComponent<Image> (); }
		}
	}

	public class Slider : MonoBehaviour
	{
		public UnityEvent<float> onValueChanged = new UnityEvent<float> ();
		private float current;

		/// <summary>
		/// From 0 to 1; a change raises onValueChanged.
		/// </summary>
		public float value {
			get { return this.current; }
			set {
				value = Mathf.Clamp01 (value);
				if (value != this.current) {
					this.current = value;
					this.onValueChanged.Invoke (value);
				}
			}
		}
	}

	public class Toggle : MonoBehaviour
	{
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool> ();
		private bool on;

		/// <summary>
		/// A change raises onValueChanged.
		/// </summary>
		public bool isOn {
			get { return this.on; }
			set {
				if (value != this.on) {
					this.on = value;
					this.onValueChanged.Invoke (value);
				}
			}
		}
	}
}
