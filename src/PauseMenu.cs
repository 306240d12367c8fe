/*
 * Toggles pause with Escape and shows the upgrade shop labels. Pausing sets Time.timeScale to 0
 * and the static GameIsPaused flag, which the movement and shooting scripts check to ignore input;
 * resuming restores both. The upgrade buttons call GameManager, then redraw the level and next
 * price, showing "Max" once the level reaches the end of the price list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro; 


public class PauseMenu : MonoBehaviour {
    /// <summary>
    /// Static so other scripts can read it without a reference. It is not reset on scene load, so
    /// LoadMenu and GameManager.NewGame clear it through ResumeWithoutAnim.
    /// </summary>
    public static bool GameIsPaused;

    public GameObject pauseMenuUI;
    public Animator animator;

    public TextMeshProUGUI HealthLevel;
    public TextMeshProUGUI WeaponLevel;
    public TextMeshProUGUI HealthCost;
    public TextMeshProUGUI WeaponCost;

    private void Start() {
        pauseMenuUI = GameObject.Find("PauseMenu");
        animator = GameObject.Find("PauseMenu").GetComponent<Animator>();

        HealthLevel = GameObject.Find("HealthLevelText").GetComponent<TextMeshProUGUI>();
        WeaponLevel = GameObject.Find("WeaponLevelText").GetComponent<TextMeshProUGUI>();
        HealthCost = GameObject.Find("HealthCost").GetComponent<TextMeshProUGUI>();
        WeaponCost = GameObject.Find("WeaponCost").GetComponent<TextMeshProUGUI>();

        SetHealthPasueMenu();
        SetWeaponPauseMenu();
    }

    private void Update() {
        if(Input.GetKeyDown(KeyCode.Escape) && GameIsPaused == true) {
            Resume();
        } else if (Input.GetKeyDown(KeyCode.Escape) && GameIsPaused == false) {
            Pause();
        }
    }

    public void Resume() {
        animator.SetTrigger("hide");

        //Keep in mind timeScale is not avaiable in fixed update methods
        Time.timeScale = 1f;
        GameIsPaused = false; 
    } 

    private void Pause() {
        animator.SetTrigger("show");
        
        Time.timeScale = 0f;
        GameIsPaused = true; 
    }

    /// <summary>
    /// Unpauses first because Time.timeScale is global and would stay 0 in the next scene. IsDead
    /// stops GameManager from re-finding the player while the menu loads.
    /// </summary>
    public void LoadMenu() {
        ResumeWithoutAnim();
        GameManager.instance.IsDead = true;
        Debug.Log("Loading menu."); 
        SceneManager.LoadScene("Main_Menu");
    }

    /// <summary>
    /// Same as Resume, but without the hide animation, for leaving or restarting while paused.
    /// </summary>
    public void ResumeWithoutAnim() {
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    public void UpgradeWeapon() {
        GameManager.instance.OnClickUpgradeWeapon();
        SetWeaponPauseMenu();
    }

    public void UpgradeMaxHealth() {
        GameManager.instance.OnClickUpgradeMaxHealth();
        SetHealthPasueMenu();
    }

    /// <summary>
    /// Example: healthPrices [30,60] and maxHealthLevel 2 shows "Max" instead of indexing past the
    /// end.
    /// </summary>
    private void SetHealthPasueMenu() {
        HealthLevel.SetText("Health Level: " + GameManager.instance.maxHealthLevel.ToString());

        if (GameManager.instance.maxHealthLevel >= GameManager.instance.healthPrices.Count) {
            HealthCost.SetText("Max");
        } else {
            HealthCost.SetText(GameManager.instance.healthPrices[GameManager.instance.maxHealthLevel].ToString());
        }
    }

    private void SetWeaponPauseMenu() {
        WeaponLevel.SetText("Weapon Level: " + GameManager.instance.weaponLevel.ToString());

        if (GameManager.instance.weaponLevel >= GameManager.instance.weaponPrices.Count) {
            WeaponCost.SetText("Max");
        } else {
            WeaponCost.SetText(GameManager.instance.weaponPrices[GameManager.instance.weaponLevel].ToString());
        }
    }
}
