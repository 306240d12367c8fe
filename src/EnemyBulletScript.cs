/*
 * Enemy projectile that aims at the player's position when it spawns and keeps that velocity. It
 * damages the player on contact and is destroyed by any hit that is not an enemy, item or bullet.
 * It is also destroyed after secondsToDestroySelfe.
 */
using System.Collections;
using UnityEngine;

public class EnemyBulletScript : MonoBehaviour
{
	GameObject target;
	public float speed;
	Rigidbody2D rb;
	public float secondsToDestroySelfe;
	public float bulletDamage; // dmg var for bullets

	private void Start()
	{
		StartCoroutine(DestroyBulletAfterSeconds());// the wait starts
		rb = GetComponent<Rigidbody2D>();
		target = GameObject.FindGameObjectWithTag("Player");
		// The direction is taken once and normalized, so the bullet moves at `speed` units per
		// second and does not follow the player afterwards.
		Vector2 dir = (target.transform.position - transform.position).normalized * speed;
		rb.velocity = new Vector2(dir.x, dir.y);
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.tag == "Enemy")
		{
			return; // ignore enemys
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
