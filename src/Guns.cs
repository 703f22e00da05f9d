/*
 * Shared state and firing for the player's weapons: a shot delay, a magazine, a reload timer and a
 * throttle on the empty-click sound. Shoot spawns one bullet at shootPoint with this gun's damage
 * when rounds remain and the delay has run out. The per-frame countdowns refill the magazine after
 * reloadSpeed seconds of being empty. Subclasses set the stats in their constructors and pick
 * gunSound before calling Shoot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Guns : MonoBehaviour
{
    public float fireRate;
    public float currentFireRate;
    public float reloadSpeed;
    public float currentReloadSpeed;
    public float reloadSound;
    public int bullets;
    public int currentBullets;
    public int damage;
    public string gunSound;
    public GameObject bulletPrefab;
    public Bullet bulletInfo;
    public GameManager gameManager;
    public Transform shootPoint;
    public Image reloadBar;

    public Guns()
    {
        fireRate = 1f;
        reloadSpeed = 3.5f;
        bullets = 15;
        damage = 10;
        // Subclass constructors run after this one, so a subclass that changes these values sets
        // the two below again.
        currentReloadSpeed = reloadSpeed;
        currentBullets = bullets;
    }

    public Guns(float rate, float speed, int bul, int dam)
    {
        fireRate = rate;
        reloadSpeed = speed;
        bullets = bul;
        damage = dam;
    }

    // Start is called before the first frame update
    void Start()
    {
        reloadBar.fillAmount = 0f;
    }

    public virtual void Shoot()
    {
        // fireRate is the delay in seconds after a shot, e.g. 1.25 means one shot every 1.25 s
        // while the button is held.
        if (currentBullets != 0 && currentFireRate <= 0)
        {
            FindObjectOfType<AudioManager>().Play(gunSound);
            bulletInfo = Instantiate(bulletPrefab, shootPoint.position, shootPoint.rotation).GetComponent<Bullet>();
            bulletInfo.damage = damage;
            currentBullets -= 1;
            currentFireRate = fireRate;
        }
        // While empty, the click plays at most once every 0.15 s, because reloadSound counts down
        // only during a reload.
        if (currentBullets == 0 && reloadSound <= 0)
        {
            FindObjectOfType<AudioManager>().Play("EmptyMagazine");
            reloadSound = 0.15f;
        }
    }

    void Update()
    {
        //Used to stop the player from shooting to quickly
        if (currentFireRate != 0)
        {
            currentFireRate -= Time.deltaTime;
        }
        if (currentBullets == 0)
        {
            currentReloadSpeed -= Time.deltaTime;
            reloadSound -= Time.deltaTime;
        }

        if (currentReloadSpeed <= 0)
        {
            currentBullets = bullets;
            currentReloadSpeed = reloadSpeed;
        }
    }

}
