using UnityEngine;

/// <summary>
/// Runs a game: the rounds, the fence, explosions, coins, and the record kept at game over.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager Singleton;

	public GameObject ExplosionPrefab;
	public float ExplosionLifetime = 0.5f;

	// Fence damage a second from each enemy standing at the fence.
	public float BorderDamagePerSecond = 5f;

	// 0 in round 1, one more with each new round.
	public int ExtraDifficulty;
	public int Round;
	public int CoinsGotThisGame;

	// On UIManager's 0 to 100 slider scale.
	public float FenceHealth = 100f;

	float _startTime;
	bool _gameOver;

	void Awake ()
	{
		Singleton = this;
	}

	void Start ()
	{
		SoundManager.Singleton.PlayGameStartSound();
		_startTime = Time.time;
		NextRound();
	}

	public void NextRound()
	{
		Round ++;
		ExtraDifficulty = Round - 1;
		EnemyManager.Singleton.StartRound(Round);
	}

	public void DamageBorder(int damage)
	{
		FenceHealth -= damage;
		UpdateFence();
	}

	public void OnEnemyHittingBorder()
	{
		FenceHealth -= BorderDamagePerSecond * Time.deltaTime;
		UpdateFence();
	}

	void UpdateFence()
	{
		UIManager.Singleton.UpdateFenceSlider(FenceHealth);

		if(FenceHealth <= 0f && !_gameOver)
		{
			GameOver();
		}
	}

	public void CreateExplosion(Vector3 position)
	{
		Destroy(Instantiate(ExplosionPrefab, position, Quaternion.identity), ExplosionLifetime);
		SoundManager.Singleton.PlayExplosionSound();
	}

	public void GetCoin(Vector3 position)
	{
		GlobalVariables.Coins ++;
		CoinsGotThisGame ++;
		UIManager.Singleton.UpdateCoinsText();
		SoundManager.Singleton.PlayCoinSound();
	}

	/// <summary>
	/// Stops the game and saves the coins; the record (kills, round, seconds played) is kept only
	/// when this game's kills beat the stored score.
	/// </summary>
	void GameOver()
	{
		_gameOver = true;
		Time.timeScale = 0f;
		SaveManager.Singleton.SaveCoins();

		int score = EnemyManager.Singleton.EnemiesDied;
		if(score > PlayerPrefs.GetInt("Score",0))
		{
			PlayerPrefs.SetInt("Score",score);
			PlayerPrefs.SetInt("Round",Round);
			PlayerPrefs.SetFloat("Time",Time.time - _startTime);
			PlayerPrefs.Save();
		}

		UIManager.Singleton.ShowGameOver();
	}
}
