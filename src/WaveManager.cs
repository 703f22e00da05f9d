using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the wave loop COUNTING -&gt; SPAWNING -&gt; WAITING -&gt; COUNTING, choosing the weapon and
/// enemy pool from the wave index.
/// </summary>
public class WaveManager : MonoBehaviour
{
	//Class for instantiating enemies in the waves
	[System.Serializable]
	public class Wave
	{
		public string name;
		/// <summary>
		/// Later waves index enemies 0 to 3 by range, so a wave used past index 10 needs four
		/// entries here.
		/// </summary>
		public Transform[] enemies;
		public int count;
		/// <summary>
		/// Enemies per second; zero makes the spawn delay 1/0, which is infinity, and the wave
		/// never finishes spawning.
		/// </summary>
		public float rate;
	}

	public Wave[] waves; //Array of waves with the waves to spawn in the editor
	public int nextWave; //The wave that will be next in our wave order

	public Transform[] spawnPoints; //The spawn points for the enemies

	public float timeBetweenWaves = 5.0f;
	public float waveCountdown; //The timer used between waves and spawning the next wave

	/// <summary>
	/// Rechecked once per second, so an empty field is detected up to a second late.
	/// </summary>
	private float searchCountdown = 1.0f; //Allow the player to clean up some enemies before checking for another wave

	public SpawnState state = SpawnState.COUNTING; //Set the initial state of the spawning enemies

	public GameObject[] weapons; //Array of the player weapons 

	public PlayerHealth playerHealth; //Reference to the player health

	public Text waveText; //Reference to the wave text

	//Flags for waves for checking if they are instantiated in waves previously
	public bool pistol;
	public bool m5;
	public bool ak47;
	public bool shotgun;

	//Spawn states
	public enum SpawnState
	{
		SPAWNING,
		WAITING,
		COUNTING
	};

	//Set the time before the next enemies come and initialize states
	void Start()
	{
		waveCountdown = timeBetweenWaves;
		pistol = false;
		m5 = false;
		ak47 = false;
		shotgun = false;
	}

	//Track game spawn behavior
	void Update()
	{
		//If the wave countdown is waiting for the wave to end then check for when enemies are gone
		if (state == SpawnState.WAITING)
		{
			//Check for when the enemies are dead
			if (!EnemyIsAlive())
			{
				WaveCompleted();
			}
			else
			{
				// Skips the countdown entirely while enemies remain.
				return;
			}
		}
		//Show the wave countdown
		if (waveCountdown <= 0)
		{
			waveText.enabled = false;
			//Make sure the states are not spawning currently then begin the spawning sequence
			if (state != SpawnState.SPAWNING)
			{
				// The state check stops a second coroutine from starting on later frames while
				// this one is still spawning.
				StartCoroutine(SpawnWave(waves[nextWave]));
			}
		}
		else
		{
			waveCountdown -= Time.deltaTime;
			waveText.enabled = true;
			// The cast truncates, so 4.9 seconds left shows as 4 and the last second shows 0.
			waveText.text = "Wave spawning in: " + ((int)waveCountdown).ToString();
		}
	}

	//When the wave is done then begin counting
	void WaveCompleted()
	{
		state = SpawnState.COUNTING;
		waveCountdown = timeBetweenWaves; //Reset the time between waves
		//Continue to the next wave, if thee are no more then go back to the first wave and reset some flags/weapons
		if (nextWave + 1 > waves.Length - 1)
		{
			nextWave = 0; //Loop back to wave 1
			pistol = false;
			m5 = false;
			ak47 = false;
			shotgun = false;
		}
		else
		{
			// Example: with 5 waves, after index 3 comes 4, and after index 4 comes 0.
			nextWave++; //Go to the next wave
		}
	}

	//Allow a bit of leeway before checking if the enemies are dead
	//This is necessary since we clean up our enemies within a second of their death
	bool EnemyIsAlive()
	{
		searchCountdown -= Time.deltaTime;
		if (searchCountdown <= 0.0f)
		{
			searchCountdown = 1.0f;
			if (GameObject.FindGameObjectWithTag("Enemy") == null)
			{
				return false;
			}
		}
		return true;
	}

	//The spawning enumerator
	IEnumerator SpawnWave(Wave _wave)
	{
		state = SpawnState.SPAWNING;
		//Give the player extra health every 4 waves
		if (nextWave % 4 == 0)
		{
			playerHealth.health = 3;
		}

		//Use weapon pistol and spawn walkers if the wave is less than 2 waves
		if (nextWave <= 2)
		{
			//Play the weapon switch sound
			if (!pistol)
			{
				FindObjectOfType<AudioManager>().Play("WeaponChange");
				//Flag for making sure the weapon sound only plays once
				pistol = true;
			}
			// Each tier turns off the weapon of the tier before it, and tier 1 turns off the
			// highest weapon so the loop back to the start swaps it.
			weapons[3].SetActive(false);
			weapons[0].SetActive(true);
			//Go through the amount of enemies per wave and call the SpawnEnemy method
			for (int i = 0; i < _wave.count; i++)
			{
				SpawnEnemy(_wave.enemies[0]);
				//Wait between how many enemies are spawned per wave
				yield return new WaitForSeconds(1.0f / _wave.rate);
			}
		}

		//Until wave 5 where the player gets the m5 carbine and the enemies are walkers and worms
		if (nextWave > 2 && nextWave <= 5)
		{
			//Play the weapon switch sound
			if (!m5)
			{
				FindObjectOfType<AudioManager>().Play("WeaponChange");
				//Flag for making sure the weapon sound only plays once
				m5 = true;
			}
			weapons[0].SetActive(false);
			weapons[1].SetActive(true);
			//Go through the amount of enemies per wave and call the SpawnEnemy method
			for (int i = 0; i < _wave.count; i++)
			{
				// Random.Range with ints excludes the upper bound, so this picks index 0 or 1.
				SpawnEnemy(_wave.enemies[UnityEngine.Random.Range(0, 2)]);
				//Wait between how many enemies are spawned per wave
				yield return new WaitForSeconds(1.0f / _wave.rate);
			}
		}

		//Until wave 10 and the player is using the ak47 and the enemies are walkers and worms and guns
		if (nextWave > 5 && nextWave <= 10)
		{
			//Play the weapon switch sound
			if (!ak47)
			{
				FindObjectOfType<AudioManager>().Play("WeaponChange");
				//Flag for making sure the weapon sound only plays once
				ak47 = true;
			}
			weapons[1].SetActive(false);
			weapons[2].SetActive(true);
			//Go through the amount of enemies per wave and call the SpawnEnemy method
			for (int i = 0; i < _wave.count; i++)
			{
				SpawnEnemy(_wave.enemies[UnityEngine.Random.Range(0, 3)]);
				//Wait between how many enemies are spawned per wave
				yield return new WaitForSeconds(1.0f / _wave.rate);
			}
		}

		//All other waves past wave 10 and the player uses the shotgun and the enemies are walkers and worms and guns and bombs
		if (nextWave > 10)
		{
			//Play the weapon switch sound
			if (!shotgun)
			{
				FindObjectOfType<AudioManager>().Play("WeaponChange");
				//Flag for making sure the weapon sound only plays once
				shotgun = true;
			}
			weapons[2].SetActive(false);
			weapons[3].SetActive(true);
			//Go through the amount of enemies per wave and call the SpawnEnemy method
			for (int i = 0; i < _wave.count; i++)
			{
				SpawnEnemy(_wave.enemies[UnityEngine.Random.Range(0, 4)]);
				//Wait between how many enemies are spawned per wave
				yield return new WaitForSeconds(1.0f / _wave.rate);
			}
		}

		state = SpawnState.WAITING; //Wait for the enemies to be killed

		yield break;
	}

	//Spawn an enemy at a random spawn point from the spawn points array
	void SpawnEnemy(Transform _enemy)
	{
		// Every point is equally likely and the same point can be picked twice in a row; an empty
		// array throws.
		Transform _sp = spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)];
		Instantiate(_enemy, _sp.position, _sp.rotation);
	}
}
