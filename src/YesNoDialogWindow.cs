using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirmation panel with a title, a message and two buttons; each button hides the panel, then runs
/// the action kept for it, if any.
/// </summary>
public class YesNoDialogWindow : MonoBehaviour {

	public Text txtTitle;
	public Text txtMessage;
	public Text txtYes;
	public Text txtNo;

	System.Action _onYes;
	System.Action _onNo;

	public void SetYesNoActions(System.Action onYes, System.Action onNo)
	{
		_onYes = onYes;
		_onNo = onNo;
	}

	public void Show(string title, string message, string yes, string no)
	{
		txtTitle.text = title;
		txtMessage.text = message;
		txtYes.text = yes;
		txtNo.text = no;
		gameObject.SetActive(true);
	}

	public void OnYes()
	{
		gameObject.SetActive(false);
		if(_onYes != null) _onYes();
	}

	public void OnNo()
	{
		gameObject.SetActive(false);
		if(_onNo != null) _onNo();
	}
}
