/*
 * Raises the weapon or max-health level in GameManager, applies the matching table value to the
 * bullet object or player health, and refreshes two coin labels. Outside Main_Menu the labels are
 * found by name in Start and looked up again each physics step while either is null.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class UpgradeShop : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI CoinsText;
    [SerializeField] TextMeshProUGUI CoinsTextPauseMenu;

    private void Start()
    {
        if (SceneManager.GetActiveScene().name != "Main_Menu")
        {
            // Both labels must exist in the scene under these exact names when this runs.
            CoinsText = GameObject.Find("CoinsText").gameObject.GetComponent<TextMeshProUGUI>();

            CoinsTextPauseMenu = GameObject.Find("CoinsTextPauseMenu").gameObject.GetComponent<TextMeshProUGUI>();

        }
    }


    private void FixedUpdate()
    {
        if (CoinsText == null)
        {
            if (SceneManager.GetActiveScene().name != "Main_Menu")
            {
                CoinsText = GameObject.Find("CoinsText").gameObject.GetComponent<TextMeshProUGUI>();
            }

        }

        

        if (CoinsTextPauseMenu == null)
        {
            if (SceneManager.GetActiveScene().name != "Main_Menu")
            {
                CoinsTextPauseMenu = GameObject.Find("CoinsTextPauseMenu").gameObject.GetComponent<TextMeshProUGUI>();
            }
        }
        
    }



    public void UpgradeWeapon()
    {
        GameManager.instance.weaponLevel++;

        // The new level indexes weaponDmg, so the array needs an entry at every level the button
        // can reach.
        GameManager.instance.Weapon.bullet.GetComponent<BulletScript>().dmg = GameManager.instance.weaponDmg[GameManager.instance.weaponLevel];
        
        CoinsText.SetText("Coins: " + GameManager.instance.Coins.ToString());
        
        CoinsTextPauseMenu.SetText("Coins: " + GameManager.instance.Coins.ToString());
        
    }

    public void UpgradeMaxHealth()
    {
        GameManager.instance.maxHealthLevel++;
        
        GameManager.instance.Player.GetComponent<PlayerHealthScript>().maxHealth = GameManager.instance.healthLevel[GameManager.instance.maxHealthLevel];
        // Runs after maxHealth is set so the player script works from the new maximum.
        GameManager.instance.Player.GetComponent<PlayerHealthScript>().SetHealthValues();

        
        CoinsText.SetText("Coins: " + GameManager.instance.Coins.ToString());
        
        CoinsTextPauseMenu.SetText("Coins: " + GameManager.instance.Coins.ToString());

    }

}
