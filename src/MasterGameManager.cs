using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Class for handling all overhead game logic for Dodgy Decisions
/// </summary>
public class MasterGameManager : MonoBehaviour {

	/// <summary>
	/// Holds the first instance; later copies destroy their own GameObject in Awake so one manager
	/// survives scene loads.
	/// </summary>
	private static MasterGameManager masterGameManagerInstance;	// Singleton instatiation for the Class
	private HUDManager m_hudManager;							// HUD Object
	public MenuManager m_menuManager;							// Menu Object
	private bool isTiming;										// Flag denoting if timer is changing
	private bool isPaused;										// Flag denoting if pause functionality is active
	public bool isAtHome;                                       // Flag denoting if at home scene
	public bool isAtGameOver;									// Flag denoting if at game over screen

	private string lastPlayedMiniGame;							// Last played scene
	
	public 	string gameState;									// Game state state
	public 	string nextMiniGame; 								// Preload what the next mini game should be.
	public  float gameTimer;									// Timer to hold game time
	public 	int playerLives;									// Amount of lives until game over
	
	public ArrayList miniGamesArray;							// Array of mini games     - Is the list of mini games that can be played
	public ArrayList playedGamesArray;							// Array of played mini games  - Used to hold a backup list when repopulating the array

	public AudioSource backgroundAudioSource;					// Audio source for background sound
	public AudioClip audioClip1;                                // First song of background song rotation
	public AudioClip audioClip2;								// Second song of background song rotation
	
	public float miniGameDuration = 5f;                         // Duration of entire mini game
	public float winLoseSceneDuration = 1.5f;                   // Duration of win/lose scene
	
	public int difficultyMultiplier = 1;						// Harder if higher

	void Awake()
	{        
		// A duplicate arrives whenever a scene containing this object is reloaded, such as
		// returning Home.
		if(masterGameManagerInstance){
			Destroy(gameObject);
		}
		else
		{
			masterGameManagerInstance = this;
			DontDestroyOnLoad(this);
		}
		
		// Keeps the screen awake during play, since touch input may pause between mini games.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		playerLives = 3;
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {

		// Set MenuManager
		m_menuManager = gameObject.GetComponent<MenuManager>();
		// Overwrites the GetComponent result, so the MenuManager found in the scene is the one
		// used.
		m_menuManager = FindObjectOfType(typeof(MenuManager)) as MenuManager;
		
		// Set HUDManager
		m_hudManager = FindObjectOfType(typeof(HUDManager)) as HUDManager;
		m_hudManager.SetHUDVisible(false);

		// Set the OptionsMenu to be initially invisible and not yet playable
		m_menuManager.SetOptionsMenuVisibility(false);
		isAtHome = true;
		isPaused = false;
		isAtGameOver = false;
		
		// Set Game State (for home and game over screens)
		gameState = SceneManager.GetActiveScene().name;
		
		// Create array lists
		miniGamesArray = new ArrayList();						// Create, and populate array for scene names
		playedGamesArray = new ArrayList();						// Create array for scenes that have been played
		
		// Clean up the player prefs for instruction settings - done to ensure that players can view instructions at least once after downloading the game
		CleanPlayerPrefs();
		
		// Initial audio toggle control
		m_menuManager.audioToggle.isOn = false;
		
		// Background audio
		backgroundAudioSource = gameObject.GetComponent<AudioSource>();
		PlayBackgroundAudio ();

	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
		// Update the timer
		if(isTiming && !isPaused)
		{	
			// Score is survival time; the timer stops while paused and after EndTimer.
			gameTimer += Time.deltaTime;
			m_hudManager.UpdateScoreGUI((int)gameTimer);
		}
		
		// Check lives
		if(playerLives <= 0)
		{
			// Runs every frame while lives are at or below zero; the isAtGameOver flag makes the
			// GameOver scene load only once.
			EndTimer();
			
			if(!isAtGameOver)
			{
				isAtGameOver = true;
				SceneManager.LoadScene("GameOver");
			}
		}

		// Android back button
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}

		if (Input.GetKeyDown(KeyCode.P))
		{
			Debug.Break();
		}

		if (Input.GetKeyDown(KeyCode.O))
		{
			Application.CaptureScreenshot("test"+gameTimer+".png");
		}


	}
	
	/// <summary>
	/// Called when game begins. Starts the game timer.
	/// </summary>
	public void StartTimer()
	{
		// Restarting the timer also clears any pause so the new run counts immediately.
		gameTimer = 0;
		
		isPaused = false;
		isTiming = true;

	}
	
	/// <summary>
	/// Stop timer.
	/// </summary>
	public void EndTimer()
	{

		isTiming = false;

	}
	
	/// <summary>
	/// Gets the score.
	/// </summary>
	/// <returns>
	/// The score.
	/// </returns>
	public int GetScore()
	{

		return (int)gameTimer;
		
	}
	
	/// <summary>
	/// Reset game timer
	/// </summary>
	public void ResetScore()
	{
		gameTimer = 0;
	}
	
	/// <summary>
	/// Destroys the game object MasterGameManager
	/// </summary>
	public void DestroyObject()
	{
		print ("MasterGameManager > Destroying MasterGameManager");
		Destroy(this);
	}
	
	/// <summary>
	/// Removes a life from the player.
	/// </summary>
	public void DecrementLives()
	{
		
		playerLives--;
		m_hudManager.UpdateLivesGUI(playerLives, false);
		
	}
	
	/// <summary>
	/// Get the player's current number of lives
	/// </summary>
	/// <returns>
	/// The lives.
	/// </returns>
	public int GetLives()
	{

		return(playerLives);
		
	}
	
	/// <summary>
	/// Boosts the current game score
	/// </summary>
	/// <param name='scoreBoostValue'>
	/// Score boost value.
	/// </param>
	public void ScoreBoost(int scoreBoostValue)
	{
		
		// Bonus points are added as seconds, since the score is the truncated timer value.
		gameTimer += scoreBoostValue;
		
	}

	public void Play()
	{
		// Start the game timer
		StartTimer();
		
		isAtHome = false;

		m_hudManager.SetHUDVisible(true);
		ChangeAudio ();
		
		// Populate mini games array
		if(miniGamesArray.Count == 0)
		{
			AddMiniGamesToArray();
		}
		else
		{
			RefreshMinigameList(false);
		}
		// Both branches refill the list first, so ChooseNextMinigame has names to pick from.
		LoadNextMinigame(ChooseNextMinigame());
	}
	
	/// <summary>
	/// Loads the next mini game - loads the passed in scene
	/// </summary>
	public void LoadNextMinigame(string nextGame)
	{
		if(miniGamesArray.Count > 0)
		{
			// Picking the same game twice in a row triggers a fresh choice, but the fresh name is
			// loaded without being moved to the played list.
			if(nextGame != lastPlayedMiniGame)
			{
				// Update MasterGameManager
				lastPlayedMiniGame = nextGame;
				// LevelUp is a screen between rounds, so a refill must not take it into the pool.
				if(nextGame != "LevelUp")
				{
					playedGamesArray.Add(nextGame);
				}
				miniGamesArray.Remove(nextGame);
			}
			else
			{
				nextGame = ChooseNextMinigame();
			}

			// A scene name with no PlayerPrefs key has never been visited since the last clean, so
			// its instructions scene is shown first; nextMiniGame tells that scene what to load
			// afterward.
			if(!PlayerPrefs.HasKey(nextGame) && m_menuManager.isShowingInstructions && nextGame != "LevelUp")
			{
				nextMiniGame = nextGame;
				SceneManager.LoadScene("Instructions_"+nextGame);
			}
			else
			{
				SceneManager.LoadScene(nextGame);
			}
		}
		else
		{
			RefreshMinigameList(true);
			print("LNM > Minigames Array count was 0");
		}
	}
	
	/// <summary>
	/// Choose the next mini game from the mini game array
	/// </summary>
	public string ChooseNextMinigame()
	{
		// Difficulty scaling - If there has been a repopulation of the min game array
		bool hasLeveledUp = false;
		// An empty pool means every game was played this round, so the pool is refilled and
		// difficulty rises by one.
		if((miniGamesArray.Count <= 0) && (miniGamesArray != null))
		{
			RefreshMinigameList(false);
			print("CNM > Minigames Array count was 0");
			difficultyMultiplier = difficultyMultiplier + 1;
			hasLeveledUp = true;
		}
		
		// Choosing next game
		int randomMiniGameIndex = Random.Range(0, miniGamesArray.Count);
		// Random.Range with int bounds excludes the maximum, so the index is always valid for a
		// non-empty list.
		string nextGame = miniGamesArray[randomMiniGameIndex] as string;
		if(hasLeveledUp == true)
		{
			nextMiniGame = nextGame;
			// The chosen game is kept in nextMiniGame and the LevelUp scene is shown before it.
			nextGame = "LevelUp";
		}
		return(nextGame);
	}
	
	public void RefreshMinigameList(bool autoLoadNext = true)
	{
		
		if(miniGamesArray.Count <= 0)
		{
			AddMiniGamesToArray();       			// Possibles have been finished, refill array
		}
		else
		{
			// Unplayed names stay and the played ones are added back, so the pool is whole again
			// without duplicates.
			miniGamesArray.AddRange(playedGamesArray); // Some exist, refill array with previously played minigames
		}
		playedGamesArray.Clear();					// Clear the played games array
		
		// Passing false only refills the pool without loading a scene, as ResetGame needs.
		if(autoLoadNext == true)
		{
			LoadNextMinigame(ChooseNextMinigame());
		}
	}
	
	/// <summary>
	/// Attaches the names of the mini games to the mini games array - THESE NEED TO BE UP TO DATE RELATIVE TO THE NAMES IN THE SCENE LIST
	/// </summary>
	private void AddMiniGamesToArray()
	{
		// These strings are scene names and also PlayerPrefs keys for the instructions-seen flag.
		miniGamesArray.Add ("Race");
		miniGamesArray.Add ("Mash");		
		miniGamesArray.Add ("Galaga");	
		miniGamesArray.Add ("Flappy");
		miniGamesArray.Add ("Traffic");
		miniGamesArray.Add ("Pong");
		miniGamesArray.Add ("Knots");
		miniGamesArray.Add ("Defuse");
	}
	
	
	/// <summary>
	/// Denotes the player has completed a mini game
	/// </summary>
	public void WinMiniGame()
	{
		SceneManager.LoadScene("WinScene");
	}
	
	/// <summary>
	/// Denotes a player failing a mini game
	/// </summary>
	public void LoseMiniGame()
	{
		// Life is removed before the lose scene loads; Update then sees zero lives and sends the
		// player to GameOver.
		DecrementLives();
		SceneManager.LoadScene("LoseScene");
	}

	
	/// <summary>
	/// Notify of scene change
	/// </summary>
	void OnLevelWasLoaded()
	{
		gameState = SceneManager.GetActiveScene().name;
		
		// Check if viewed instructions have already been setpreviously
		if(gameState != "Home" && gameState != "GameOver" && gameState != "WinScene" && gameState != "LoseScene" && gameState != "LevelUp")
		{
			if (!PlayerPrefs.HasKey (gameState)) {
			    PlayerPrefs.SetString(gameState, "1");
			}
		}
		
		// If the player is at the main menu, wait for input on menu
		if(gameState == "Home" && this == masterGameManagerInstance)
		{
			// Keep the options menu hidden
			if(!m_menuManager.GetOptionsMenuVisibility())
			{
				m_menuManager.SetOptionsMenuVisibility(false);
			}
			
			// Start menu music
			if(m_menuManager.isPlayingAudio)
			{

				backgroundAudioSource.clip = audioClip1;
				backgroundAudioSource.Play();
			}

			// Add listeners
			m_menuManager.ResetMenuButtonOnClickListeners();
		}
		
	}
	
	/// <summary>
	/// Starts the HUDM timer
	/// </summary>
	/// <param name='sceneType'>
	/// Scene type.
	/// </param>
	public void StartHUDTimer(int sceneType)
	{
		// Type 1 uses the mini game length; any other value uses the win/lose scene length.
		float totalTime = 0f;
		if(sceneType == 1)
		{
			totalTime = miniGameDuration;
		}
		else
		{
			totalTime = winLoseSceneDuration;
		}
		m_hudManager.UpdateTimerBar(totalTime);
	}
	
	/// <summary>
	/// Reset the difficulty (special scenario, such as restarting after leveling up)
	/// </summary>
	private void ResetDifficulty()
	{
		difficultyMultiplier = 1;
	}
	
	/// <summary>
	/// General Method for resetting the game
	/// </summary>
	private void ResetGame()
	{
		playerLives = 3;
		m_hudManager.UpdateLivesGUI(0, true);
		
		ResetScore();
		
		isAtGameOver = false;
		isAtHome = false;
		
		ResetDifficulty();
		// Clearing prefs makes instructions appear again on the next run while keeping the high
		// score.
		CleanPlayerPrefs();
		StartTimer();
		RefreshMinigameList(false);
	}
	
	/// <summary>
	/// Restarts the game.
	/// </summary>
	public void RestartGame()
	{
		ResetGame();
		m_hudManager.SetHUDVisible(true);
		Play ();
		ChangeAudio ();
	}
	
	/// <summary>
	/// Resets the game and sends user to the home scene
	/// </summary>
	public void ReturnHome()
	{
		ResetGame();
		isAtHome = true;
		
		m_hudManager.SetHUDVisible(false);
		SceneManager.LoadScene("Home");
	}
	
	/// <summary>
	/// Reloads the main menu when paused
	/// </summary>
	public void QuitToMainMenu()
	{
		m_hudManager.Unpause();
		m_menuManager.isOptionsVisible = false;
		ReturnHome();
	}
	
	public void ExitApplication()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Sets HUD visibility
	/// </summary>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	public void SetHUDVisible(bool visibility)
	{
		m_hudManager.SetHUDVisible(visibility);
	}
	
	
	/// <summary>
	/// Gets the HUD visibility
	/// </summary>
	/// <returns>
	/// The HUD visibility
	/// </returns>
	public bool GetHUDVisibility()
	{
		return(m_hudManager.isVisible);
	}
	
	public void CleanPlayerPrefs()
	{
		// GetInt returns 0 when no high score exists, so a first clean stores 0.
		int highscore = PlayerPrefs.GetInt("highscore");
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("highscore", highscore);
	}
	
	/// <summary>
	/// Sets the high score.
	/// </summary>
	/// <param name='newHighscore'>
	/// New highscore.
	/// </param>
	public bool SetHighScore(int newHighscore)
	{
		
		string highscore = "highscore";
		
		if(PlayerPrefs.HasKey(highscore))
		{
			// Ties also count as a new high score and return true.
			if(PlayerPrefs.GetInt(highscore) <= newHighscore)
			{
				PlayerPrefs.SetInt(highscore, newHighscore);
				PlayerPrefs.Save();
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			PlayerPrefs.SetInt(highscore, newHighscore);
			PlayerPrefs.Save();
			return true;
		}

	}
	
	/// <summary>
	/// Change the color of the score.
	/// </summary>
	/// <param name='colour'>
	/// The colour.
	/// </param>
	public void ChangeScoreColour(Color colour)
	{
		
		m_hudManager.ChangeScoreColour(colour);
		
	}
	
	public void Pause()
	{
		m_hudManager.Pause();
		isPaused = true;
	}
	
	public void Unpause()
	{
		m_hudManager.Unpause();
		isPaused = false;
	}

	public void PlayBackgroundAudio()
	{
		backgroundAudioSource.clip = audioClip1;
		backgroundAudioSource.Play ();
	}

	public void ChangeAudio()
	{
		if (m_menuManager.isPlayingAudio) {
						backgroundAudioSource.clip = audioClip2;
						backgroundAudioSource.Play ();
				}
	}
}
