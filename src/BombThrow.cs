using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Thrown bomb: launched once on spawn, then it explodes when its timer runs out.
/// </summary>
public class BombThrow : MonoBehaviour
{
    public float timeToExplode;
    public float currentTime;
    public float throwForce;
    public int damage;
    public Rigidbody2D rigidBody;
    public GameObject explosion;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Flashing());
        rigidBody = GetComponent<Rigidbody2D>();
        currentTime = timeToExplode;
        // A single impulse along the object's facing, so the throw direction comes from the throw
        // point's rotation.
        rigidBody.AddForce(transform.right * throwForce, ForceMode2D.Impulse);
    }

    // Counts on the physics clock: the step that runs the timer out damages, the next one explodes.
    void FixedUpdate()
    {
        if (currentTime > 0)
        {
            currentTime -= Time.deltaTime;
        }
        else { 
            Boom(); 
        }

    }

    private void OnTriggerStay2D(Collider2D hitInfo)
    {
        Enemies enemy = hitInfo.GetComponent<Enemies>();

        // Damage only applies once the timer has expired, so a bomb passing through enemies while
        // in flight does nothing.
        if (enemy && currentTime <= 0)
        {
            enemy.takeDamage(damage);
        }

    }

    void Boom()
    {
        FindObjectOfType<AudioManager>().Play("BombExplosion");
        Instantiate(explosion, transform.position, Quaternion.identity);
        // Leaves the physics at once, so OnTriggerStay2D gets exactly one step to apply damage,
        // however many steps the frame holds.
        gameObject.SetActive(false);
        Destroy(gameObject);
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
