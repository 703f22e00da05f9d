/*
 * Pistol built on the shared gun logic: 15 rounds, 25 damage, a 1.25 s shot delay and a 3.5 s
 * reload. Each frame it updates the ammo label, fires while the left button is held and the game
 * isn't paused, counts down the delay, and while empty drains the reload bar and shows the
 * reloading label.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pistol : Guns
{
    public Text ammoText;

    public Pistol()
    {
        fireRate = 1.25f;
        reloadSpeed = 3.5f;
        bullets = 15;
        damage = 25;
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

        if(currentFireRate != 0 && currentFireRate >= 0)
        {
            currentFireRate -= Time.deltaTime;
        }

        if (currentBullets == 0)
        {
            currentReloadSpeed -= Time.deltaTime;
            reloadBar.fillAmount = currentReloadSpeed / reloadSpeed;
            ammoText.text = "Reloading...";
            ammoText.fontSize = 33;
            reloadSound -= Time.deltaTime;
        }

        // The last fill written is zero or less, so the bar reads empty until the next reload.
        if (currentReloadSpeed <= 0)
        {
            currentBullets = bullets;
            currentReloadSpeed = reloadSpeed;
        }
        
    }

    public override void Shoot()
    {
        gunSound = "PistolShot";
        base.Shoot();
    }
}
