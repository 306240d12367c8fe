/*
 * Damages a Player entering this trigger by fireDmg, then blocks further hits for one second via
 * invizTime, which each physics step counts down; a hit needs invizTime below zero.
 */
using UnityEngine;

public class VulcanDmg : MonoBehaviour
{
    public float fireDmg;

    public float invizTime;

    private void FixedUpdate()
    {
        invizTime -= Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision && collision.tag != "Enemy")
        {
            if (collision.tag == "Item" || collision.tag == "Bullet")
            {
                return;
            }
            else if (collision.tag == "Player" && invizTime < 0)
            {

                collision.GetComponent<PlayerHealthScript>().DealDmg(fireDmg);
                invizTime = 1;
            }
        }
    }
}
