using System.Collections;
using UnityEngine;

public class BigBulletScript : MonoBehaviour
{
    public GameObject Self;
    public float secondsToDestroySelfe;
    public float bulletDamage; // dmg var for bullets

    /// <summary>
    /// Launch direction is taken from the boss's position, so the bullet flies straight away from
    /// the boss's center.
    /// </summary>
    private void Start()
    {
        //get the enemy that shot thins bullet
        Self = GameObject.Find("Boss1(Clone)");
        //addforce to the bullet many times the direction of the enemy..
        gameObject.GetComponent<Rigidbody2D>().AddForce((transform.position - Self.transform.position) * 3.5f, ForceMode2D.Impulse);
        //call the delete after seconds
        StartCoroutine(DestroyBulletAfterSeconds());
    }
    /// <summary>
    /// Enemies, items and other bullets pass through; anything else stops the bullet, and the
    /// player also takes damage.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy")
        {
            return;
        }

        if (collision.tag == "Item" || collision.tag == "Bullet")
        {
            return;
        }

        if (collision.tag == "Player")
        {
            collision.GetComponent<PlayerHealthScript>().DealDmg(bulletDamage);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// The first destroy ends the object, so the loop body runs once.
    /// </summary>
    private IEnumerator DestroyBulletAfterSeconds()
    {
        while (true)
        {
            yield return new WaitForSeconds(secondsToDestroySelfe);
            Destroy(gameObject);
        }
    }
}
