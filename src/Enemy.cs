/*
 * Moves an enemy downward until it reaches the border at y -2.5, where bombers blow up for border
 * damage and other types report a border hit. Start scales speed, health and coin chance by
 * GameManager.Singleton.ExtraDifficulty and registers the enemy with EnemyManager. Damage arrives
 * through Hit, called from outside or by explosion triggers. Die plays a sound, shakes the camera,
 * may drop a coin or explode, notifies EnemyManager and destroys the object.
 */
using UnityEngine;
using DG.Tweening;

public class Enemy : MonoBehaviour {

    public Transform EnemySprite;
	public int Health = 3;

    public float MoveSpeed = 1;

    public EnemyType Type;

    public float AnimationSpeed = 1;
    bool _alive;

    public float ChanceToDropCoin = 20;

    public bool ExplodeOnDeath;


    void Start()
    {
        _alive = true;

        transform.FindChild("Sprite").GetComponent<Animation>()["Walk"].speed = AnimationSpeed;

        EnemyManager.Singleton.AddToEnemyList(gameObject);

        // Random jitter of ±0.1 plus an eighth of the difficulty; at ExtraDifficulty 4 this lands
        // between 0.4 and 0.6 and is added to both move and animation speed.
        float addSpeed = Random.Range(-.1f, .1f) + GameManager.Singleton.ExtraDifficulty / 8.0f;

        MoveSpeed += addSpeed;
        AnimationSpeed += addSpeed;

        // Health grows with difficulty, with step bonuses above 5 and 8; base 3 at difficulty 9
        // gives 3 + 9 + 5 + 15 = 32.
        Health += GameManager.Singleton.ExtraDifficulty;

        if (GameManager.Singleton.ExtraDifficulty > 5)
            Health += 5;

        if (GameManager.Singleton.ExtraDifficulty > 8)
            Health += 15;

        ChanceToDropCoin += GameManager.Singleton.ExtraDifficulty;
    }

	void Update () 
    {
        // Below y -2.5 the enemy has reached the border.
        if (_alive && transform.position.y > -2.5f)
		    transform.Translate(transform.up * -1 * MoveSpeed * Time.deltaTime);
        else
        {
            if (Type == EnemyType.Bomber)
            {
                Die();
                GameManager.Singleton.DamageBorder(10);
            }
            else if (Type == EnemyType.SuperBomber)
            {
                Die();
                GameManager.Singleton.DamageBorder(25);
            }
            else
                GameManager.Singleton.OnEnemyHittingBorder();
        }
	}

    public void Hit(int damage)
    {
        Health -= damage;

        // Knockback pushes opposite to the walking direction and grows with
        // GlobalVariables.PushBack.
        transform.Translate(transform.up * (5 + GlobalVariables.PushBack * 2) * Time.deltaTime);

        SoundManager.Singleton.PlayEnemyHitSound();

        // A super bomber explodes on every hit; OnTriggerEnter2D ignores explosions for this type,
        // so its own blast doesn't hit it again.
        if (Type == EnemyType.SuperBomber)
            GameManager.Singleton.CreateExplosion(transform.position);
        

        if (Health <= 0)
        {
            Die();
        }
    }

    public void Die()
    {
        // Hits in the same frame as a death would otherwise count and reward it again.
        if (!_alive)
            return;

        SoundManager.Singleton.PlayEnemyDeathSound();

        // Killing running camera tweens and resetting to the origin keeps overlapping shakes from
        // leaving the camera offset.
        Camera.main.DOKill();
        Camera.main.transform.position = new Vector3(0, 0, -10);
        Camera.main.DOShakePosition(.2f,new Vector3(.3f, .3f, .3f), 50, 50);

        _alive = false;

        // The roll runs over 0 to 101 against a percentage; at difficulty 2 the chance is 22, so
        // roughly 22 rolls in 101 drop a coin.
        if (Random.Range(0.0f, 101.0f) < ChanceToDropCoin)
            GameManager.Singleton.GetCoin(transform.position);

        if (ExplodeOnDeath)
            GameManager.Singleton.CreateExplosion(transform.position);

        EnemyManager.Singleton.OnEnemyDeath(gameObject);

        Destroy(gameObject);

        
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Explosion") && Type != EnemyType.SuperBomber)
        {
            transform.Translate(transform.up * 10 * Time.deltaTime);
            // Explosion damage scales with difficulty: 3 at difficulty 0, 8 at difficulty 5.
            Hit(3 + GameManager.Singleton.ExtraDifficulty);
        }
    }


    public enum EnemyType
    {
        Walker,
        Shielder,
        Bomber,
        SuperArmor,
        SuperBomber,
        Runner
    }
}
