using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Game manager class controlling the game logic of the Race mini game
/// </summary>
public class GameManager_Race : MonoBehaviour {

	private MasterGameManager m_MasterGameManager;						// MasterGameManager object
	public Transform playerRobot;										// Player object
	public Transform finishLine;										// Finish line object
	public Transform background;										// Background object
	public Button leftButton;											// Left button
	public Button rightButton;											// Right button
	private bool isPlaying;												// Flag if player is playing the mini game
	public float fltSpeed = 0.2f; 										// Speed of player character

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {

		// Get MasterGameManager
		m_MasterGameManager = FindObjectOfType(typeof(MasterGameManager)) as MasterGameManager;

		// Enable the mini game logic to check for player position
		isPlaying = true;

		// Set button flags
		leftButton.interactable = false;
		// Only one button is active at a time, so the player has to alternate left and right taps
		// to move.
		rightButton.interactable = true;

		// HUD timer on
		m_MasterGameManager.StartHUDTimer(1);
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
		// End game and declare user as winner if they reached the finish line
		if(isPlaying && playerRobot != null)
		{	
			if(playerRobot.position.x > finishLine.position.x)
			{
				// Cleared first so the win is reported only once while the scene loads.
				isPlaying = false;
				m_MasterGameManager.WinMiniGame();
			}
		}
	}
	
	/// <summary>
	/// Moves the player character forward
	/// </summary>
	public void MovePlayer()
	{

		// Each press swaps which button is active, then advances the robot and scrolls the
		// background.
		ToggleButtons();
		playerRobot.Translate(fltSpeed, 0f, 0f);
		UpdateBackground();


	}
	
	/// <summary>
	/// Moves the background towards the left (translates it, giving the illusion of movement)
	/// </summary>
	private void UpdateBackground()
	{
		background.position = new Vector2((background.position.x - 0.45f),background.position.y);
	}
	
	/// <summary>
	/// Toggles the buttons
	/// </summary>
	private void ToggleButtons()
	{
		leftButton.interactable = !leftButton.interactable;
		rightButton.interactable = !rightButton.interactable;
	}
}
