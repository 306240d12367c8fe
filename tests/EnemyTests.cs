/*
 * Drives Level_1's enemy spawner and checks spawning, melee chasing and contact damage, ranged
 * standing and firing, player bullets killing an enemy and its drops, and the death screen with
 * its reload. Spawn walks the player into the spawner, then removes one of the two enemies it
 * spawns so each test watches a single one. Hits steps frames one at a time and logs the time of
 * every HP drop.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : Game
{
    // Enters the spawner; the test keeps only the named enemy.
    static GameObject Spawn(string keep)
    {
        WalkTo(12.6f);
        // Both enemies appear on entry, so destroying the other one first keeps its damage out of
        // the counts.
        Object.Destroy(Find(keep == "Zombie(Clone)" ? "Skeleton(Clone)" : "Zombie(Clone)"));
        Run("wait 0.02");
        return Find(keep);
    }

    // Records the frames on which the player's HP fell, over the given seconds.
    static List<float> Hits(float seconds)
    {
        var times = new List<float>();
        // hp is re-read after each step, so a fall between two frames is logged once. The bound is
        // an absolute Time.time, so callers pass either Time.time plus a span or a fixed time.
        for (float hp = GameManager.instance.HP; Time.time < seconds; hp = GameManager.instance.HP)
        {
            Engine.Frame();
            if (GameManager.instance.HP < hp)
            {
                times.Add(Time.time);
            }
        }
        return times;
    }

    [Fact]
    public void TheSpawnerSpawnsItsEnemiesOnceAroundItsSpawnPoint()
    {
        Level("Level_1");
        WalkTo(12.6f);
        Assert.Null(Find("EnemySpawner"));
        Assert.Equal(1, Count("Zombie(Clone)"));
        Assert.Equal(1, Count("Skeleton(Clone)"));
        Assert.InRange(X("Zombie(Clone)"), 16.5f, 17.5f);
        Assert.Equal(1, Played("ZombieSound"));
        Assert.Equal(1, Played("SkeletonSound"));
    }

    [Fact]
    public void TheMeleeEnemyChasesFacesTheBounceAndHurtsOnContact()
    {
        Level("Level_1");
        GameObject zombie = Spawn("Zombie(Clone)");
        float start = X("Zombie(Clone)");
        Run("wait 0.5");
        // Moving 0.75 units left in 0.5 seconds means a chase speed of 1.5 units per second toward
        // the player.
        Assert.Equal(start - 0.75f, X("Zombie(Clone)"), 2);
        Assert.Equal(-1f, zombie.transform.GetChild(1).localScale.x);
        // Over the next 2.5 seconds a single contact costs exactly 10 HP, 100 to 90, with one hurt
        // sound.
        List<float> hits = Hits(Time.time + 2.5f);
        Assert.Equal("90/100", Text("HealthNumbers"));
        Assert.Equal(1, Played("HurtSound"));
        Assert.Single(hits);
    }

    [Fact]
    public void TheMeleeEnemyHurtsAtMostOnceASecond()
    {
        Level("Level_1");
        Spawn("Zombie(Clone)");
        List<float> hits = Hits(12f);
        Assert.True(hits.Count >= 3);
        for (int i = 1; i < hits.Count; i++)
        {
            // Consecutive drops at least a second apart show that contact damage is rate-limited.
            Assert.True(hits[i] - hits[i - 1] >= 1f);
        }
    }

    [Fact]
    public void TheRangedEnemyClosesToShootingRangeThenStandsAndFiresAimedBullets()
    {
        Level("Level_1");
        // Its own damage differs from the bullet prefab's 5, and every bullet must carry it.
        Spawn("Skeleton(Clone)").GetComponent<EnemyShootAndChase>().dmg = 7f;
        Run("wait 1.5");
        float stand = X("Skeleton(Clone)");
        // It stops between 2.95 and 3 units right of the player and holds that x afterwards.
        Assert.InRange(stand - X("Player"), 2.95f, 3f);
        Assert.True(Count("EnemyBullet(Clone)") >= 1);
        Assert.True(Get<Rigidbody2D>("EnemyBullet(Clone)").velocity.x < -3.9f);
        Run("wait 1");
        Assert.Equal(stand, X("Skeleton(Clone)"));
        Assert.True(GameManager.instance.HP <= 93f);
        // The HP lost is a whole multiple of 7, for example 100 to 93 or 86.
        Assert.Equal(0f, (100f - GameManager.instance.HP) % 7f);
    }

    [Fact]
    public void PlayerBulletsHurtAnEnemyShowItsBarAndKillIt()
    {
        Level("Level_1");
        GameObject zombie = Spawn("Zombie(Clone)");
        // dropChance is private, so reflection reads it to predict which pickup should fall.
        int drop = (int)typeof(EnemyReciveDamage).GetField("dropChance", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(zombie.GetComponent<EnemyReciveDamage>());
        AimAt("Zombie(Clone)");
        Run("click", "wait 0.5");
        Assert.True(zombie.transform.GetChild(0).gameObject.activeSelf);
        // One bullet leaves 20 of 30 HP, so each shot deals 10 and two more finish it.
        Assert.Equal(20f / 30f, zombie.GetComponentInChildren<Slider>().value, 3);
        for (int i = 0; i < 2; i++)
        {
            AimAt("Zombie(Clone)");
            Run("click", "wait 0.3");
        }
        Assert.Null(Find("Zombie(Clone)"));
        // A roll of 9 or more drops a heart capsule, 1 or less drops a potion, and anything
        // between drops nothing.
        Assert.Equal(drop >= 9 ? 1 : 0, Count("HeartCapsule(Clone)"));
        Assert.Equal(drop <= 1 ? 1 : 0, Count("Potion(Clone)"));
    }

    [Fact]
    public void AtZeroHpTheDeathScreenShowsAndSpaceReloadsTheSavedState()
    {
        Level("Level_1", "0|1|0|0|0|0|Level_1|0");
        Spawn("Skeleton(Clone)");
        Run("wait 2.2");
        // The walk passes the heal pickup, so HP goes 1 + 10 = 11, then one 5-damage bullet leaves
        // 6.
        Assert.Equal("6/100", Text("HealthNumbers"));
        Assert.Equal(1, Played("HurtSound"));
        Assert.Equal(0.06f, Get<Slider>("HealthBar").value, 3);
        // The fill colour is red lerped toward green by the HP fraction, here 0.06.
        Assert.Equal(Color.Lerp(Color.red, Color.green, 0.06f), Get<Image>("HealthFill").color);
        Run("wait 2.5");
        Assert.Null(Find("Player"));
        Assert.True(Find("DeathScreen").activeSelf);

        Run("press Space", "wait 0.1");
        // Space restores the saved state: the player is back at x 0 with the saved 1 HP.
        Assert.Equal(0f, X("Player"));
        Assert.Equal("1/100", Text("HealthNumbers"));
        Assert.False(Find("DeathScreen").activeSelf);
    }
}
