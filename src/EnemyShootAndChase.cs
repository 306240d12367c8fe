using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ranged enemy that chases only between shootingRange and followDistance, and stands still and
/// fires inside shootingRange.
/// </summary>
public class EnemyShootAndChase : MonoBehaviour
{
    [Header("Enemy's thingies:")]
    public float speed = 0.65f;
    public float followDistance = 0.3f;
    public float dmg = 10; // dmg val for bullets

    private Transform target;    
    private Vector2 dir; // getting the facing direction

    public float shootingRange; 
    public GameObject bullet;
    public GameObject weaponBarrel;

    public float fireRate = 1f;
    private float nextFireTime; // time between each shot

    [SerializeField] private AudioSource SkeletonSound;


    // find my target that the tag is Player
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        // Needs a scene object named "SkeletonSound"; each spawned enemy replays it.
        SkeletonSound = GameObject.Find("SkeletonSound").GetComponent<AudioSource>();
        SkeletonSound.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            float dis = Vector2.Distance(target.position, transform.position);
            //check if the target is in across of the min follow distance but out of shooting distance then follow
            if (dis < followDistance && dis > shootingRange)
            {
                transform.position = Vector2.MoveTowards(this.transform.position, target.transform.position, speed * Time.deltaTime);
                GetFacingDirecetion();
            } //if i am in shooting distance
            else if (dis <= shootingRange)
            {
                if (nextFireTime < Time.time) // shooting a projictile
                {           
                    GetFacingDirecetion();
                    Instantiate(bullet, weaponBarrel.transform.position, Quaternion.identity).GetComponent<EnemyBulletScript>().bulletDamage = dmg; // geting the dmg of the enemy to the bullet
                    // The first shot is immediate, because nextFireTime starts at 0.
                    nextFireTime = Time.time + fireRate;
                }
            }
        }
    }

    void OnDrawGizmosSelected() // gizmo draw for the range way
  {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, followDistance);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, shootingRange);
    }

    void GetFacingDirecetion()
    {
        dir = new Vector2(target.position.x - transform.position.x, target.position.y - transform.position.y).normalized;

        // As in EnemyBase, exactly 0.01 leaves the sprite unchanged and vertical approaches face
        // left.
        if (dir.x < 0.01f)
        {
            gameObject.transform.GetChild(1).localScale = new Vector3(-1, 1, 1);
        } else if (dir.x > 0.01f)
        {
            gameObject.transform.GetChild(1).localScale = new Vector3(1, 1, 1);
        }
    }
}
