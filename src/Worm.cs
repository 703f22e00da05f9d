using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ground enemy that chases the player and sprints at 3 for 2.5 seconds after every 5 seconds of
/// normal movement.
/// </summary>
public class Worm : Enemies
{
	// Start is called before the first frame update
	void Start()
	{
		//Starts speed cooldown
		StartCoroutine(Speed());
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
		//Flip always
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
	public Worm()
	{
		movementSpeed = 1;
		health = 50;
		damage = 1;
	}

	/// <summary>
	/// Only takes effect when the object is created with new; Unity-instantiated copies use the
	/// parameterless defaults.
	/// </summary>
	public Worm(float speed, int dam, int heal)
	{
		movementSpeed = speed;
		damage = dam;
		health = heal;
	}

	//Sprinting ability
	IEnumerator Speed()
	{
		while (true)
		{
			// Sprint timing starts from Start, so the first sprint comes 5 seconds after spawn.
			yield return new WaitForSeconds(5);
			movementSpeed = 3.0f;
			yield return new WaitForSeconds(2.5f);
			// Restores a fixed 1.0, so a speed passed to the constructor above is replaced after
			// the first sprint.
			movementSpeed = 1.0f;
		}
	}
}
