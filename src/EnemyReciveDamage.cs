/*
 * Tracks a regular enemy's health and shows its health bar from the first hit on. On death it may
 * drop an item, using a roll made at spawn. The isDead flag makes the death steps run once.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyReciveDamage : MonoBehaviour
{
    public float maxHealth;
    public float currentHealth;

    private bool isDead;

    public GameObject healthBar;
    public Slider healthBarSlider;

    //dropchance
    [SerializeField] int dropChance;
    public GameObject healthCapsule;
    public GameObject Potion;

    private void Start()
    {
        currentHealth = maxHealth;
        // The int overload excludes the upper bound, giving 0–11. A roll of 9, 10 or 11 drops a
        // health capsule (3 in 12), 0 or 1 drops a potion (2 in 12), and 2–8 drops nothing.
        dropChance = Random.Range(0, 12);
    }

    public void DealDmg(float dmg)
    {
        healthBar.SetActive(true);
        currentHealth -= dmg;
        DeathCheck();
        // This is updated after DeathCheck and can go below 0 on the killing hit.
        healthBarSlider.value = CalculateHealthPercentage();
    }
    private void DeathCheck()
    {
        // Destroy waits for the end of the frame, so a second hit in the same step must not die again.
        if (currentHealth <= 0 && !isDead)
        {
            isDead = true;
            //drop goud
            if(dropChance>=9)
            {
                Instantiate(healthCapsule,
                    transform.position,
                    Quaternion.identity);
            }
            else if(dropChance <= 1)
            {
                Instantiate(Potion,
                    transform.position,
                    Quaternion.identity);
            }
   
            Destroy(gameObject);
        }
    }

    private float CalculateHealthPercentage()
    {
        // For example, 15 / 60 = 0.25. maxHealth must be nonzero.
        return currentHealth / maxHealth;
    }
}
