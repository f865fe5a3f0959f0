using UnityEngine;

/// <summary>
/// Class to handle the the enemy car spawn (will be destroyed when it leaves the screen)
/// </summary>
public class EnemyCar_Traffic : MonoBehaviour {

	private MasterGameManager m_MasterGameManager; 			// MasterGameManager object
	private Rigidbody2D enemyCar;							// Enemy car rigidbody
	public float speed = 3f;								// Enemy car speed
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		
		// Get MasterGameManager
		m_MasterGameManager = FindObjectOfType(typeof(MasterGameManager)) as MasterGameManager;
		// Adds one unit of falling speed per difficulty level, e.g. 3 + 2 = 5 at difficulty 2.
		speed += m_MasterGameManager.difficultyMultiplier;
		
		// Get Enemy Car Instance
		enemyCar = GetComponent<Rigidbody2D>();

		// Car spawns at the top, so set initial velocity (towards the bottom)
		enemyCar.velocity = new Vector2(enemyCar.velocity.x,-speed);
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {

	}

	/// <summary>
	/// Triggered when the car leaves the screen
	/// </summary>
	void OnBecameInvisible() {
		// Cars that leave every camera view are removed so spawned cars don't pile up.
		Destroy(gameObject);
	}
}
