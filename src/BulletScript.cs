/*
 * Player projectile. It passes through the player, items and bullets, damages a regular enemy or a
 * boss, and is destroyed on any other contact. It is also destroyed after `seconds`.
 */
using System.Collections;
using UnityEngine;

public class BulletScript : MonoBehaviour
{
	/// <summary>
	/// An int, so the lifetime is always a whole number of seconds.
	/// </summary>
	public int seconds = 5;
	public float dmg ;
	// Start is called before the first frame update
	void Start()
    {
        StartCoroutine(DestroyBulletAfterSeconds());
    }

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.tag == "Player")
		{
			return;
		}

        if (collision.tag == "Item" || collision.tag == "Bullet")
        {
            return;
		}
        //taking dmg
		if (collision.GetComponent<EnemyReciveDamage>()!=null)
		{
			collision.GetComponent<EnemyReciveDamage>().DealDmg(dmg);
		}
        else if (collision.GetComponent<BossReciveDmg>() != null)
        {
            collision.GetComponent<BossReciveDmg>().DealDmg(dmg);
        }
        // autodestroy
        Destroy(gameObject);
    }

	private IEnumerator DestroyBulletAfterSeconds()
	{
        Debug.Log("Counting to 5...");
        while (true)
		{
			yield return new WaitForSeconds(seconds);
			Destroy(gameObject);
			// This log still runs, because Destroy takes effect at the end of the frame.
			Debug.Log("Bullet destroyed becouse it did not hit anything.");
		}
	}
}
