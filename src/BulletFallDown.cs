/*
 * Enemy projectile that drops downward once it spawns. It damages the player on contact and is
 * destroyed by any hit that is not an enemy, item or bullet. It is also destroyed after
 * secondsToDestroySelfe.
 */
using System.Collections;
using UnityEngine;

public class BulletFallDown : MonoBehaviour
{
    public float secondsToDestroySelfe;
    public float bulletDamage; // dmg var for bullets

    private void Start()
    {
        // A single impulse of 0.75 is applied, so the starting speed is 0.75 divided by the body's
        // mass.
        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.down*0.75f, ForceMode2D.Impulse);
        StartCoroutine(DestroyBulletAfterSeconds());
    }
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

    private IEnumerator DestroyBulletAfterSeconds()
    {
        while (true)
        {
            yield return new WaitForSeconds(secondsToDestroySelfe);
            // Destroy also stops this coroutine, so the loop body finishes only once.
            Destroy(gameObject);
        }
    }
}
