using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the stored score, round and time in the records panel; a time of zero means no game has
/// been recorded, and the panel's own texts stand.
/// </summary>
public class RecordManager : MonoBehaviour {

	public Text txtScore;
	public Text txtRound;
	public Text txtTime;

	void Start ()
	{
		int score = PlayerPrefs.GetInt("Score",0);
		int round = PlayerPrefs.GetInt("Round",1);
		float time = PlayerPrefs.GetFloat("Time",0f);

		if(time != 0f)
		{
			System.TimeSpan gameTime = System.TimeSpan.FromSeconds(time);
			txtScore.text = score.ToString();
			txtRound.text = round.ToString();
			txtTime.text = string.Format("{0}:{1:00}", (int)gameTime.TotalMinutes, gameTime.Seconds);
		}
	}
}
