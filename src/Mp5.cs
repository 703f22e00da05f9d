/*
 * Submachine gun built on the shared gun logic: 25 rounds, 30 damage, a 0.75 s shot delay and a
 * 2.5 s reload. Each frame it updates the ammo label, fires while the left button is held and the
 * game isn't paused, counts down the delay, and while empty runs the reload timer, bar and label.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mp5 : Guns
{
    public Text ammoText;

    public Mp5()
    {
        fireRate = 0.75f;
        reloadSpeed = 2.5f;
        bullets = 25;
        damage  = 30;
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
            // e.g. 1.25 s left of 2.5 fills the bar to 0.5.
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
        gunSound = "SMGShot";
        base.Shoot();
    }
    
}
