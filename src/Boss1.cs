using System.Collections;
using UnityEngine;

/// <summary>
/// Ranged boss that fires from two barrels, summons shooter minions at 65% health and starts a
/// spiral volley at 35%.
/// </summary>
public class Boss1 : MonoBehaviour
{
    [Header("Boss's thingies:")]
    public float speed = 0.65f;
    public float followDistance = 0.3f;

    public float dmg = 12; // dmg val for bullets

    private Transform target;
    private Vector3 dir; // getting the facing direction

    public float shootingRange;
    public GameObject bullet;
    public GameObject[] weaponBarrel;

    public GameObject BigWeaponBarel;
    public GameObject BigBarrel;

    public float fireRate;
    private float nextFireTime; // time between each shot

    public bool isHalfHealth;
    public GameObject BigBullet;
    public GameObject[] EnemyShooterMinion;
	public bool summon;

	private int maxShots= 21;
	Rigidbody2D rb;

	// find my target that the tag is Player
	// Start is called before the first frame update
	void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        isHalfHealth = false;
        summon = false;
        // Start overwrites the inspector value, so the normal fire interval is always 1.25
        // seconds.
        fireRate = 1.25f;
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
           
            //check if the target is in shooting range, otherwise follow within the follow distance
            if (Vector2.Distance(target.position, transform.position) <= shootingRange)
            {
                if (nextFireTime < Time.time) // shooting 2 projictiles
                {
                    // Both barrels fire in the same frame, so each cooldown releases two bullets.
                    // Each bullet gets the dmg of the enemy.
                    Instantiate(bullet, weaponBarrel[0].transform.position, Quaternion.identity).GetComponent<EnemyBulletScript>().bulletDamage = dmg;
                    Instantiate(bullet, weaponBarrel[1].transform.position, Quaternion.identity).GetComponent<EnemyBulletScript>().bulletDamage = dmg;

                    // With fireRate 1.25, a shot at t=10 allows the next one after t=11.25.
                    nextFireTime = Time.time + fireRate;
                }
            }
            else if (Vector2.Distance(target.position, transform.position) < followDistance)
            {
                transform.position = Vector2.MoveTowards(this.transform.position, target.transform.position, speed * Time.deltaTime);
            }
        }
    }

    void LateUpdate()
    {
        RotateTowardsPlayer();

        // The flag makes this trigger once; after it, the interval drops to 0.85 seconds for the
        // rest of the fight.
        if (gameObject.GetComponent<BossReciveDmg>().currentHealth <= (gameObject.GetComponent<BossReciveDmg>().maxHealth * 0.35)&& !isHalfHealth)
        {
            StartCoroutine(BulletTime());
            isHalfHealth = true;
            fireRate = 0.85f;
        }
		// Runs before the 35% check in health terms, so minions always come first. For maxHealth
		// 200, summoning starts at 130 or below.
		if (gameObject.GetComponent<BossReciveDmg>().currentHealth <= (gameObject.GetComponent<BossReciveDmg>().maxHealth * 0.65) && !summon)
		{
			for(int i = 0; i< EnemyShooterMinion.Length;i++)
			{
				// Each minion lands within 2 units of the boss on both axes.
				Instantiate(EnemyShooterMinion[i],
						new Vector3(transform.position.x + Random.Range(-2f, 2f),transform.position.y + Random.Range(-2f, 2f),transform.position.z),Quaternion.identity);
			}
			summon = true;
		}
	}

	void OnDrawGizmosSelected() // gizmo draw for the range way
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, followDistance);
		Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, shootingRange);
    }

	/// <summary>
	/// Adds 90 degrees to the atan2 angle, which lines up a sprite drawn facing down with the
	/// player.
	/// </summary>
	void RotateTowardsPlayer()
	{
		if (target != null)
		{
			dir = target.position - transform.position;

			float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
			rb.rotation = angle + 90;
		}
	}

    /// <summary>
    /// Each call turns the barrel pivot 32 degrees before firing, so successive shots sweep around
    /// the boss.
    /// </summary>
    private void ShootManyBullet()
    {
        BigWeaponBarel.transform.Rotate(new Vector3(0, 0, 32f));
        Instantiate(BigBullet, BigBarrel.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Fires 21 shots 0.2 seconds apart, about 4 seconds in all; 21 × 32 = 672 degrees, nearly two
    /// turns.
    /// </summary>
    private IEnumerator BulletTime()
    {
        for (int i = 0; i < maxShots; i++)
        {
            ShootManyBullet();
            Debug.Log("Shots: " + i);
            yield return new WaitForSeconds(0.2f);
        }
    }
}
