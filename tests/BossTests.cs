/*
 * Plays both boss fights end to end: each test loads a level, walks the player into the boss
 * trigger with ToBoss, then shoots, steers and advances frames while checking spawned clones, boss
 * health, audio, the save line and the active scene. Every helper loop is capped (60 or 300
 * frames, 400 steering steps, 30 shots), so a behaviour that never happens ends in a failed
 * assertion instead of a test that never finishes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using Xunit;

public class BossTests : Game
{
    // Walks past the enemy spawner and into the boss trigger, fully upgraded.
    static void ToBoss(string scene)
    {
        // The save line ends with the scene name and a 0, the same shape the portal test later
        // checks with |Level_2|0.
        Level(scene, "0|175|3|3|0|0|" + scene + "|0");
        Run("hold W", "wait 0.4", "release W");
        WalkTo(21.7f);
        Run("hold S", "wait 0.4", "release S");
    }

    // Fires one bullet at the object and waits for it to land.
    static void Shoot(string name, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            AimAt(name);
            Run("click");
            // Waits until no player bullet remains, at most 60 frames; if one is still flying
            // after that, the next shot is fired anyway.
            for (int f = 0; f < 60 && Count("Bullet(Clone)") > 0; f++)
            {
                Engine.Frame();
            }
        }
    }

    // Steers the player toward a point until the condition holds.
    static void Steer(Vector3 point, System.Func<bool> done)
    {
        for (int f = 0; f < 400 && !done(); f++)
        {
            Vector3 to = point - Find("Player").transform.position;
            // Each axis has a dead zone of 0.05: with to.x at 0.03 both D and A are released, so
            // the player settles within that distance; 400 steps of 0.02 s cap one steer at 8 s of
            // game time.
            Run(to.x > 0.05f ? "hold D" : "release D", to.x < -0.05f ? "hold A" : "release A", to.y > 0.05f ? "hold W" : "release W", to.y < -0.05f ? "hold S" : "release S", "wait 0.02");
        }
        // Releasing every key leaves no movement held when the cap ends the loop before the
        // condition.
        Run("release D", "release A", "release W", "release S");
    }

    static void Kill(string boss)
    {
        // The loop ends once Find gives null for the boss; 30 shots is only a cap.
        for (int i = 0; i < 30 && Find(boss) != null; i++)
        {
            Shoot(boss);
        }
    }

    // Runs frames until a new object of that name appears.
    static GameObject Next(string name)
    {
        // Objects already carrying the name are remembered, so only a fresh spawn ends the wait;
        // if none comes within 300 frames, First throws InvalidOperationException and the test
        // fails.
        var seen = Engine.Objects.Where(o => o.name == name).ToList();
        for (int f = 0; f < 300 && Engine.Objects.All(o => o.name != name || seen.Contains(o)); f++)
        {
            Engine.Frame();
        }
        return Engine.Objects.First(o => o.name == name && !seen.Contains(o));
    }

    static float Health(string boss) { return Get<BossReciveDmg>(boss).currentHealth; }

    [Fact]
    public void EnteringTheTriggerSpawnsTheBossOnceAndRaisesTheSpikes()
    {
        Level("Level_1");
        Assert.False(Get<TilemapRenderer>("Spikes").enabled);
        ToBoss("Level_1");
        Assert.Null(Find("BossTrigger"));
        Assert.Equal(1, Count("Boss1(Clone)"));
        Assert.InRange(X("Boss1(Clone)"), 26f, 27f);
        Assert.True(Get<TilemapRenderer>("Spikes").enabled);
        Assert.True(Get<TilemapCollider2D>("Spikes").enabled);
    }

    [Fact]
    public void BossOneFollowsFiresTwoBarrelsSummonsAt65AndSweepsAt35()
    {
        ToBoss("Level_1");
        Assert.Equal(0, Count("EnemyBullet(Clone)"));
        for (int f = 0; f < 300 && Count("EnemyBullet(Clone)") == 0; f++)
        {
            Engine.Frame();
        }
        Assert.Equal(2, Count("EnemyBullet(Clone)"));
        Assert.InRange(X("Boss1(Clone)") - X("Player"), 4.5f, 5f);
        // Adding 360 before % 360 maps a stored -90 to 270 and keeps 270 at 270, so either form of
        // that angle passes the range.
        Assert.InRange((Get<Rigidbody2D>("Boss1(Clone)").rotation + 360f) % 360f, 265f, 275f);

        Shoot("Boss1(Clone)", 2);
        Assert.Equal(0, Count("Skeleton(Clone)"));
        Shoot("Boss1(Clone)");
        Assert.Equal(2, Count("Skeleton(Clone)"));
        Assert.Equal(0, Count("BigBullet(Clone)"));
        Shoot("Boss1(Clone)");
        Assert.Equal(0.85f, Get<Boss1>("Boss1(Clone)").fireRate);
        Run("wait 1");
        Assert.InRange(Count("BigBullet(Clone)"), 3, 6);
        Run("wait 4");
        // Four seconds later the count is still 2: no second summon has come and neither skeleton
        // is gone.
        Assert.Equal(2, Count("Skeleton(Clone)"));
    }

    [Fact]
    public void BossHealthMutesTheMusicShowsItsBarAndDropsThePortalAndLoot()
    {
        ToBoss("Level_1");
        Assert.Equal(1, Played("BossSound"));
        Assert.Equal(1, Played("BossMusic"));
        Assert.Equal(0f, Get<AudioSource>("BackgroundMusic").volume);
        // Child 0 of the boss stays hidden until the first hit shows it.
        Assert.False(Find("Boss1(Clone)").transform.GetChild(0).gameObject.activeSelf);
        Shoot("Boss1(Clone)");
        Assert.True(Find("Boss1(Clone)").transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(125f, Health("Boss1(Clone)"));

        Kill("Boss1(Clone)");
        Assert.Null(Find("Boss1(Clone)"));
        Assert.Equal(0.75f, Get<AudioSource>("BackgroundMusic").volume);
        Assert.Equal(1, Count("Portal(Clone)"));
        Assert.Equal(1, Count("HeartCapsule(Clone)"));
        Assert.Equal(1, Count("Potion(Clone)"));
    }

    [Fact]
    public void ThePortalsLeadToLevelTwoAndToTheCredits()
    {
        ToBoss("Level_1");
        Kill("Boss1(Clone)");
        Steer(Find("Portal(Clone)").transform.position, () => Save.Contains("Level_2"));
        Assert.EndsWith("|Level_2|0", Save);
        // The scene changes only after a delay, so the test waits more than a second before
        // checking the active scene.
        Run("wait 1.1");
        Assert.Equal("Level_2", SceneManager.GetActiveScene().name);

        ToBoss("Level_2");
        Kill("Boss2(Clone)");
        Assert.False(Find("CreditsPanel").activeSelf);
        Steer(Find("Portal(Clone)").transform.position, () => Find("Portal(Clone)") == null);
        Assert.True(Find("CreditsPanel").activeSelf);
        Run("press Space", "wait 0.04");
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BossTwoHoversAlternatesSpiralsAndTurnsTheVulcansOnInSteps()
    {
        ToBoss("Level_2");
        Assert.False(Find("Vulcan").activeSelf);
        Transform boss = Find("Boss2(Clone)").transform;
        // Two spawners in a row appear on opposite sides, 1.5 from the boss; precision 2 compares
        // after rounding to two decimal places.
        float side = Next("SpiralBulletSpawner(Clone)").transform.position.x - boss.position.x;
        Assert.Equal(1.5f, System.Math.Abs(side), 2);
        Assert.Equal(-side, Next("SpiralBulletSpawner(Clone)").transform.position.x - boss.position.x, 2);
        Assert.True(Count("SpiralBullet(Clone)") > 4);
        Assert.True(Get<Rigidbody2D>("FallingBullet(Clone)").velocity.y < 0f);
        // The boss hovers 3 above the player, checked to one decimal place.
        Assert.Equal(Find("Player").transform.position.y + 3f, boss.position.y, 1);

        Shoot("Boss2(Clone)", 2);
        Assert.Equal(1, Count("Zombie(Clone)"));
        Assert.True(Find("Vulcan").activeSelf);
        Assert.False(Find("Fire").activeSelf);
        Shoot("Boss2(Clone)", 2);
        Assert.Equal(1, Count("Skeleton(Clone)"));
        // activeInHierarchy is true only when Fire and every parent are active.
        Assert.True(Find("Fire").activeInHierarchy);
        Shoot("Boss2(Clone)");
        Assert.Equal(1, Count("Zombie(Clone)"));

        Kill("Boss2(Clone)");
        Run("wait 0.04");
        Assert.False(Find("Vulcan").activeSelf);
    }

    [Fact]
    public void VulcanFireHurtsAtMostOnceASecond()
    {
        ToBoss("Level_2");
        Shoot("Boss2(Clone)", 4);
        var hits = new List<float>();
        float hp = GameManager.instance.HP;
        // Called at every steering step, it records Time.time whenever HP fell by exactly 15 since
        // the last call and always returns false, so each Steer ends only on its other condition
        // or its cap.
        bool Hurt()
        {
            if (hp - GameManager.instance.HP == 15f)
            {
                hits.Add(Time.time);
            }
            hp = GameManager.instance.HP;
            return false;
        }
        Vector3 fire = new Vector3(25f, -1f, 0f), outside = new Vector3(23.5f, -1f, 0f);
        Steer(fire, () => Hurt() || hits.Count == 1);
        Steer(outside, () => Hurt() || X("Player") < 23.7f);
        // Going back into the fire within a second of the first hit must not hurt again, so the
        // count stays at one.
        Steer(fire, () => Hurt() || X("Player") > 24.5f);
        Assert.Single(hits);
        Steer(outside, () => Hurt() || X("Player") < 23.7f);
        // Standing outside until more than a second has passed since the first hit lets the next
        // entry hurt once more.
        Steer(outside, () => Hurt() || Time.time > hits[0] + 1f);
        Steer(fire, () => Hurt() || X("Player") > 24.5f);
        Assert.Equal(2, hits.Count);
    }
}
