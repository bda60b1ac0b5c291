// Stand-ins for Unity's UI and event system (namespaces UnityEngine.UI and UnityEngine.EventSystems):
// only the members the scripts call. A toggle's change event runs only on the host's click.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Selectable : Component
	{
		public Selectable selectOnUp, selectOnDown;

		public Selectable FindSelectableOnUp() => selectOnUp;
		public Selectable FindSelectableOnDown() => selectOnDown;
	}

	public class Slider : Selectable
	{
		float _value;
		public float minValue, maxValue = 1f;

		public float value
		{
			get => _value;
			set => _value = Math.Clamp(value, minValue, maxValue);
		}
	}

	public class Toggle : Selectable
	{
		/// <summary>
		/// Setting isOn only writes the field here, while Unity's isOn setter also invokes
		/// onValueChanged.
		/// </summary>
		public bool isOn;
		public Action<bool> onValueChanged;
	}

	public class InputField : Selectable
	{
		public bool isFocused { get; private set; }

		public void OnPointerClick(EventSystems.PointerEventData eventData) => isFocused = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Component
	{
		public static EventSystem current => Host.FindObjectOfType<EventSystem>();

		public GameObject firstSelectedGameObject;
		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected, BaseEventData eventData) => currentSelectedGameObject = selected;
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}
}
