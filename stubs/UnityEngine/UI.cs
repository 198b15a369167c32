// Part of the engine stand-in (stubs/UnityEngine): UI components (Image, Text, Button...) that keep what is set on them, and the EventSystem.
using System;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : Behaviour
	{
		public UIBehaviour() { }
	}

	/// <summary>Knows the selected UI object; the player sets it as a touch on a button would.</summary>
	public class EventSystem : UIBehaviour
	{
		private static EventSystem currentValue;

		public EventSystem() { }

		/// <summary>The one set, else the active one in the scene, else a new one on the object "EventSystem".</summary>
		public static EventSystem current
		{
			get
			{
				if (currentValue == null || !EngineLoop.roots.Contains(currentValue.transform.root.gameObject))
				{
					currentValue = Object.FindObjectOfType(typeof(EventSystem)) as EventSystem;
					if (currentValue == null)
					{
						GameObject go = GameObject.Find("EventSystem") ?? new GameObject("EventSystem");
						currentValue = go.GetComponent<EventSystem>();
					}
				}
				return currentValue;
			}
			set { currentValue = value; }
		}

		public GameObject currentSelectedGameObject { get; }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		private Color colorValue = Color.white;

		public virtual Color color { get { return colorValue; } set { colorValue = value; } }
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		private float fill = 1f;

		public Sprite sprite;

		public Image() { }

		/// <summary>Clamped to 0..1.</summary>
		public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;

		public RawImage() { }
	}

	public class Text : MaskableGraphic
	{
		private string textValue = "";

		public Text() { }

		public virtual string text { get { return textValue; } set { textValue = value; } }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public Button() { }
	}

	public class BaseMeshEffect : UIBehaviour { }

	public class Shadow : BaseMeshEffect
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);

		public Shadow() { }
	}
}
