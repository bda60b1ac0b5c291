/*
 * Slides a records button 100 units left, or back to its start, on each press, and flips its
 * arrow.
 */
using UnityEngine;
using DG.Tweening;

public class RecordButton : MonoBehaviour {

	public Transform Arrow;
	public bool Opened;

	Vector3 _initialLocalPos;

	void Start ()
	{
		_initialLocalPos = transform.localPosition;
	}
	
	public void ToggleRecords()
	{
		// Kills a running tween so a quick second press starts from the current position.
		transform.DOKill(false);

		if(!Opened)
		{
			transform.DOLocalMoveX(_initialLocalPos.x - 100f, 0.5f);
			Arrow.localScale = new Vector3(-1f,1f,1f);
			Opened = true;
		}
		else
		{
			transform.DOLocalMove(_initialLocalPos, 0.5f);
			Arrow.localScale = new Vector3(1f,1f,1f);
			Opened = false;
		}
	}
}
