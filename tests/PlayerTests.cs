/*
 * Checks the player's movement, the dash and its cooldown display, aiming and shooting with the
 * magazine and reload, and the camera follow. It also covers the pickups, potion, chest, key and
 * door placed along Level_1. The positions 2.5, 4.5, 6.5 and 9.3 are reached with WalkTo from the
 * start at x 0, and each one lands on the next item along the route.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Game
{
    [Fact]
    public void WalksNormalisedStopsOnReleaseAndDashesWithCooldown()
    {
        Level("Level_1");
        Run("hold W", "hold D", "wait 0.5");
        // Holding two keys still gives a speed of 3, so the diagonal input is normalised.
        Assert.Equal(3f, Get<Rigidbody2D>("Player").velocity.magnitude, 3);
        Run("release W", "release D", "wait 0.1");
        // Releasing the keys stops the body dead, with no glide.
        Assert.Equal(Vector2.zero, Get<Rigidbody2D>("Player").velocity);

        float start = X("Player");
        Run("hold D", "wait 0.04", "press LeftShift");
        // The dash sets the x velocity to 10 and turns on the trail, one dash effect and its
        // sound.
        Assert.Equal(10f, Get<Rigidbody2D>("Player").velocity.x);
        Assert.True(Get<TrailRenderer>("Player").emitting);
        Assert.Equal(1, Count("DashEffect(Clone)"));
        Assert.Equal(1, Played("DashingSound"));
        Run("wait 0.1");
        // Just after the dash, the cooldown timer shows 2, the light is red and the blur is almost
        // full.
        Assert.Equal("2", Text("DashTimer"));
        Assert.Equal(Color.red, Get<Image>("DashLight").color);
        Assert.True(Get<Image>("DashBlur").fillAmount > 0.9f);
        Run("wait 0.2", "release D");
        Assert.False(Get<TrailRenderer>("Player").emitting);
        // The player covers more than 2.2 units in about a third of a second, far beyond the
        // walking speed of 3.
        Assert.True(X("Player") - start > 2.2f);
        Run("wait 1.3");
        // The dash effect is removed by about 1.6 seconds, before the cooldown ends.
        Assert.Equal(0, Count("DashEffect(Clone)"));
        Run("wait 0.5");
        Assert.Equal(Color.green, Get<Image>("DashLight").color);
        // By about 2.1 seconds the light is green and the timer is hidden again.
        Assert.False(Find("DashTimer").activeSelf);
    }

    [Fact]
    public void ShootsTowardTheCursorCountsAmmoAndReloads()
    {
        Level("Level_1");
        Run("mouse 400 500", "wait 0.04");
        // A cursor straight above the player puts the weapon 0.4 up, so the weapon sits 0.4 from
        // the player toward the cursor.
        Assert.Equal(0.4f, Find("Weapon").transform.position.y, 3);
        Run("mouse 700 300", "click", "wait 0.04");
        Assert.Equal(X("Player") + 0.4f, X("Weapon"), 3);
        var bullet = Get<Rigidbody2D>("Bullet(Clone)");
        // A cursor straight to the right fires a bullet at 10 units per second along x only.
        Assert.Equal(10f, bullet.velocity.x, 3);
        Assert.Equal(0f, bullet.velocity.y, 3);
        Assert.Equal(1, Played("ShootingSound"));
        Assert.Equal("9/10", Text("AmmoText"));

        Run("press R", "wait 0.04");
        Assert.Equal(1, Played("ReloadSound"));
        Assert.Equal(Color.red, Get<Image>("ReloadLight").color);
        // Clicking during the reload fires nothing, so only one bullet exists.
        Run("click", "wait 0.04");
        Assert.Equal(1, Count("Bullet(Clone)"));
        Run("wait 1.5");
        // After 1.5 seconds the magazine is full and the light is green.
        Assert.Equal("10/10", Text("AmmoText"));
        Assert.Equal(Color.green, Get<Image>("ReloadLight").color);
    }

    [Fact]
    public void AnEmptyMagazineReloadsByItself()
    {
        Level("Level_1");
        Run("mouse 700 300");
        for (int i = 0; i < 10; i++)
        {
            Run("click");
        }
        // The eleventh click finds the magazine empty, fires nothing and starts the reload on its
        // own.
        Run("wait 0.04", "click");
        Assert.Equal(10, Count("Bullet(Clone)"));
        Assert.Equal(1, Played("ReloadSound"));
        Run("wait 1.6");
        Assert.Equal("10/10", Text("AmmoText"));
    }

    [Fact]
    public void CameraFollowsThePlayerWithADeadZone()
    {
        Level("Level_1");
        Run("hold D", "wait 1", "release D");
        // The camera trails by 0.15 on x and 0.05 on y, the dead zone within which the player
        // moves without dragging it.
        Assert.Equal(X("Player") - 0.15f, X("Main Camera"), 3);
        Run("hold S", "wait 1", "release S");
        Assert.Equal(Find("Player").transform.position.y + 0.05f, Find("Main Camera").transform.position.y, 3);
    }

    [Fact]
    public void PickUpsHealAndPotionsAreCountedAndDrunk()
    {
        Level("Level_1", "0|50|0|0|0|0|Level_1|0");
        WalkTo(2.5f);
        Assert.Equal("60/100", Text("HealthNumbers"));
        Assert.Equal(1, Played("ItemPickUp"));
        WalkTo(4.5f);
        Assert.Equal("Potions: 1", Text("PotionText"));
        Run("press H");
        // The potion adds 35, taking HP from 60 to 95, and is used up.
        Assert.Equal("95/100", Text("HealthNumbers"));
        Assert.Equal("Potions: 0", Text("PotionText"));
        Assert.Equal(1, Played("HealSound"));
    }

    [Fact]
    public void HealingStopsAtMaxHealthAndHDoesNothingWithoutPotions()
    {
        Level("Level_1", "0|95|0|0|0|0|Level_1|0");
        Run("press H");
        // With no potions, H changes nothing and plays no sound.
        Assert.Equal("95/100", Text("HealthNumbers"));
        Assert.Equal(0, Played("HealSound"));
        WalkTo(2.5f);
        // The pickup's 10 is capped at max health, so HP goes from 95 to 100 and not 105.
        Assert.Equal("100/100", Text("HealthNumbers"));
        Assert.Equal(1f, Get<Slider>("HealthBar").value);
    }

    [Fact]
    public void AChestPaysItsCoinsOnce()
    {
        Level("Level_1");
        WalkTo(6.5f);
        Assert.Equal("Coins: 25", Text("CoinsText"));
        Assert.Equal("Coins: 25", Text("CoinsTextPauseMenu"));
        // The chest shows +25, swaps to its opened sprite and loses its lock.
        Assert.Equal("+25", Get<TextMeshPro>("Text").text);
        Assert.Equal("chest_Opened", Get<SpriteRenderer>("Chest").sprite.name);
        Assert.Null(Find("ChestLock"));
        Run("hold A", "wait 0.5", "release A");
        WalkTo(6.5f);
        // Walking away and back pays nothing more, so the coins stay at 25.
        Assert.Equal(25, GameManager.instance.Coins);
    }

    [Fact]
    public void TheKeyOpensTheDoor()
    {
        Level("Level_1");
        WalkTo(9.3f);
        Assert.Null(Find("Key"));
        Run("wait 0.1");
        // The door is removed shortly after the key is picked up, and its sound plays once.
        Assert.Null(Find("Door"));
        Assert.Equal(1, Played("DoorOpenSound"));
    }

    [Fact]
    public void TheDoorStaysShutWithoutTheKey()
    {
        Level("Level_1");
        WalkTo(7f);
        Run("hold W", "wait 0.4", "release W");
        WalkTo(9f);
        // The detour up, across and down skips the key, so the shut door holds the player short of
        // 9.3.
        Run("hold S", "wait 0.4", "release S", "hold D", "wait 1", "release D");
        Assert.NotNull(Find("Key"));
        Assert.NotNull(Find("Door"));
        Assert.True(X("Player") < 9.3f);
    }
}
