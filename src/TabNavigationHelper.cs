/*
 * Gives UI keyboard navigation: each frame Tab moves the selection down and Shift+Tab moves it up,
 * using each Selectable's navigation links. When nothing is selected, it falls back to the
 * EventSystem's first selected object. Input fields also get a simulated click so they open for
 * typing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TabNavigationHelper : MonoBehaviour
{

	EventSystem _system;


	void Start()
	{
		_system = EventSystem.current;
	}


	public void Update()
	{
		Selectable next = null;


		// Shift+Tab is checked first, because the plain Tab test would also match it and move
		// down.
		if (Input.GetKeyDown(KeyCode.Tab) && Input.GetKey(KeyCode.LeftShift)) {
			if (_system.currentSelectedGameObject != null)
				next = _system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnUp();
			else
				next = _system.firstSelectedGameObject.GetComponent<Selectable>();

		}
		else if (Input.GetKeyDown(KeyCode.Tab)) {
			if (_system.currentSelectedGameObject != null)
				next = _system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
			else
				next = _system.firstSelectedGameObject.GetComponent<Selectable>();
		}
		else {
			// With no key pressed, a lost selection is restored to the first selected object.
			if (_system.currentSelectedGameObject == null)
				next = _system.firstSelectedGameObject.GetComponent<Selectable>();
		}

		selectGameObject(next);
	}

	void selectGameObject(Selectable selectable)
	{

		if (selectable != null) {
			InputField inputfield = selectable.GetComponent<InputField>();
			// The simulated click activates the field for typing, as a mouse click would.
			if (inputfield != null)
				inputfield.OnPointerClick(new PointerEventData(_system));  
			
			_system.SetSelectedGameObject(selectable.gameObject, new BaseEventData(_system));
		}
	}
}
