using UnityEngine;

/// <summary>
/// Reads the stored score, round and time; a time of zero means no game has been recorded.
/// </summary>
public class RecordManager : MonoBehaviour {

	void Start ()
	{
		int score = PlayerPrefs.GetInt("Score",0);
		int round = PlayerPrefs.GetInt("Round",1);
		float time = PlayerPrefs.GetFloat("Time",0f);

		if(time != 0f)
		{
			System.TimeSpan gameTime = System.TimeSpan.FromSeconds(time);
		}
	}
}
