/*
 * Rifle built on the shared gun logic: 30 rounds, 45 damage a bullet, a 1 s delay between shots
 * and a 2 s reload. Each frame it writes the ammo label, fires while the left mouse button is held
 * unless the game manager reports a pause, counts down the shot delay, and while the magazine is
 * empty runs the reload timer, bar and label.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ak47 : Guns
{
    public Text ammoText;

    public Ak47()
    {
        fireRate = 1f;
        reloadSpeed = 2f;
        bullets = 30;
        damage = 45;
        currentReloadSpeed = reloadSpeed;
        currentBullets = bullets;
    }

    // Update is called once per frame
    void Update()
    {
        ammoText.fontSize = 50;
        ammoText.text = "Ammo: " + currentBullets;
        if (Input.GetMouseButton(0) && !gameManager.pauseState)
        {
            Shoot();
        }

        if (currentFireRate != 0 && currentFireRate >= 0)
        {
            currentFireRate -= Time.deltaTime;
        }

        if (currentBullets == 0)
        {
            currentReloadSpeed -= Time.deltaTime;
            // The bar drains from 1 toward 0 over the reload, e.g. 1.5 s left of 2 gives 0.75.
            reloadBar.fillAmount = currentReloadSpeed / reloadSpeed;
            ammoText.text = "Reloading...";
            ammoText.fontSize = 33;
            reloadSound -= Time.deltaTime;
        }

        if (currentReloadSpeed <= 0)
        {
            currentBullets = bullets;
            currentReloadSpeed = reloadSpeed;
        }

    }

    public override void Shoot()
    {
        gunSound = "RifleShot";
        base.Shoot();
    }

}
