/*
 * Moves the boss toward a hover point offset vertically from the player and fires in timed cycles,
 * with more added at health thresholds. Each time nextFireTime has passed, Update starts two
 * coroutines: one fires a burst from the middle barrel, and one fires a big bullet from the right
 * or left barrel. The side shot pushes nextFireTime forward by fireRate, so that shot sets the
 * pace of the cycle. LateUpdate reads BossReciveDmg on the same object to spawn minions and switch
 * on the vulcans fetched in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss2 : MonoBehaviour
{
    [Header("Boss's thingies:")]
    public float speed = 3;
    public float dmg = 12;
    private Transform target;

    /// <summary>
    /// Recomputed every frame from the player's position, so the boss keeps tracking a moving
    /// player.
    /// </summary>
    public Vector2 HoverPoint;
    public float yOffset;
    public GameObject[] weaponBarrel;


    /// <summary>
    /// Only ShootLeft and ShootRight use this to push nextFireTime, and MiddleShooting also divides
    /// by it to space its shots.
    /// </summary>
    public float fireRate; // time between each shot
    private float nextFireTime;
    /// <summary>
    /// Used as the shot count of each middle burst. The loop compares it with an int counter, so
    /// 2.5 gives three shots (i = 0, 1, 2) and 0 gives none.
    /// </summary>
    public float normalFireRate;

    public bool isHalfHealth;

    /// <summary>
    /// True means the next side shot comes from weaponBarrel[2]; each side shot flips it.
    /// </summary>
    public bool RightOrLeft = true;
    public bool summon1;

    public GameObject BigBullet;
    public GameObject NormalBullet;

    private Vector3 MiddleShootingPoint;
    public float xRandomRange = 1f;

    // summoning
    public GameObject[] EnemyMeleeMinion;
    public GameObject[] EnemyShooterMinion;

    public GameObject[] vulcans;

    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        isHalfHealth = false;
        summon1 = false;
        // Replaces the inspector array with the list held by the VulcanOnOff on the scene object
        // named "Vulcans". If that object is absent, Start throws here.
        vulcans = GameObject.Find("Vulcans").GetComponent<VulcanOnOff>().vulcans;
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            HoverPoint = target.transform.position;
            HoverPoint += new Vector2(0, yOffset);

            transform.position = Vector2.MoveTowards(this.transform.position, HoverPoint, speed * Time.deltaTime);

            // nextFireTime starts at 0, so the first cycle begins on the first frame that has a
            // target.
            if (nextFireTime < Time.time) // shooting 2 projictiles
            {
                StartCoroutine(MiddleShooting());
                StartCoroutine(WaitForSwitchSide());
            }
        }
    }
    /// <summary>
    /// The 75% block comes after the 50% block. If one hit drops health from above 75% to 50% or
    /// below, the 50% block runs first and the 75% block leaves every vulcan child on.
    /// </summary>
    void LateUpdate()
    {
        if (gameObject.GetComponent<BossReciveDmg>().currentHealth <= (gameObject.GetComponent<BossReciveDmg>().maxHealth * 0.5) && !isHalfHealth)
        {
            for (int i = 0; i < EnemyShooterMinion.Length; i++)
            {
                Instantiate(EnemyShooterMinion[i],
                        new Vector3(transform.position.x + Random.Range(-2f, 2f), transform.position.y + -1.5f, transform.position.z), Quaternion.identity);
            }

            isHalfHealth = true;
            // This only turns on the first child of each vulcan; the vulcan objects themselves are
            // switched on in the 75% block.
            for (int i = 0; i < vulcans.Length; i++)
            {
                vulcans[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        if (gameObject.GetComponent<BossReciveDmg>().currentHealth <= (gameObject.GetComponent<BossReciveDmg>().maxHealth * 0.75) && !summon1)
        {
            for (int i = 0; i < EnemyMeleeMinion.Length; i++)
            {
                Instantiate(EnemyMeleeMinion[i],
                        new Vector3(transform.position.x + Random.Range(-2f, 2f), transform.position.y + -1.5f, transform.position.z), Quaternion.identity);
            }
            summon1 = true;

            
            for (int i = 0; i < vulcans.Length; i++)
            {
                vulcans[i].SetActive(true);
                // In the usual order, the 75% threshold is reached before 50%, so the children
                // start off here and the 50% block turns them on later.
                vulcans[i].transform.GetChild(0).gameObject.SetActive(isHalfHealth);

            }
        }
    }

    private void ShootLeft()
    {
            // weaponBarrel needs at least three entries: 0 is the middle barrel, 1 is left and 2
            // is right. The big bullet prefab must carry a SpiralBulletSpawner.
            Instantiate(BigBullet, weaponBarrel[1].transform.position, Quaternion.identity).GetComponent<SpiralBulletSpawner>().bulletDamage = dmg;
            RightOrLeft = true;
            nextFireTime = Time.time + fireRate;
    }
    private void ShootRight()
    {
                        Instantiate(BigBullet, weaponBarrel[2].transform.position, Quaternion.identity).GetComponent<SpiralBulletSpawner>().bulletDamage = dmg;
                        RightOrLeft = false;
                        nextFireTime = Time.time + fireRate;
    }
    public void ShootMiddle()
    {

        MiddleShootingPoint = weaponBarrel[0].transform.position + new Vector3(Random.Range(-xRandomRange, xRandomRange), 0f, 0f);
        Instantiate(NormalBullet, MiddleShootingPoint, Quaternion.identity);
    }

    /// <summary>
    /// Picks the side from RightOrLeft. The shoot method flips the flag and sets nextFireTime, so
    /// Update does not restart the cycle until fireRate has passed.
    /// </summary>
    private IEnumerator WaitForSwitchSide()
    {
        if (RightOrLeft)
        {
            ShootRight();
            yield return new WaitForSeconds(0.1f);
        }
        else if (!RightOrLeft)
        {
            ShootLeft();
            yield return new WaitForSeconds(0.1f);
        }

    }

    private IEnumerator MiddleShooting()
    {
        for(int i = 0; i < normalFireRate; i++)
        {
            ShootMiddle();
            // Each wait is fireRate / normalFireRate + 1 seconds. With fireRate 2 and
            // normalFireRate 4, shots come at 0, 1.5, 3 and 4.5 s, while a new cycle starts at 2
            // s, so bursts overlap.
            yield return new WaitForSeconds(((fireRate / normalFireRate) + 1));
        }
       
    }

   
}
