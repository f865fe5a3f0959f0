using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// General manager class that handles core logic for Pong
/// </summary>
public class GameManager_Pong : MonoBehaviour {
	
	private MasterGameManager m_MasterGameManager; 						// MasterGameManager object to make calls to the overall game logic
	private bool started;												// Flag is called the start of the mini game
	private float timeElapsed;											// Timer to count the running time of the mini game		
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {

		// Set flag
		started = true;

		// Get MasterGameManager
		m_MasterGameManager = FindObjectOfType(typeof(MasterGameManager)) as MasterGameManager;
		
		// Start the HUD timer
		m_MasterGameManager.StartHUDTimer(1);
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
		// Update Timer
		timeElapsed += Time.deltaTime;

		// End mini game, declare win if we are the timer has run out
		if(started && (timeElapsed > m_MasterGameManager.miniGameDuration))
		{
			// Cleared first so the win is reported only once while the scene loads.
			started = false;
			// Pong counts as a win if the time runs out; losing only comes from the ball reaching
			// the bottom wall.
			m_MasterGameManager.WinMiniGame();
		}
	}
	

}
