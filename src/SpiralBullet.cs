/*
 * Launches the bullet toward its first child, damages a Player it touches, and destroys itself on
 * other non-ignored contacts or after secondsToDestroySelfe.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpiralBullet : MonoBehaviour
{
    public float secondsToDestroySelfe;
    public float bulletDamage;
    public GameObject StartPoint;

    // Start is called before the first frame update
    void Start()
    {
        StartPoint = gameObject.transform.GetChild(0).gameObject;

        // The impulse is the child's offset times 5, so a child one unit ahead gives a velocity
        // change of 5 divided by the body's mass.
        gameObject.GetComponent<Rigidbody2D>().AddForce((StartPoint.transform.position - transform.position) * 5, ForceMode2D.Impulse);
        
        StartCoroutine(DestroyBulletAfterSeconds());
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Enemy, Item and Bullet contacts leave the bullet alone; any other tag, Player included,
        // destroys it.
        if (collision.tag != "Enemy")
        {
            if (collision.tag == "Item" || collision.tag == "Bullet")
            {
                return;
            }
            else if (collision.tag == "Player")
            {
                collision.GetComponent<PlayerHealthScript>().DealDmg(bulletDamage);
            }

            Destroy(gameObject);
        }
    }

    IEnumerator DestroyBulletAfterSeconds()
    {
        while (true)
        {

            yield return new WaitForSeconds(secondsToDestroySelfe);

            Destroy(gameObject);

            
        }
        
    }
}
