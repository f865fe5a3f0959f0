using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class handling logic for Mash mini game
/// </summary>
public class GameManager_Mash : MonoBehaviour {

	private MasterGameManager m_MasterGameManager;					// MasterGameManager object
	private int count;												// Current number of score (times a button is pressed)
	private bool started;											// Denotes if the game has begun
	private float timeElapsed;										// Increasing float depicting the running time of the mini game

	// UI objects
	public Text scoreCount;											// Score
	public Text targetScore;										// Win amount
	public GameObject crackPrefab;
	public Sprite crack;
	public Sprite crack2;
	public Sprite crack3;
	public Sprite crack4;
	public int winAmount = 20;										// Amount of clicks needed to win

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {

		// Setting flags
		started = true;

		// Get MasterGameManager Instance
		m_MasterGameManager = FindObjectOfType(typeof(MasterGameManager)) as MasterGameManager;
		
		// Start timer (of the inter-scene "5, 4, 3.. GO!")
		m_MasterGameManager.StartHUDTimer(1);

		// Initialize UI textboxes
		scoreCount.text = "0";
		// The counter always restarts at zero because this component lives in a freshly loaded
		// scene each round.
		count = 0;

		// Set the target score and update the UI object
		winAmount += 3 * m_MasterGameManager.difficultyMultiplier;
		// winAmount grows by 3 per difficulty level on top of the inspector value, e.g. 20 + 3 * 2
		// = 26 at difficulty 2.
		targetScore.text = winAmount.ToString();

		// The crack stays hidden until the first progress band is reached in ChangeSprite.
		crackPrefab.GetComponent<SpriteRenderer>().enabled = false;
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
		
		// Update the timer
		timeElapsed += Time.deltaTime;

		// If the timer is up
		if (started && (timeElapsed > m_MasterGameManager.miniGameDuration))
		{
			// Cleared first so the result is reported only once while the scene loads.
			started = false;
			// If score is high enough, user wins
	  		if (count >= winAmount)
	    	    m_MasterGameManager.WinMiniGame();
			// Else, user loses
			else
				m_MasterGameManager.LoseMiniGame();
		}
	}

	/// <summary>
	/// Called when a score button is pressed
	/// </summary>
	public void IncrementCount()
	{
		// Counting continues past winAmount; only the end-of-timer check compares against it.
		count++;
		UpdateTextCount();
		ChangeSprite (count);	
	}

	/// <summary>
	/// Updates the score UI element
	/// </summary>
	private void UpdateTextCount(){
		scoreCount.text = count.ToString();
	}

	/// <summary>
	/// Progress is a percentage of winAmount; with winAmount 26, press 5 gives about 19 percent and
	/// reveals the crack. Exact boundaries such as 30, 50, 70 and values of 90 or more match no
	/// band, so the sprite keeps its last state there.
	/// </summary>
	private void ChangeSprite(float count){
		float percentCount = (count / winAmount) * 100; 
		if (percentCount > 10 && percentCount < 30) {
			crackPrefab.GetComponent<SpriteRenderer>().enabled = true;
		} else if (percentCount > 31 && percentCount < 50) {
			crackPrefab.GetComponent<SpriteRenderer>().sprite = crack2;
		} else if (percentCount > 51 && percentCount < 70) {
			crackPrefab.GetComponent<SpriteRenderer>().sprite = crack3;
		} else if (percentCount > 71 && percentCount < 90) {
			crackPrefab.GetComponent<SpriteRenderer>().sprite = crack4;
		}
	}
}
