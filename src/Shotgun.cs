/*
 * Shotgun built on the shared gun logic: 8 shells, 70 damage a pellet, a 2 s delay between shots
 * and a 5 s reload. Its Update matches the other guns': it shows ammo, fires while the left button
 * is held unless paused, and runs the reload. Shoot replaces the base version to spawn three
 * bullets per shell.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shotgun : Guns
{
    public Transform[] shootPoints;
    public Text ammoText;

    public Shotgun()
    {
        fireRate = 2f;
        reloadSpeed = 5f;
        bullets = 8;
        damage = 70;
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
            // e.g. 2.5 s left of 5 fills the bar to 0.5.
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
        if (currentBullets != 0 && currentFireRate <= 0)
        {
            FindObjectOfType<AudioManager>().Play("ShotgunShot");
            // Each shell sends one bullet from each of the first three shootPoints, so one shell
            // can deal up to 3 × 70 = 210 damage.
            for (int i = 0; i < 3; i++)
            {
                bulletInfo = Instantiate(bulletPrefab, shootPoints[i].position, shootPoints[i].rotation).GetComponent<Bullet>();
                bulletInfo.damage = damage;
            }
            currentBullets -= 1;
            currentFireRate = fireRate;
        }
        if (currentBullets == 0 && reloadSound <= 0)
        {
            FindObjectOfType<AudioManager>().Play("EmptyMagazine");
            reloadSound = 0.15f;
        }
    }
}
