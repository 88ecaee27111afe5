// A stand-in for the Unity engine: UI graphics and controls, events, the event system and scene
// loading.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class MaskableGraphic : Behaviour
	{
		public Color color = Color.white;

		internal override string Shown
		{
			get { return "alpha " + Host.Figure(color.a); }
		}
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;

		public float fillAmount = 1f;

		internal override string Shown
		{
			get { return base.Shown + (fillAmount < 1f ? ", fill " + Host.Figure(fillAmount) : "") + (sprite ? ", " + sprite.name : ""); }
		}
	}

	public class Text : MaskableGraphic
	{
		public string text;

		internal override string Shown
		{
			get { return base.Shown + ", \"" + text + "\""; }
		}
	}

	/// <summary>The host's press calls onClick.</summary>
	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	/// <summary>The host's press flips isOn and calls onValueChanged.</summary>
	public class Toggle : Behaviour
	{
		public bool isOn;

		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		internal override string Shown
		{
			get { return isOn ? "on" : "off"; }
		}
	}

	public class LayoutElement : Behaviour
	{
		public float preferredHeight;
	}

	/// <summary>
	/// The velocity moves normalizedPosition (1 top, 0 bottom) over the content's LayoutElement
	/// heights less the screen height, slowed by the deceleration rate.
	/// </summary>
	public class ScrollRect : Behaviour
	{
		public Transform content;

		public float scrollSensitivity;

		public float decelerationRate = 0.135f;

		public Vector2 normalizedPosition = Vector2.one;

		public Vector2 velocity;

		internal override string Shown
		{
			get { return "scrolled to " + Host.Figure(normalizedPosition.y); }
		}

		private void Update()
		{
			float range = -Screen.height;
			for (int i = 0; i < content.childCount; i++)
			{
				LayoutElement element = content.GetChild(i).GetComponent<LayoutElement>();
				range += element ? element.preferredHeight : 0f;
			}
			if (range > 0f)
			{
				normalizedPosition.y = Math.Clamp(normalizedPosition.y - velocity.y * Time.deltaTime / range, 0f, 1f);
			}
			velocity = velocity * MathF.Pow(decelerationRate, Time.deltaTime);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		private readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			calls.Add(call);
		}

		public void Invoke()
		{
			calls.ForEach(call => call());
		}
	}

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			calls.Add(call);
		}

		public void Invoke(T0 arg0)
		{
			calls.ForEach(call => call(arg0));
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();

		/// <summary>True in the frame of a UI press.</summary>
		public bool IsPointerOverGameObject()
		{
			return Input.overUI;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Scenes are the ones the host registered; the switch comes at the end of the frame.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Host.Load(sceneName);
		}

		/// <summary>Progress rises over a few frames to 0.9 and waits there while allowSceneActivation is false.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return Host.LoadAsync(sceneName);
		}
	}
}
