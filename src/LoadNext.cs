/*
 * Runs a win or lose scene: it finds the master game manager, adds or subtracts a difficulty-based
 * score boost, shows it and tints the score, then loads the next minigame after the manager's
 * win/lose duration. OnDestroy resets the score colour to white.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LoadNext : MonoBehaviour {

    MasterGameManager m_MasterGameManager;
    public float waitTime;
    public Text scoreBoostText;
 

    void Awake()
    {
        m_MasterGameManager = FindObjectOfType(typeof(MasterGameManager)) as MasterGameManager;
    }
	// Use this for initialization
	void Start () {

        // Overrides any Inspector value before the coroutine reads it.
        waitTime = m_MasterGameManager.winLoseSceneDuration;

        StartCoroutine(WaitAndLoadNextLevel());
        m_MasterGameManager.StartHUDTimer(2);


        //calculate boost here
        if(SceneManager.GetActiveScene().name == "WinScene"){
            // With difficultyMultiplier 3 the boost is +12.
            int boost = 9 + m_MasterGameManager.difficultyMultiplier;
            m_MasterGameManager.ScoreBoost(boost);
            scoreBoostText.text = "+" + boost.ToString();
            m_MasterGameManager.ChangeScoreColour(Color.green);
        }else if(SceneManager.GetActiveScene().name == "LoseScene"){
            // The negative number already carries its minus sign, so no prefix is added.
            int boost = -9 - m_MasterGameManager.difficultyMultiplier;
            m_MasterGameManager.ScoreBoost(boost);
            scoreBoostText.text = boost.ToString();
            m_MasterGameManager.ChangeScoreColour(Color.red);
        }

	}
	
	// Update is called once per frame
	void Update () {
	}
    IEnumerator WaitAndLoadNextLevel()
    {
        yield return new WaitForSeconds(waitTime);
        m_MasterGameManager.LoadNextMinigame(m_MasterGameManager.ChooseNextMinigame());
    }

    void OnDestroy()
    {
        m_MasterGameManager.ChangeScoreColour(Color.white);
    }
}
