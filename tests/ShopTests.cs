/*
 * Covers the pause menu and its shop. Pausing freezes time and input, resuming restarts them, and
 * the menu button returns to Main_Menu with time running. Upgrades spend coins on weapon damage or
 * max health, with costs of 20, 40 and 60 seen at rising levels and Max shown at the top.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopTests : Game
{
    [Fact]
    public void EscapePausesAndResumesAndTheMenuButtonReturnsToTheMenu()
    {
        Level("Level_1", "0|100|1|3|0|0|Level_1|0");
        Assert.Equal("Health Level: 1", Text("HealthLevelText"));
        Assert.Equal("40", Text("HealthCost"));
        Assert.Equal("Weapon Level: 3", Text("WeaponLevelText"));
        // Weapon level 3 is the top, so its cost reads Max.
        Assert.Equal("Max", Text("WeaponCost"));

        Run("press Escape", "hold D", "mouse 700 300", "click", "wait 0.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(PauseMenu.GameIsPaused);
        Assert.Equal(1, Get<Animator>("PauseMenu").parameters["show"]);
        // With a time scale of 0, the held D and the click neither move the player nor fire.
        Assert.Equal(0f, X("Player"));
        Assert.Equal(0, Count("Bullet(Clone)"));

        Run("press Escape", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(X("Player") > 1f);

        Run("press Escape", "call PauseMenu LoadMenu", "wait 0.04");
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        // Leaving through the menu restores a time scale of 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BuyingUpgradesTakesCoinsRaisesTheLevelAndSetsDamageAndHealth()
    {
        Level("Level_1", "70|50|0|0|0|0|Level_1|0");
        Run("press Escape", "call PauseMenu UpgradeWeapon");
        Assert.Equal("Coins: 50", Text("CoinsText"));
        Assert.Equal("Coins: 50", Text("CoinsTextPauseMenu"));
        Assert.Equal("Weapon Level: 1", Text("WeaponLevelText"));
        Assert.Equal("40", Text("WeaponCost"));
        // Weapon level 1 sets the bullet prefab's damage to 15.
        Assert.Equal(15f, Get<SpawnBulletOnLeftClick>("Weapon").bullet.GetComponent<BulletScript>().dmg);

        Run("call PauseMenu UpgradeMaxHealth");
        Assert.Equal("Coins: 30", Text("CoinsText"));
        Assert.Equal("Health Level: 1", Text("HealthLevelText"));
        // The health upgrade raises max HP to 125 and fills HP to it from 50.
        Assert.Equal("125/125", Text("HealthNumbers"));

        Run("call PauseMenu UpgradeWeapon");
        // The next weapon upgrade costs 40 but only 30 coins remain, so nothing changes.
        Assert.Equal("Weapon Level: 1", Text("WeaponLevelText"));
        Assert.Equal("Coins: 30", Text("CoinsText"));
    }

    [Fact]
    public void AnUpgradeAtTheTopLevelIsRefusedAndShowsMax()
    {
        Level("Level_1", "500|100|2|3|0|0|Level_1|0");
        Run("call PauseMenu UpgradeWeapon");
        Assert.Equal(500, GameManager.instance.Coins);
        Assert.Equal("Max", Text("WeaponCost"));
        Run("call PauseMenu UpgradeMaxHealth");
        // The weapon at its top takes no coins; health level 2 to 3 costs 60 and gives 175 max.
        Assert.Equal(440, GameManager.instance.Coins);
        Assert.Equal("Health Level: 3", Text("HealthLevelText"));
        Assert.Equal("Max", Text("HealthCost"));
        Assert.Equal("175/175", Text("HealthNumbers"));
    }
}
