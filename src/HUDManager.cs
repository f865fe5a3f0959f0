using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD manager class showing the score, lives, timer bar and pause menu over every scene
/// </summary>
public class HUDManager : MonoBehaviour {

	private static HUDManager hudManagerInstance;					// Singleton

	public bool isVisible;											// Flag denoting if the HUD is shown
	public GameObject hudCanvas;									// Parent of the score, lives, timer bar and pause button
	public Text scoreText;											// Score
	public Image[] lifeIcons;										// One icon per life
	public TimerBar timerBar;										// Timer bar of the running scene
	public GameObject pauseMenu;									// Pause menu with its resume and quit buttons

	/// <summary>
	/// Called when the class is initially instantiated
	/// </summary>
	void Awake()
	{
		// Same singleton pattern as the menu manager: the first HUD survives scene loads and later
		// copies remove themselves.
		if(hudManagerInstance){
			Destroy(gameObject);
		}
		else
		{
			hudManagerInstance = this;
			DontDestroyOnLoad(this);
		}
	}

	/// <summary>
	/// Shows or hides the HUD; what it shows is kept while hidden.
	/// </summary>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	public void SetHUDVisible(bool visibility)
	{
		isVisible = visibility;
		hudCanvas.SetActive(visibility);
	}

	/// <summary>
	/// Updates the score UI element
	/// </summary>
	public void UpdateScoreGUI(int score)
	{
		scoreText.text = score.ToString();
	}

	/// <summary>
	/// Shows one life icon per life left, or every icon on a reset.
	/// </summary>
	/// <param name='lives'>
	/// Lives left.
	/// </param>
	/// <param name='reset'>
	/// Show every icon again.
	/// </param>
	public void UpdateLivesGUI(int lives, bool reset)
	{
		for(int i = 0; i < lifeIcons.Length; i++)
		{
			lifeIcons[i].enabled = reset || i < lives;
		}
	}

	/// <summary>
	/// Starts the timer bar running down over totalTime seconds
	/// </summary>
	public void UpdateTimerBar(float totalTime)
	{
		timerBar.UpdateTimerBar(totalTime);
	}

	/// <summary>
	/// Change the color of the score.
	/// </summary>
	public void ChangeScoreColour(Color colour)
	{
		scoreText.color = colour;
	}

	/// <summary>
	/// Shows the pause menu and stops the game clock
	/// </summary>
	public void Pause()
	{
		pauseMenu.SetActive(true);
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Hides the pause menu and restarts the game clock
	/// </summary>
	public void Unpause()
	{
		pauseMenu.SetActive(false);
		Time.timeScale = 1f;
	}
}
