/*
 * Weapon firing with a magazine. Start sets the bullet prefab's damage from GameManager.weaponDmg
 * at the current weapon level. Each frame while not reloading, it shows remaining ammo and, on
 * left click, spawns a bullet moving toward the mouse at bulletForce. When the magazine is spent
 * or R is pressed, it starts a reload that blocks Update for reloadingTime, then refills the
 * magazine; it also starts the ReloadIndicator countdown.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class SpawnBulletOnLeftClick : MonoBehaviour
{
    public GameObject bullet;
    public float bulletForce;
    public float reloadingTime;
    private int numberOfBullets = 0;
    public int maxNumberOfBullets;
    public GameObject ReloadIndicator;
    public TextMeshProUGUI Ammo;

    [SerializeField]
    private bool magEmpty;

    [SerializeField]
    private AudioSource ShootingSound;

    [SerializeField]
    private AudioSource ReloadSound;

    void Start()
    {
        ReloadIndicator = GameObject.Find("ReloadIndicator");
        magEmpty = false;

        //SetWeaponDmg
        bullet.GetComponent<BulletScript>().dmg = GameManager.instance.weaponDmg[GameManager.instance.weaponLevel];
    }

    void Update() {

        if (magEmpty == true)
            return;

        Ammo.text = (maxNumberOfBullets - numberOfBullets).ToString() + "/" + maxNumberOfBullets.ToString();

        if (Input.GetMouseButtonDown(0) && numberOfBullets < maxNumberOfBullets && !PauseMenu.GameIsPaused) {
            //spawn bullet
            ShootingSound.Play();
            numberOfBullets += 1;

            GameObject projectile = Instantiate(bullet, transform.position, Quaternion.identity);
            Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 firePoint = transform.position;
            // Example: gun at (0,0) and mouse at (3,4) give direction (0.6,0.8); times bulletForce
            // 10, that is velocity (6,8).
            Vector2 dir_vec = (mousePosition - firePoint).normalized;
            projectile.GetComponent<Rigidbody2D>().velocity = dir_vec * bulletForce;

        } else if (numberOfBullets >= maxNumberOfBullets || (Input.GetKeyDown(KeyCode.R) & !PauseMenu.GameIsPaused)) {
            ReloadSound.Play();
            ReloadIndicator.GetComponent<ReloadIndicator>().Reloading();
            StartCoroutine(StartReloadTime());
            ReloadIndicator.GetComponent<ReloadIndicator>().timeOfReload = reloadingTime;
        }
    }

    IEnumerator StartReloadTime() {
        magEmpty = true;
        yield return new WaitForSeconds(reloadingTime);
        numberOfBullets = 0;
        magEmpty = false;
    }
}
