using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawns each round's enemies, keeps the living ones and counts the dead by type.
/// </summary>
public class EnemyManager : MonoBehaviour {

	public static EnemyManager Singleton;

	// One prefab per Enemy.EnemyType, in the enum's order.
	public GameObject[] EnemyPrefabs;
	public float SpawnInterval = 1f;

	public int WalkersDied;
	public int ShieldersDied;
	public int BombersDied;
	public int SuperArmorsDied;
	public int SuperBombersDied;
	public int RunnersDied;

	List<GameObject> _enemies = new List<GameObject>();
	int _toSpawn;

	void Awake ()
	{
		Singleton = this;
	}

	public int EnemiesDied
	{
		get { return WalkersDied + ShieldersDied + BombersDied + SuperArmorsDied + SuperBombersDied + RunnersDied; }
	}

	/// <summary>
	/// Round r brings 5 + r enemies, one each SpawnInterval, drawn from the first r types.
	/// </summary>
	public void StartRound(int round)
	{
		_toSpawn = 5 + round;
		StartCoroutine(SpawnRound(System.Math.Min(round, EnemyPrefabs.Length)));
	}

	IEnumerator SpawnRound(int types)
	{
		while(_toSpawn > 0)
		{
			yield return new WaitForSeconds(SpawnInterval);
			// Listed at once, so the round cannot look cleared before the new enemy's Start lists it.
			_enemies.Add(Instantiate(EnemyPrefabs[Random.Range(0, types)], new Vector3(Random.Range(-2.5f, 2.5f), 6f, 0f), Quaternion.identity));
			_toSpawn --;
		}
	}

	/// <summary>
	/// The first SuperArmor, SuperBomber and Runner ever met are marked seen and saved at once.
	/// </summary>
	public void AddToEnemyList(GameObject enemy)
	{
		if(!_enemies.Contains(enemy))
		{
			_enemies.Add(enemy);
		}

		switch(enemy.GetComponent<Enemy>().Type)
		{
			case Enemy.EnemyType.SuperArmor:
				if(GlobalVariables.SeenSuperArmor) return;
				GlobalVariables.SeenSuperArmor = true;
				break;
			case Enemy.EnemyType.SuperBomber:
				if(GlobalVariables.SeenSuperBomber) return;
				GlobalVariables.SeenSuperBomber = true;
				break;
			case Enemy.EnemyType.Runner:
				if(GlobalVariables.SeenRunner) return;
				GlobalVariables.SeenRunner = true;
				break;
			default:
				return;
		}

		SaveManager.Singleton.SaveSeenEnemies();
	}

	public void OnEnemyDeath(GameObject enemy)
	{
		_enemies.Remove(enemy);

		switch(enemy.GetComponent<Enemy>().Type)
		{
			case Enemy.EnemyType.Walker: WalkersDied ++; break;
			case Enemy.EnemyType.Shielder: ShieldersDied ++; break;
			case Enemy.EnemyType.Bomber: BombersDied ++; break;
			case Enemy.EnemyType.SuperArmor: SuperArmorsDied ++; break;
			case Enemy.EnemyType.SuperBomber: SuperBombersDied ++; break;
			case Enemy.EnemyType.Runner: RunnersDied ++; break;
		}

		UIManager.Singleton.UpdateEnemiesDied(EnemiesDied);

		// The round ends once all its enemies have come and died.
		if(_toSpawn == 0 && _enemies.Count == 0)
		{
			GameManager.Singleton.NextRound();
		}
	}
}
