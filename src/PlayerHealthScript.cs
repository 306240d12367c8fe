/*
 * Connects the player's health to the HUD. HP and the potion count live on GameManager so they
 * persist across scenes. This script reads maxHealth from GameManager.healthLevel at the current
 * upgrade level. After each change to HP it clamps it and updates the slider, its gradient colour
 * and the "HP/max" text. Damage that brings HP to 0 or below shows the death screen, sets IsDead
 * and destroys the player object. Start also records the active scene as GameManager.LevelName,
 * which is what gets saved and reloaded.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro; 
using UnityEngine.SceneManagement;

public class PlayerHealthScript : MonoBehaviour
{
    public GameManager instance; 
    public float maxHealth;
    public Slider slider;
    public Gradient healthColor;
    public Image fill;
    public TextMeshProUGUI healthNumbers;
    public GameObject DeathScreen;
    public TextMeshProUGUI PotionText;
    public TextMeshProUGUI CoinText;
    public AudioSource HealSound;
    public AudioSource Hurt;


    void Start() {
        DeathScreen.SetActive(false);
        GameManager.instance.IsDead = false;

        CoinText = GameObject.Find("CoinsText").gameObject.GetComponent<TextMeshProUGUI>();
        // The upgrade level indexes healthLevel, so healthLevel must have more entries than
        // maxHealthLevel.
        maxHealth = GameManager.instance.healthLevel[GameManager.instance.maxHealthLevel];
        slider.value = CalculateHealthPercentage();
        fill.color = healthColor.Evaluate(1f);
        healthNumbers.text = GameManager.instance.HP.ToString() + "/" + maxHealth.ToString();
        PotionText.SetText("Potions: " + GameManager.instance.PotionNumber.ToString());

        SetHealthText();
        slider.value = CalculateHealthPercentage();
        fill.color = healthColor.Evaluate(slider.normalizedValue);
        CoinText.SetText("Coins: " + GameManager.instance.Coins.ToString());


        // Recorded on every level start, so SaveState and ReloadScene use the scene the player is
        // actually in.
        GameManager.instance.LevelName = SceneManager.GetActiveScene().name; 
    }

    /// <summary>
    /// Destroy in DeathCheck takes effect only at the end of the frame, so the UI update and Hurt
    /// sound below still run on death.
    /// </summary>
    public void DealDmg(float dmg) {
        GameManager.instance.HP -= dmg;
        DeathCheck();
        
        slider.value = CalculateHealthPercentage();
        fill.color = healthColor.Evaluate(slider.normalizedValue);
        SetHealthText();
        Hurt.Play();
    }

    public void Heal(float heal) {
        GameManager.instance.HP += heal;
        CheckOverHeal();

        slider.value = CalculateHealthPercentage();
        fill.color = healthColor.Evaluate(slider.normalizedValue);
        SetHealthText();

    }

    /// <summary>
    /// Does nothing when no potions are left. Example: HP 80 of max 100 with a 35 potion gives 115,
    /// which is clamped to 100, and one potion is used.
    /// </summary>
    public void HealWithPotion(float healPotion) {
        if (GameManager.instance.PotionNumber > 0) { 
            GameManager.instance.HP += healPotion;
            CheckOverHeal();

            slider.value = CalculateHealthPercentage();
            fill.color = healthColor.Evaluate(slider.normalizedValue);
            SetHealthText();

            GameManager.instance.PotionNumber--;
            SetPotionTextNumber();
            HealSound.Play();
        }
    }

    public void SetPotionTextNumber() {
        PotionText.SetText("Potions: " + GameManager.instance.PotionNumber.ToString());
    }

    private void CheckOverHeal() {
        if (GameManager.instance.HP > maxHealth ) {
            GameManager.instance.HP = maxHealth;
        } 
    }

    private void DeathCheck() {
        if (GameManager.instance.HP <= 0) {
            DeathScreen.SetActive(true);
            GameManager.instance.IsDead = true;
            Destroy(gameObject);
        }
    }

    private float CalculateHealthPercentage() {
        // Example: HP 45 with maxHealth 150 gives 0.3 as the slider value.
        return GameManager.instance.HP / maxHealth;
    }

    private void SetHealthText() {
        healthNumbers.text = GameManager.instance.HP.ToString() + "/" + maxHealth.ToString();
    }

    //Gets called after upgrading maxHealth
    public void SetHealthValues() {
        GameManager.instance.HP = GameManager.instance.healthLevel[GameManager.instance.maxHealthLevel];
        slider.value = CalculateHealthPercentage();
        fill.color = healthColor.Evaluate(slider.normalizedValue);
        SetHealthText();
    }
}
