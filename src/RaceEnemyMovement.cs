using UnityEngine;

/// <summary>
/// Class for controlling the movement of the enemy character for Race mini game
/// </summary>
public class RaceEnemyMovement : MonoBehaviour {

	private MasterGameManager m_MasterGameManager;				// MasterGameManager object
	public Transform enemyRobot;								// Enemy object
	public Transform finishLine;								// Finish line object
	public float movementSpeed = 0.008f;						// Enemy movement speed
	private float maxSpeed = 0.02f;								// Maximum movement speed capability of the enemy character, limits difficulty ramping
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		// Get MasterGameManager
		m_MasterGameManager = FindObjectOfType(typeof(MasterGameManager)) as MasterGameManager;

		// Difficulty scaling
		if(m_MasterGameManager.difficultyMultiplier > 1)
		{
			// Speed grows by 0.001 per level only above level 1 and is capped at maxSpeed, e.g.
			// 0.008 + 0.003 = 0.011 at level 3.
			movementSpeed += (0.001f * m_MasterGameManager.difficultyMultiplier);
			
			if(movementSpeed > maxSpeed)
			{
				movementSpeed = maxSpeed;
			}
		}
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
		// Move enemy forward
		enemyRobot.Translate(movementSpeed, 0f, 0f);

		// If the enemy reaches the finish line, decrement user's lives
		if(enemyRobot.position.x > finishLine.position.x)
		{
			// Disabled first so the loss, and its life, is taken only once while the scene loads.
			enabled = false;
			m_MasterGameManager.LoseMiniGame();
		}
	}

}
