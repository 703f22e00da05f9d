using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ground enemy that chases the player and, every 10 seconds, stops for 2.5 seconds to fire one
/// projectile from each of four shoot points.
/// </summary>
public class Walker : Enemies
{
	public Transform[] shootPoints; //Points the projectiles are fired from
	public GameObject projectilePrefab; //The projectile that is fired

	// Start is called before the first frame update
	void Start()
	{
		//Starts firing cooldown
		StartCoroutine(Shoot());
		//Find the player object based on its tag
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
		//Find the game manager object based on its tag
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		//Flip to face the player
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
		//Follow behavior
		followPlayer();
		//Flipping behavior always
		if (player.position.x < gameObject.transform.position.x && facingRight == true)
		{
			Flip();
		}
		if (player.position.x > gameObject.transform.position.x && facingRight == false)
		{
			Flip();
		}
	}

	//Constructors
	public Walker()
	{
		movementSpeed = 1.5f;
		health = 150;
		damage = 1;
	}

	/// <summary>
	/// Only takes effect when the object is created with new; Unity-instantiated copies run the
	/// parameterless constructor, so the defaults above apply to spawned walkers.
	/// </summary>
	public Walker(float speed, int dam, int heal)
	{
		movementSpeed = speed;
		damage = dam;
		health = heal;
	}

	//Attack behavior
	IEnumerator Shoot()
	{
		while (true)
		{
			// The first volley comes 10 seconds after Start, not at spawn, and the loop runs until
			// the object is destroyed.
			yield return new WaitForSeconds(10);
			movementSpeed = 0;
			// Separation is turned off and the collider made a trigger while firing, so the
			// stationary walker is not pushed by or blocking other enemies.
			transform.GetComponent<AiSeparation>().enabled = false;
			transform.GetComponent<BoxCollider2D>().isTrigger = true;
			FindObjectOfType<AudioManager>().Play("Walker");
			// Needs at least four entries in shootPoints; fewer throws an index error on the first
			// volley.
			Instantiate(projectilePrefab, shootPoints[0].position, shootPoints[0].rotation);
			Instantiate(projectilePrefab, shootPoints[1].position, shootPoints[1].rotation);
			Instantiate(projectilePrefab, shootPoints[2].position, shootPoints[2].rotation);
			Instantiate(projectilePrefab, shootPoints[3].position, shootPoints[3].rotation);
			yield return new WaitForSeconds(2.5f);
			transform.GetComponent<AiSeparation>().enabled = true;
			transform.GetComponent<BoxCollider2D>().isTrigger = false;
			// Restores a fixed 1.5 rather than the previous speed, so any other speed set on this
			// walker is lost after the first volley.
			movementSpeed = 1.5f;
		}
	}

}
