/*
 * Base enemy that walks toward the player each frame and keeps its sprite turned toward them.
 * Start finds the player and game manager by tag. takeDamage plays a hit sound, flashes red and
 * lowers health; on death it spawns a particle, adds 100 to the manager's score and destroys
 * itself. Bomber derives from it and reuses followPlayer, Flip and takeDamage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemies : MonoBehaviour
{
    public int damage;
    public int health;
    public float movementSpeed = 1.5f;
    public bool facingRight = true;
    public Transform player;
    public GameManager gameManager;
    public GameObject dieParticle;

    // Start is called before the first frame update
    void Start()
    {

        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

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

        if (player.position.x < gameObject.transform.position.x && facingRight == true)
        {
            Flip();
        }

        if (player.position.x > gameObject.transform.position.x && facingRight == false)
        {
            Flip();
        }
    }

    /// <summary>
    /// Sets 2.5 speed, 100 health and 35 contact damage; the 1.5 from the field initializer is
    /// overwritten here.
    /// </summary>
    public Enemies()
    {
        movementSpeed = 2.5f;
        health = 100;
        damage = 35;
    }

    public Enemies(float speed, int dam, int heal)
    {
        movementSpeed = speed;
        damage = dam;
        health = heal;

    }

    public virtual void takeDamage(int damage)
    {
        // A killed enemy lives on until the end of the frame; later hits in that frame count for nothing.
        if (health <= 0) return;
        FindObjectOfType<AudioManager>().Play("EnemyHit");
        StartCoroutine(damageFeedback());
        health -= damage;
        if(health <= 0)
        {
            Instantiate(dieParticle, transform.position, Quaternion.identity);
            gameManager.playerScore += 100;
            Destroy(gameObject); 
        }
    }

    public void followPlayer()
    {
        // Stops within 0.15 units; MoveTowards never overshoots and moves at most movementSpeed
        // times deltaTime, e.g. 2.5 × 0.02 = 0.05 units a frame.
        if (Vector2.Distance(transform.position, player.position) > .15)
        {
            transform.position = Vector2.MoveTowards(transform.position, player.position, movementSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Mirrors the sprite by negating the x scale and keeps facingRight in step.
    /// </summary>
    public void Flip()
    {
        facingRight = !facingRight;
        Vector3 scaler = gameObject.transform.localScale;
        scaler.x *= -1;
        gameObject.transform.localScale = scaler;
    }

    IEnumerator damageFeedback()
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        spriteRenderer.color = Color.white;
    }

}
