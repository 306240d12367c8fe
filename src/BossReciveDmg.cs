/*
 * Tracks the boss's health and shows its health bar from the first hit on. When the boss dies it
 * raises the background music again, spawns the portal, scatters every loot item and removes the
 * boss. Start mutes the scene's background music while the boss sounds play.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossReciveDmg : MonoBehaviour
{
    public float maxHealth;
    public float currentHealth;

    private bool isDead;

    public GameObject healthBar;
    public Slider healthBarSlider;

    public GameObject[] loot;
    public GameObject portal;

    [SerializeField] private AudioSource BossSound;
    [SerializeField] private AudioSource BossMusicTrack;

    [SerializeField] private AudioSource BackGroundMusic;

	private void Start()
	{
        currentHealth = maxHealth;
        // Start throws here if there is no scene object named "BackgroundMusic".
        BackGroundMusic = GameObject.Find("BackgroundMusic").GetComponent<AudioSource>();
        BossSound.Play();
        BossMusicTrack.Play();
        BackGroundMusic.volume = 0f;


    }

	public void DealDmg(float dmg)
    {
        healthBar.SetActive(true);
        currentHealth -= dmg;
        DeathCheck();
        // The slider is updated after DeathCheck and reads currentHealth / maxHealth; this can go
        // below 0 on the killing hit.
        healthBarSlider.value = CalculateHealthPercentage();
    }
    private void DeathCheck()
    {
        // Destroy waits for the end of the frame, so a second hit in the same step must not die again.
        if (currentHealth <= 0 && !isDead)
        {
            isDead = true;
            // 100% loot
            BackGroundMusic.volume = 0.75f;
            Instantiate(portal, transform.position, Quaternion.identity);

            for (int i = 0; i < loot.Length; i++)
            {
                // Each loot item lands within ±1 unit of the boss on both axes.
                Instantiate(loot[i],
                        new Vector3(transform.position.x + Random.Range(-1f, 1f), transform.position.y + Random.Range(-1f, 1f), transform.position.z), Quaternion.identity);
            }

            Destroy(gameObject);
        }
    }

    private float CalculateHealthPercentage()
    {
        // For example, 30 / 120 = 0.25. maxHealth must be nonzero.
        return currentHealth / maxHealth;
    }
}
