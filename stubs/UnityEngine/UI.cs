// Stand-in for the Unity engine (not Unity itself): the UI components and events the scripts use.
// Nothing is drawn; a click is the host calling the button's listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}

		/// <summary>A copied object keeps the listeners its original was given.</summary>
		internal UnityEvent Copy()
		{
			UnityEvent copy = new UnityEvent();
			copy.listeners.AddRange(listeners);
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
		public static Button selected;

		public void Select() { selected = this; }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
