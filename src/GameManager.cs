/*
 * Keeps the run's progress (coins, health, upgrade levels, potions, current scene) in one object
 * that survives scene loads, and persists it as a single '|'-separated string under the
 * PlayerPrefs key "SaveState". Awake keeps the first instance as the static instance and
 * subscribes LoadState to sceneLoaded, so every scene load refills the fields from the save. Start
 * and FixedUpdate look up the scene's player, weapon, pause menu and coin labels by name whenever
 * a reference is null, because those objects are replaced on each load. The upgrade methods spend
 * Coins against price lists indexed by the current level. Whenever the save key is missing outside
 * the main menu, NewGame resets everything to Level_1.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake; other scripts reach the shared state through it.
    /// </summary>
    public static GameManager instance;

    /// <summary>
    /// Indexed by weaponLevel: weaponPrices[i] is the price paid while at level i, and weaponDmg[i]
    /// is the bullet damage at level i.
    /// </summary>
    public List<int> weaponPrices;
    public List<int> weaponDmg;

    /// <summary>
    /// Indexed by maxHealthLevel: healthPrices[i] is the price paid while at level i, and
    /// healthLevel[i] is the maximum HP the player uses at level i.
    /// </summary>
    public List<int> healthPrices;
    public List<int> healthLevel;

    public List<int> reloadSpeedLevel;
    public List<int> magSize;

    public int weaponLevel;
    public int maxHealthLevel; 

    public PlayerHealthScript Player;
    public SpawnBulletOnLeftClick Weapon;
    public PauseMenu PauseMenu;
    public TextMeshProUGUI coinsText;
    public TextMeshProUGUI coinsTextPauseMenu;
    public int Coins = 0;

    /// <summary>
    /// HP lives here rather than on the player so it carries between scenes and into the save.
    /// </summary>
    public float HP; 
    public string LevelName;

    public int PotionNumber = 0;

    /// <summary>
    /// Stops FixedUpdate from re-finding Player and Weapon after the player object has been
    /// destroyed.
    /// </summary>
    public bool IsDead;

    private void Awake() {
        // A second GameManager arriving with a newly loaded scene destroys itself, so only the
        // first one ever holds state.
        if(instance != null) {
            Destroy(this.gameObject);
            return; 
        }

        instance = this;

        // Only the surviving instance subscribes, so LoadState runs once per scene load.
        SceneManager.sceneLoaded += LoadState;

        DontDestroyOnLoad(this.gameObject); 
    }


    private void Start() {
        // None of these objects exist in the main menu, so the lookups are skipped there.
        if (SceneManager.GetActiveScene().name != "Main_Menu") {
            Player = GameObject.Find("Player").GetComponent<PlayerHealthScript>();
            // The weapon is expected to be the second child of the player's first child.
            Weapon = Player.transform.GetChild(0).GetChild(1).GetComponent<SpawnBulletOnLeftClick>();
            PauseMenu = GameObject.Find("PauseMenu").GetComponent<PauseMenu>();
            coinsText = GameObject.Find("CoinsText").GetComponent<TextMeshProUGUI>();
            coinsTextPauseMenu = GameObject.Find("CoinsTextPauseMenu").GetComponent<TextMeshProUGUI>();
            StartCoroutine(RestartGameIfNoSave());
        }
    }

    /// <summary>
    /// Re-acquires any scene reference that became null; this happens after each scene load,
    /// because this object persists while the old scene objects are destroyed.
    /// </summary>
    private void FixedUpdate() {
        //if the player can not be found search for the object 
        if(Player == null) {
            if (SceneManager.GetActiveScene().name != "Main_Menu" && !IsDead) {
                Player = GameObject.Find("Player").GetComponent<PlayerHealthScript>();
            } 
        }

        if(Weapon == null) {
            if (SceneManager.GetActiveScene().name != "Main_Menu" && !IsDead) {
                Weapon = Player.transform.GetChild(0).GetChild(1).GetComponent<SpawnBulletOnLeftClick>();
            }
        }

        if(PauseMenu == null) {
            if (SceneManager.GetActiveScene().name != "Main_Menu") {
                PauseMenu = GameObject.Find("PauseMenu").GetComponent<PauseMenu>();
            }
        }

        if(coinsText == null) {
            if (SceneManager.GetActiveScene().name != "Main_Menu") {
                coinsText = GameObject.Find("CoinsText").GetComponent<TextMeshProUGUI>();
            }
        }

        if(coinsTextPauseMenu == null) {
            if(SceneManager.GetActiveScene().name != "Main_Menu") {
                coinsTextPauseMenu = GameObject.Find("CoinsTextPauseMenu").GetComponent<TextMeshProUGUI>();
            }
        }

        //if no save found new game should be started 
        if(SceneManager.GetActiveScene().name != "Main_Menu" && !PlayerPrefs.HasKey("SaveState")) {
            // With no save key outside the main menu (for example after ReloadAndExit deletes it),
            // a fresh game starts; NewGame writes the key again, so this fires once.
            NewGame();
        }
    }

    /// <summary>
    /// Fields go in a fixed order: coins|HP|maxHealthLevel|weaponLevel|0|0|LevelName|potions.
    /// LoadState reads them by index, so reordering a field must change both methods. Example: 25
    /// coins, 80 HP, levels 1 and 2, on Level_2 with 3 potions gives "25|80|1|2|0|0|Level_2|3".
    /// </summary>
    public void SaveState() {
        //Saving is dependent on the order 
        Debug.Log("Saving...");
        string s = "";
        s += Coins.ToString() + "|";
        s += HP.ToString() + "|";
        s += maxHealthLevel.ToString() + "|";
        s += weaponLevel.ToString() + "|";
        s += 0 + "|"; //reload level 
        s += 0 + "|"; //mag size 
        s += LevelName.ToString() + "|";
        s += PotionNumber.ToString();

        PlayerPrefs.SetString("SaveState", s);

        Debug.Log(s);
    }

    //get called after scene is loaded 
    public void LoadState(Scene s, LoadSceneMode mode) {
        Debug.Log("Loading Prev. Save...");
        if (!PlayerPrefs.HasKey("SaveState"))
            return;

        string[] data = PlayerPrefs.GetString("SaveState").Split('|');

        Debug.Log("Coins: " + data[0] + "\nHealth: " + data[1] + "\nHealthUpgarde: " + data[2] + "\nWeaponLevel: " + data[3] +
                  "\nReloadLevel: " + data[4] + "\nMagSize: " + data[5] + "\nCurrentLevel(scene): " + data[6] + "\nPotions: " + data[7]);

        Coins = int.Parse(data[0]);
        HP = float.Parse(data[1]);
        maxHealthLevel = int.Parse(data[2]);
        weaponLevel = int.Parse(data[3]);
        LevelName = data[6];
        
        PotionNumber = int.Parse(data[7]);
    }

    /// <summary>
    /// Deletes the save, requests Level_1, then resets the fields and saves them. LoadScene
    /// completes only on a later frame, so the fresh save exists before LoadState runs for the new
    /// scene.
    /// </summary>
    public void NewGame() {
        PlayerPrefs.DeleteKey("SaveState");
        SceneManager.LoadScene("Level_1");

        HP = 100;
        Coins = 0;
        weaponLevel = 0;
        maxHealthLevel = 0;
        LevelName = "Level_1";
        PotionNumber = 0;

        SaveState();
        // Restores timeScale in case the restart happened while the game was paused.
        PauseMenu.ResumeWithoutAnim();
        Debug.Log("Restart");
        
    }

    /// <summary>
    /// LevelName is set to the active scene by PlayerHealthScript.Start.
    /// </summary>
    public void ReloadScene() {
        SceneManager.LoadScene(LevelName); 
    }

    /// <summary>
    /// Charges the price for the current level and reports success; raising weaponLevel is left to
    /// UpgradeShop.UpgradeWeapon. Example: prices [50,100], level 1, 120 coins: it pays 100 and
    /// leaves 20. At level 2 the Count check returns false.
    /// </summary>
    public bool TryUpgradeWeapon() {
        if(weaponPrices.Count <= weaponLevel) { //if reached maximium return false
            return false;
        }

        if(Coins >= weaponPrices[weaponLevel]) {
            Coins -= weaponPrices[weaponLevel];
            return true;
        }

        return false;
    }

    /// <summary>
    /// UpgradeShop must be on this same GameObject.
    /// </summary>
    public void OnClickUpgradeWeapon() {
        if (TryUpgradeWeapon()) {
            GetComponent<UpgradeShop>().UpgradeWeapon(); 
        }
    }

    /// <summary>
    /// Works like TryUpgradeWeapon, but against healthPrices and maxHealthLevel.
    /// </summary>
    public bool TryUpgradeMaxHealth() {
        if (healthPrices.Count <= maxHealthLevel) { //if reached maximium return false
            return false;
        }

        if (Coins >= healthPrices[maxHealthLevel]) {
            Coins -= healthPrices[maxHealthLevel];
            return true;
        }

        return false;
    }

    public void OnClickUpgradeMaxHealth() {
        if (TryUpgradeMaxHealth()) {
            GetComponent<UpgradeShop>().UpgradeMaxHealth();
        }
    }

    /// <summary>
    /// Waiting zero seconds resumes on the next frame, so the missing-save check repeats every
    /// frame until this object is disabled or destroyed.
    /// </summary>
    private IEnumerator RestartGameIfNoSave() {
        while (true) {
            yield return new WaitForSeconds(0);
            if(!PlayerPrefs.HasKey("SaveState")) {
                NewGame();
            }
        }
    }
}
