using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manages the traffic minigame, spawning and loading in objects as well as checking for when the minigame ends
/// </summary>
public class GameManager_Traffic : MonoBehaviour
{
	MasterGameManager m_MasterGameManager;

	// Sprite Atlas for player sprites/bonk sprites
	public Texture2D texture;

	public GameObject[] spawns;					//Spawn point array
	public List<GameObject> sprites = new List<GameObject>();	//Prefab List of traffic cars
	public float spawnFrequency = 1.5f;			//Float value to determine how quickly cars spawn in

	private bool started;
	private float timeElapsed;					//Keeps track of how long the minigame has been playing

	// Use this for initialization
	void Start()
	{
		started = true;
		m_MasterGameManager = FindObjectOfType(typeof(MasterGameManager)) as MasterGameManager;
		// Adds the base divided by the multiplier, so 1.5 with a multiplier of 2 gives 2.25
		// seconds between cars; a multiplier of zero would make this infinite.
		spawnFrequency += spawnFrequency / m_MasterGameManager.difficultyMultiplier;
		m_MasterGameManager.StartHUDTimer(1);

		//Initialization of Spawn Array
		if (spawns == null || spawns.Length == 0)
		{
			spawns = GameObject.FindGameObjectsWithTag("SpawnPoints");
		}

		//Initialization of car prefab list from Resources
		if (sprites == null || sprites.Count == 0)
		{
			Object[] cars = Resources.LoadAll<GameObject>("Traffic");
			foreach (GameObject car in cars)
			{
				sprites.Add(car);
			}
		}
		// The repeat interval is read once here, so it must be final before this call; later
		// changes to spawnFrequency have no effect.
		InvokeRepeating("SpawnRandomCar", 0.0f, spawnFrequency);
	}

	void Update()
	{
		timeElapsed += Time.deltaTime;
		if (started == true)
		{
			//Once the minigame timer is finished, WinMinigame
			if (timeElapsed > m_MasterGameManager.miniGameDuration)
			{
				// Cleared first so the win is reported only once while the scene loads.
				started = false;
				m_MasterGameManager.WinMiniGame();
			}
		}
	}

	/// <summary>
	/// Spawns a random car from the sprite array
	/// </summary>
	void SpawnRandomCar()
	{
		// Random.Range with int arguments excludes the upper bound, so every index is valid, but
		// an empty array or list throws here.
		GameObject spawn = spawns[UnityEngine.Random.Range(0, spawns.Length)];
		GameObject carPrefab = sprites[UnityEngine.Random.Range(0, sprites.Count)];
		// The 180 degree X rotation flips each car to face the player.
		Instantiate(carPrefab, spawn.transform.position, Quaternion.Euler(180, 0, 0));
	}
}
