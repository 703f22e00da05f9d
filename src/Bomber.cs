/*
 * Enemy that chases the player like the base enemy, then stops within one unit and counts down to
 * explode. Each frame it follows, checks range, turns to face the player, and once armed takes
 * frame time off the fuse. At zero it sets explode, plays the sound and effect once and schedules
 * its own removal. While explode is set, a PlayerHealth trigger overlap takes explosionDamage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bomber : Enemies
{
    public int explosionDamage;
    public float timeToExplode;
    public bool canExplode;
    public bool explode;
    public bool hasExploded;
    public GameObject explosion;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

        // Faces the player on spawn: flips when it faces right with the player on its left, or the
        // reverse.
        if (player.position.x < gameObject.transform.position.x && facingRight == true)
        {
            Flip();
        }

        if (player.position.x > gameObject.transform.position.x && facingRight == false)
        {
            Flip();
        }
    }

    // Update is called once per frame
    void Update()
    {
        followPlayer();
        Explode();

        if (player.position.x < gameObject.transform.position.x && facingRight == true)
        {
            Flip();
        }

        if (player.position.x > gameObject.transform.position.x && facingRight == false)
        {
            Flip();
        }

        if (canExplode == true)
        {
            timeToExplode -= Time.deltaTime;
            StartCoroutine(Flashing());
        }

        if (timeToExplode <= 0)
        {
            // explode stays true for the few hundredths of a second before removal, the window in
            // which OnTriggerStay2D can hurt the player.
            explode = true;
            Destroy(gameObject, 0.03f);
            // The guard keeps the explosion sound and effect to one, since this block can run again
            // before the destroy happens.
            if (hasExploded == false)
            {
                FindObjectOfType<AudioManager>().Play("BombExplosion");
                Instantiate(explosion, transform.position, Quaternion.identity);
                hasExploded = true;
            }
        }
    }

    public Bomber()
    {
        movementSpeed = 2f;
        health = 100;
        damage = 2;
    }

    public Bomber(float speed, int dam, int heal)
    {
        movementSpeed = speed;
        damage = dam;
        health = heal;
    }

    void Explode()
    {
        // Within one unit of the player it halts, arms the fuse and turns off its separation
        // nudging so it stays in place.
        if(Vector2.Distance(transform.position, player.position) < 1)
        {
            movementSpeed = 0;
            canExplode = true;
            transform.GetComponent<AiSeparation>().enabled = false;
        }
    }

    private void OnTriggerStay2D(Collider2D hitInfo)
    {
        PlayerHealth player = hitInfo.GetComponent<PlayerHealth>();

        if (player != null && explode == true)
        {
            Debug.Log("Explosion");
            player.takeDamage(explosionDamage);
        }

    }

    IEnumerator Flashing()
    {
        while (true)
        {
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            sprite.color = Color.red;
            yield return new WaitForSeconds(0.1f);
            sprite.color = Color.white;
            yield return new WaitForSeconds(0.1f);
        }
    }

}
