/*
 * Drifts slowly downward, turning its first child 30 degrees per shot and spawning a bullet at
 * that child's first child, so shots sweep in a spiral; it damages a Player on contact and
 * destroys itself on other non-ignored hits or after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpiralBulletSpawner : MonoBehaviour
{
    public float secondsToDestroySelfe;
    public float bulletDamage;
    public float timeToSpawnBullet;
    public GameObject NormalBullet;
    public int bulletRotation;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.down * 0.65f, ForceMode2D.Impulse);
        StartCoroutine(DestroyBulletAfterSeconds());
        StartCoroutine(RotateAndShoot());
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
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

    IEnumerator RotateAndShoot()
    {
        while (true)
        {
            // Turning the child first swings the grandchild spawn point around the spawner, which
            // sets where each new bullet appears.
            gameObject.transform.GetChild(0).Rotate(new Vector3(0, 0, 30));
            Instantiate(NormalBullet, gameObject.transform.GetChild(0).transform.GetChild(0).transform.position, Quaternion.Euler(new Vector3(0, 0, bulletRotation)));

            yield return new WaitForSeconds(timeToSpawnBullet);

            // Grows by 30 per shot to match the child's turn, e.g. 0, 30, 60, giving each bullet's
            // Z rotation.
            bulletRotation += 30;
            
            
            
        }
    }
}
