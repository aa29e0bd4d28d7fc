// Stand-in for Unity's UI (UnityEngine.UI): the widgets keep the values set on them; a button's
// onClick keeps the listeners added to it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3 (value.x, value.y, localPosition.z); } }
		public Vector2 sizeDelta { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;
		public bool interactable { get; set; } = true;
	}

	public class Canvas : Behaviour { }
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		[NonSerialized] readonly List<Action> listeners = new List<Action> ();
		public void AddListener (Action call) { listeners.Add (call); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		float fromAlpha = 1, toAlpha = 1, fadeStart, fadeTime;
		bool fadeUnscaled;
		public RectTransform rectTransform { get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform> (); } }
		/// <summary>Fades the drawn alpha to the target over the duration, as the canvas renderer would.</summary>
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale)
		{
			fromAlpha = canvasAlpha;
			toAlpha = alpha;
			fadeUnscaled = ignoreTimeScale;
			fadeStart = ignoreTimeScale ? Time.unscaledTime : Time.time;
			fadeTime = duration;
		}
		/// <summary>The alpha that the fade has reached now.</summary>
		public float canvasAlpha {
			get {
				float now = fadeUnscaled ? Time.unscaledTime : Time.time;
				return fadeTime <= 0 ? toAlpha : Mathf.Lerp (fromAlpha, toAlpha, (now - fadeStart) / fadeTime);
			}
		}
	}

	public class Image : Graphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite { get; set; }
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01 (value); } }
		public Type type { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		[NonSerialized] ButtonClickedEvent clicked = new ButtonClickedEvent ();
		public ButtonClickedEvent onClick { get { return clicked; } set { clicked = value; } }
	}
}
