using UnityEngine;

/// <summary>
/// Enemy projectile that flies along its local right axis and expires after 3.5 seconds whether or
/// not it hits.
/// </summary>
public class WalkerProjectile : MonoBehaviour
{
	public Rigidbody2D rigidBody;
	public float bulletForce;

	// Start is called before the first frame update
	void Start()
	{
		// Scheduled before the velocity is set, so the bullet is still removed if the Rigidbody2D
		// lookup fails.
		Destroy(gameObject, 3.5f);
		//Get the Rigidbody component
		rigidBody = transform.GetComponent<Rigidbody2D>();
		//Add to just the bullets velocity in the right vector direction
		rigidBody.velocity = transform.right * bulletForce;
	}

	//On initial collision, damage the player if they touch it
	void OnTriggerEnter2D(Collider2D hitInfo)
	{
		var damageReceiver = hitInfo.GetComponent<PlayerHealth>();
		//If not null and player is hit, damage
		if (damageReceiver)
		{
			// The projectile is not destroyed on hit, so it can damage the player again on a later
			// trigger entry.
			damageReceiver.takeDamage(1);
		}
	}
}
