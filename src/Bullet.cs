/*
 * Projectile that flies along its right axis at bulletForce and damages the first enemy trigger it
 * enters with the damage its gun assigned, then destroys itself; a bullet that hits nothing is
 * removed after 3.5 s.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Rigidbody2D rigidBody;
    public float bulletForce;
    public int damage;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 3.5f);
        rigidBody = transform.GetComponent<Rigidbody2D>();
        rigidBody.velocity = transform.right * bulletForce;
    }

    private void OnTriggerEnter2D(Collider2D hitInfo)
    {
        Enemies enemy = hitInfo.GetComponent<Enemies>();

        if (enemy != null)
        {
            enemy.takeDamage(damage);
            Destroy(gameObject);
        }
    }
}
