// The host's part: builds the scenes' objects and prefabs with their inspector values, as the
// Unity scenes and prefabs of the game would hold them.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Scenes
{
    static AudioMixer mixer;

    public static void Register()
    {
        // The mixer is built once in Register and shared, so the menu and both levels set volume
        // on the same mixer.
        mixer = new AudioMixer { name = "MainMixer" };
        Engine.AddScene("Main_Menu", MainMenu);
        Engine.AddScene("Level_1", () => Level(false));
        Engine.AddScene("Level_2", () => Level(true));
        Engine.AddScene("TMP_Samples", Samples);
    }

    /// <summary>
    /// The position is local, so x and y are measured from the parent when one is given.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    // Sets inspector values by field name, private [SerializeField] ones too.
    static T Set<T>(T component, params object[] pairs)
    {
        // Pairs alternate field name and value. An unknown name makes GetField give null and
        // throw, an odd count reads past the end, and a value of the wrong type makes SetValue
        // throw.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            typeof(T).GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, pairs[i + 1]);
        }
        return component;
    }

    static AudioSource Sound(string name, GameObject parent = null) { return Make(name, 0, 0, parent).AddComponent<AudioSource>(); }
    static TextMeshProUGUI Label(string name, string text, GameObject parent = null) { var t = Make(name, 0, 0, parent).AddComponent<TextMeshProUGUI>(); t.text = text; return t; }

    static Slider Bar(string name, GameObject parent = null, bool active = true)
    {
        // Bars sit 1 unit above their parent and start full at value 1.
        var go = Make(name, 0, 1, parent);
        go.activeSelf = active;
        var slider = go.AddComponent<Slider>();
        slider.value = 1f;
        return slider;
    }

    static GameObject Body(string name, float x, float y, string tag, float radius, bool trigger, bool moves)
    {
        var go = Make(name, x, y, null, tag);
        var collider = go.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        // Only moving bodies get a Rigidbody2D, with drag 4; the player and the bullets set it
        // back to 0.
        if (moves)
        {
            go.AddComponent<Rigidbody2D>().drag = 4f;
        }
        return go;
    }

    static void Managers()
    {
        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.weaponPrices = new List<int> { 20, 40, 60 };
        manager.weaponDmg = new List<int> { 10, 15, 20, 25 };
        manager.healthPrices = new List<int> { 20, 40, 60 };
        manager.healthLevel = new List<int> { 100, 125, 150, 175 };
        manager.reloadSpeedLevel = new List<int>();
        manager.magSize = new List<int>();
        manager.gameObject.AddComponent<UpgradeShop>();
        // MainMenu finds this object by name, so Managers must run before it.
        Make("Transition").AddComponent<Animator>();
    }

    static void MainMenu()
    {
        Managers();
        var click = Sound("ButtonClickSound");
        var buttons = new List<Button>();
        foreach (string name in new[] { "ContinueButton", "NewGameButton", "QuitButton" })
        {
            var button = Make(name);
            buttons.Add(button.AddComponent<Button>());
            // All three buttons share one click sound.
            button.AddComponent<AudioPlayOnClick>().ButtonClickSound = click;
        }
        var menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.ContinueButton = buttons[0];
        menu.Text = Label("ContinueText", "Continue", buttons[0].gameObject);
        menu.Transition = GameObject.Find("Transition").GetComponent<Animator>();
        var slider = Make("VolumeSlider").AddComponent<Slider>();
        // The slider spans -80 to 0, the range of an AudioMixer volume in decibels.
        slider.minValue = -80f;
        slider.maxValue = 0f;
        Set(Make("Settings").AddComponent<SettingsMenu>(), "audioMixer", mixer, "volumeSlider", slider);
    }

    static void Samples()
    {
        var sample = Make("DropdownSample").AddComponent<DropdownSample>();
        var placeholder = Make("DropdownWithPlaceholder").AddComponent<TMP_Dropdown>();
        // -1 leaves the dropdown with no option selected.
        placeholder.value = -1;
        Set(sample, "text", Label("DropdownLabel", ""), "dropdownWithoutPlaceholder", Make("Dropdown").AddComponent<TMP_Dropdown>(), "dropdownWithPlaceholder", placeholder);
        Make("PhoneNumberInput").AddComponent<TMP_InputField>().inputValidator = new TMP_PhoneNumberValidator();
    }

    static void Level(bool second)
    {
        Managers();
        // The level's settings get the mixer but no volume slider, unlike the menu's.
        Make("Settings").AddComponent<SettingsMenu>().audioMixer = mixer;
        Make("ReloadAndExit").AddComponent<ReloadAndExit>();
        // BossReciveDmg finds this source by the name "BackgroundMusic" and sets it back to 0.75
        // when a boss dies.
        Sound("BackgroundMusic").volume = 0.75f;
        Sound("ZombieSound");
        Sound("SkeletonSound");
        Sound("ItemPickUp");

        // Heart and potion prefabs come first, because enemies and the boss drop them.
        var heart = Engine.Prefab(HeartCapsule(0));
        var potion = Engine.Prefab(Potion(0));
        var zombie = Engine.Prefab(Enemy("Zombie", heart, potion));
        var skeleton = Engine.Prefab(Enemy("Skeleton", heart, potion));

        Player(Engine.Prefab(Bullet()));

        var pause = Make("PauseMenu");
        pause.AddComponent<Animator>();
        pause.AddComponent<PauseMenu>();
        foreach (string name in new[] { "CoinsTextPauseMenu", "HealthLevelText", "WeaponLevelText", "HealthCost", "WeaponCost" })
        {
            Label(name, "", pause);
        }

        // Along the x axis: heart 2, potion 4, chest 6, key 8, door 10, spawner 13 with its spawn
        // point at 17, spikes 21, boss trigger 22 with the boss spawn at 27, and in Level_2 the
        // vulcans around 27.
        HeartCapsule(2);
        Potion(4);
        var chest = Body("Chest", 6, 0, "Untagged", 0.4f, true, false);
        chest.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "chest_Closed" };
        Make("ChestLock", 0, 0, chest);
        var moneyText = Engine.Prefab(Make("MoneyText"));
        moneyText.AddComponent<DestroyInSeconds>();
        Make("Text", 0, 0.5f, moneyText).AddComponent<TextMeshPro>();
        var open = chest.AddComponent<OpenChest>();
        open.chest_Opened = new Sprite { name = "chest_Opened" };
        open.moneyTextAnim = moneyText;
        open.moneyInChest = 25;
        Body("Key", 8, 0, "Item", 0.3f, true, false).AddComponent<KeyPickUp>().PickUpSound = Sound("KeyPickUpSound");
        var door = Body("Door", 10, 0, "Untagged", 0.7f, true, false);
        // The door's second collider, of radius 0.5, keeps isTrigger at its default, beside the
        // 0.7 trigger from Body.
        door.AddComponent<CircleCollider2D>().radius = 0.5f;
        door.AddComponent<DoorAndKey>().DoorOpen = Sound("DoorOpenSound");

        var spawner = Body("EnemySpawner", 13, 0, "Untagged", 0.5f, true, false);
        // The spawn point is local, so it sits at world x 17.
        Make("SpawnPoint", 4, 0, spawner);
        spawner.AddComponent<EnemySpawner>().Enemies = new[] { zombie, skeleton };

        var spikes = Make("Spikes", 21, 0);
        spikes.AddComponent<TilemapRenderer>();
        spikes.AddComponent<TilemapCollider2D>();
        var trigger = Body("BossTrigger", 22, 0, "Untagged", 0.5f, true, false);
        // World x 27: 22 for the trigger plus 5.
        Make("BossSpawnPoint", 5, 0, trigger);
        var fight = trigger.AddComponent<StartBossFight>();
        fight.Spikes = spikes;
        fight.Boss = Engine.Prefab(second ? Boss2(zombie, skeleton) : Boss1(skeleton));
        var boss = fight.Boss.GetComponent<BossReciveDmg>();
        // One heart and one potion, both dropped when the boss dies.
        boss.loot = new[] { heart, potion };
        // The portal is built at the origin. BossReciveDmg instantiates it at the boss's position.
        boss.portal = Engine.Prefab(Body("Portal", 0, 0, "Untagged", 0.5f, true, false));
        boss.portal.AddComponent<PortalTeleport>();

        if (second)
        {
            var vulcans = Make("Vulcans", 27, 0);
            vulcans.AddComponent<VulcanOnOff>();
            foreach (float x in new[] { -2f, 2f })
            {
                // Local x -2 and 2 with y -1 put the vulcans at world (25, -1) and (29, -1).
                var vulcan = Make("Vulcan", x, -1, vulcans, "Vulcan");
                var fire = Body("Fire", 0, 0, "Untagged", 0.6f, true, false);
                // Body takes no parent, so the fire is reparented and moved onto its vulcan
                // afterwards.
                fire.transform.parent = vulcan.transform;
                fire.transform.localPosition = Vector3.zero;
                fire.AddComponent<VulcanDmg>().fireDmg = 15f;
            }
            var credits = Make("EndCredits");
            credits.AddComponent<EndCredits>();
            var panel = Make("CreditsPanel", 0, 0, credits);
            panel.AddComponent<EndCreditsBackToMenu>();
            Label("CreditsText", "Thanks for playing", panel);
        }
    }

    static void Player(GameObject bullet)
    {
        var player = Body("Player", 0, 0, "Player", 0.3f, false, true);
        // The player moves without the drag of 4 that Body gives moving bodies.
        player.GetComponent<Rigidbody2D>().drag = 0f;
        player.AddComponent<Animator>();
        player.AddComponent<TrailRenderer>();
        var pivot = Make("WeaponPivot", 0, 0, player);
        pivot.AddComponent<WeapontToCursor>();
        Make("Hand", 0, 0, pivot);
        var weapon = Make("Weapon", 0, 0.4f, pivot).AddComponent<SpawnBulletOnLeftClick>();
        weapon.bullet = bullet;
        weapon.bulletForce = 10f;
        weapon.reloadingTime = 1.5f;
        weapon.maxNumberOfBullets = 10;
        weapon.Ammo = Label("AmmoText", "");
        // These fields are private, so they are set by name through Set.
        Set(weapon, "ShootingSound", Sound("ShootingSound"), "ReloadSound", Sound("ReloadSound"));

        var dashEffect = Engine.Prefab(Make("DashEffect"));
        dashEffect.AddComponent<DestroyInSeconds>();
        var movement = Set(player.AddComponent<PlayerMovement>(), "dashSpeed", 10f, "dashDuration", 0.2f, "DashingSound", Sound("DashingSound"));
        movement.speed = 3f;
        movement.dashCooldown = 2f;
        movement.dashEffect = dashEffect;

        var health = player.AddComponent<PlayerHealthScript>();
        health.slider = Bar("HealthBar");
        health.fill = Make("HealthFill").AddComponent<Image>();
        // A health fraction of 0 gives red and 1 gives green. Evaluate(0.5) gives (0.5, 0.5, 0).
        health.healthColor = new Gradient { colorKeys = new[] { new GradientColorKey(Color.red, 0f), new GradientColorKey(Color.green, 1f) } };
        health.healthNumbers = Label("HealthNumbers", "");
        health.PotionText = Label("PotionText", "");
        health.HealSound = Sound("HealSound");
        health.Hurt = Sound("HurtSound");
        health.DeathScreen = Make("DeathScreen");
        health.DeathScreen.AddComponent<DeathScreenRespawn>();
        Label("CoinsText", "", null);

        var camera = Make("Main Camera", 0, 0, null, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        // Orthographic size 5 on a 600-pixel-high screen gives 60 pixels a unit. With the camera
        // at the origin, screen (400, 300) is world (0, 0).
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraMotor>().lookAt = player.transform;

        var dash = Make("DashIndicator").AddComponent<DashIndicator>();
        dash.Blur = Make("DashBlur", 0, 0, dash.gameObject).AddComponent<Image>();
        dash.Light = Make("DashLight", 0, 0, dash.gameObject).AddComponent<Image>();
        dash.CooldwonTimer = Label("DashTimer", "", dash.gameObject);
        var reload = Make("ReloadIndicator").AddComponent<ReloadIndicator>();
        reload.Blur = Make("ReloadBlur", 0, 0, reload.gameObject).AddComponent<Image>();
        reload.Light = Make("ReloadLight", 0, 0, reload.gameObject).AddComponent<Image>();
    }

    static GameObject HeartCapsule(float x)
    {
        var heart = Body("HeartCapsule", x, 0, "Item", 0.3f, true, false);
        heart.AddComponent<HeartCapsule>();
        return heart;
    }

    static GameObject Potion(float x)
    {
        var potion = Body("Potion", x, 0, "Item", 0.3f, true, false);
        potion.AddComponent<PotionScript>();
        return potion;
    }

    static GameObject Bullet()
    {
        var bullet = Body("Bullet", 0, 0, "Bullet", 0.1f, true, true);
        bullet.GetComponent<Rigidbody2D>().drag = 0f;
        bullet.AddComponent<BulletScript>().seconds = 3;
        return bullet;
    }

    static GameObject EnemyBullet(string name)
    {
        var bullet = Body(name, 0, 0, "Bullet", 0.15f, true, true);
        bullet.GetComponent<Rigidbody2D>().drag = 0f;
        return bullet;
    }

    static GameObject Enemy(string name, GameObject heart, GameObject potion)
    {
        var enemy = Body(name, 0, 0, "Enemy", 0.3f, false, true);
        var health = enemy.AddComponent<EnemyReciveDamage>();
        health.maxHealth = 30f;
        // Enemy health bars start inactive.
        health.healthBarSlider = Bar("HealthBar", enemy, false);
        health.healthBar = health.healthBarSlider.gameObject;
        health.healthCapsule = heart;
        health.Potion = potion;
        Make("Sprite", 0, 0, enemy).AddComponent<SpriteRenderer>();
        // Only "Zombie" becomes a melee enemy. Any other name builds a shooter.
        if (name == "Zombie")
        {
            var melee = enemy.AddComponent<EnemyBase>();
            melee.speed = 1.5f;
            melee.followDistance = 5f;
            melee.Damage = 10f;
            melee.pushForce = 3f;
            return enemy;
        }
        var shooter = enemy.AddComponent<EnemyShootAndChase>();
        shooter.speed = 1.2f;
        shooter.followDistance = 6f;
        shooter.shootingRange = 3f;
        shooter.dmg = 5f;
        // Each shooter prefab gets its own bullet prefab. Boss1 reuses the skeleton's.
        shooter.bullet = Engine.Prefab(EnemyBullet("EnemyBullet"));
        var bulletScript = shooter.bullet.AddComponent<EnemyBulletScript>();
        bulletScript.speed = 4f;
        bulletScript.secondsToDestroySelfe = 3f;
        bulletScript.bulletDamage = 5f;
        shooter.weaponBarrel = Make("Barrel", 0.4f, 0, enemy);
        return enemy;
    }

    static BossReciveDmg BossBody(GameObject boss, float maxHealth)
    {
        var health = boss.AddComponent<BossReciveDmg>();
        health.maxHealth = maxHealth;
        health.healthBarSlider = Bar("HealthBar", boss, false);
        health.healthBar = health.healthBarSlider.gameObject;
        // The boss's sounds are its children, so they come with each instance. BackGroundMusic is
        // left unset here because Start finds it.
        return Set(health, "BossSound", Sound("BossSound", boss), "BossMusicTrack", Sound("BossMusic", boss));
    }

    static GameObject Boss1(GameObject skeleton)
    {
        var boss = Body("Boss1", 0, 0, "Enemy", 0.6f, false, true);
        BossBody(boss, 150f);
        var script = boss.AddComponent<Boss1>();
        script.dmg = 5f;
        script.speed = 1f;
        script.followDistance = 10f;
        script.shootingRange = 5f;
        script.bullet = skeleton.GetComponent<EnemyShootAndChase>().bullet;
        script.weaponBarrel = new[] { Make("BarrelLeft", -0.5f, -0.7f, boss), Make("BarrelRight", 0.5f, -0.7f, boss) };
        script.BigWeaponBarel = Make("BigWeaponBarrel", 0, 0, boss);
        // The big barrel sits 1 unit out from its own pivot, not from the boss.
        script.BigBarrel = Make("BigBarrel", 0, 1f, script.BigWeaponBarel);
        script.BigBullet = Engine.Prefab(EnemyBullet("BigBullet"));
        var big = script.BigBullet.AddComponent<BigBulletScript>();
        big.secondsToDestroySelfe = 3f;
        big.bulletDamage = 15f;
        // Both minion entries are the skeleton prefab.
        script.EnemyShooterMinion = new[] { skeleton, skeleton };
        return boss;
    }

    static GameObject Boss2(GameObject zombie, GameObject skeleton)
    {
        var boss = Body("Boss2", 0, 0, "Enemy", 0.8f, false, true);
        BossBody(boss, 200f);
        var script = boss.AddComponent<Boss2>();
        script.speed = 3f;
        script.dmg = 8f;
        script.yOffset = 3f;
        script.fireRate = 2f;
        script.normalFireRate = 4f;
        script.weaponBarrel = new[] { Make("BarrelMiddle", 0, -0.9f, boss), Make("BarrelLeft", -1.5f, 0, boss), Make("BarrelRight", 1.5f, 0, boss) };
        script.EnemyMeleeMinion = new[] { zombie };
        script.EnemyShooterMinion = new[] { skeleton };

        var spiral = Engine.Prefab(EnemyBullet("SpiralBullet"));
        Make("Heading", 0, 0.3f, spiral);
        Set(spiral.AddComponent<SpiralBullet>(), "secondsToDestroySelfe", 3f, "bulletDamage", 8f);
        // For Boss2, BigBullet holds the spawner. The spiral bullet reaches the boss only through
        // the spawner's NormalBullet.
        script.BigBullet = Engine.Prefab(EnemyBullet("SpiralBulletSpawner"));
        // The muzzle is 0.4 out from the Rotator, which is a child of the spawner.
        Make("Muzzle", 0, 0.4f, Make("Rotator", 0, 0, script.BigBullet));
        Set(script.BigBullet.AddComponent<SpiralBulletSpawner>(), "secondsToDestroySelfe", 3f, "timeToSpawnBullet", 0.25f, "NormalBullet", spiral);
        script.NormalBullet = Engine.Prefab(EnemyBullet("FallingBullet"));
        Set(script.NormalBullet.AddComponent<BulletFallDown>(), "secondsToDestroySelfe", 5f, "bulletDamage", 8f);
        return boss;
    }
}
