/*
 * Melee enemy that chases the player once the player is within followDistance and turns its visual
 * child to face the player. On contact it pushes itself away from the player and deals Damage, at
 * most once per invizTime window. Start needs an object tagged Player and one named "ZombieSound".
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour
{
    [Header("Enemy's thingies:")]
    public float speed = 0.65f;
    public float followDistance = 0.3f;
    public float Damage;

    /// <summary>
    /// Damage is allowed once this falls below 0. After a hit it is reset to 1, whatever the
    /// serialized starting value was.
    /// </summary>
    [SerializeField] private float invizTime = 1;
    private Transform target;
    private Vector2 dir;

    private GameObject player;
    public float pushForce;

    [SerializeField] private AudioSource ZombieSound;


    // find my target that the tag is Player
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        player = GameObject.FindGameObjectWithTag("Player");
        ZombieSound = GameObject.Find("ZombieSound").GetComponent<AudioSource>();
        ZombieSound.Play();

    }

    // Update is called once per frame
    void Update()
    {

            if (target != null)
            {
                //check if the target is in across of the min follow distance
                if (Vector2.Distance(target.position, transform.position) < followDistance)
                {
                    transform.position = Vector2.MoveTowards(this.transform.position, target.transform.position, speed * Time.deltaTime);
                    GetFacingDirecetion();
                }

                // The countdown runs even when the player is out of range, so the first contact
                // after a long wait always deals damage.
                invizTime -= Time.deltaTime;
            }

    }

    void OnDrawGizmosSelected() // gizmo draw for the range way
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, followDistance);
    }

    void GetFacingDirecetion()
    {
        dir = new Vector2(target.position.x - transform.position.x, target.position.y - transform.position.y).normalized;

        // A dir.x below 0.01, including 0, mirrors child 1 to face left. A value of exactly 0.01
        // keeps the previous facing.
        if (dir.x < 0.01f)
        {
            gameObject.transform.GetChild(1).localScale = new Vector3(-1, 1, 1);
        }
        else if (dir.x > 0.01f)
        {
            gameObject.transform.GetChild(1).localScale = new Vector3(1, 1, 1);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Player")
        {           
            // The vector points from the player to the enemy, so the impulse knocks the enemy away
            // from the player.
            Vector3 dif = (transform.position - player.transform.position).normalized;
            gameObject.GetComponent<Rigidbody2D>().AddForce(dif * pushForce, ForceMode2D.Impulse);
            
            // With the default of 1, damage lands on contact once a second has passed, then again
            // only after 1 more second.
            if (invizTime < 0)
            {
                player.GetComponent<PlayerHealthScript>().DealDmg(Damage);
                invizTime = 1;
            }
        }
    }
}
