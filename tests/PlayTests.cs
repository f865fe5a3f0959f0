/*
 * Play-level tests that drive the example host through Player commands and check the scenes, HUD,
 * managers, prefs and mini-game behaviour that result. HostTest clears the world in its
 * constructor, so the engine's static state cannot carry over from one test to the next. Most
 * tests call Player.Open, then Run or Player.Do with command strings such as click, toggle, wait,
 * send, touch, tilt, hit and trigger. They read state back through the Master and Hud lookups.
 * PlayGame skips the menu round and loads one mini-game directly at a chosen difficulty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clear world and drives the example host's scenes with its commands.
/// </summary>
public class HostTest
{
	/// <summary>
	/// Tests that check a round covered these games sort both sides before comparing, so the order
	/// here carries no meaning; every mini-game scene name must appear here for the Assert.Contains
	/// checks to pass.
	/// </summary>
	protected static readonly string[] Games = { "Race", "Mash", "Galaga", "Flappy", "Traffic", "Pong", "Knots", "Defuse" };

	/// <summary>
	/// xUnit builds a new instance for each test, so this clear runs before every test.
	/// </summary>
	public HostTest() { StandIn.Clear(); }

	/// <summary>
	/// Looked up on every access rather than cached, so it follows whichever instance exists after
	/// a scene load.
	/// </summary>
	protected static MasterGameManager Master { get { return (MasterGameManager)Object.FindObjectOfType(typeof(MasterGameManager)); } }
	protected static HUDManager Hud { get { return (HUDManager)Object.FindObjectOfType(typeof(HUDManager)); } }
	protected static string Scene { get { return StandIn.activeScene; } }
	/// <summary>
	/// Counts only enabled icons, so it reflects the lives the HUD shows rather than
	/// Master.GetLives.
	/// </summary>
	protected static int LivesShown { get { return Hud.lifeIcons.Count(icon => icon.enabled); } }

	/// <summary>
	/// Commands run in the given order, and each one sees the state the earlier ones left.
	/// </summary>
	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Player.Do(command);
	}

	protected static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	/// <summary>
	/// Home, Play, then the named mini-game at the given difficulty, loaded as the round would.
	/// </summary>
	protected static void PlayGame(string game, int difficulty = 1)
	{
		Player.Open();
		Player.Do("click Menu_Canvas/Play_Button");
		// Set before the load so the mini-game reads this difficulty when it sets up; RuleTests
		// passes 3 and 20 to check how speed scales.
		Master.difficultyMultiplier = difficulty;
		SceneManager.LoadScene(game);
		// Advances the clock by one 1/60 s frame so the loaded scene has run once before the test
		// acts.
		StandIn.Frame(1f / 60f);
	}
}

public class PlayTests : HostTest
{
	[Fact]
	public void LaunchOpensHome()
	{
		// Seeds one key that must survive launch and one that must be removed; both are checked at
		// the end.
		PlayerPrefs.SetInt("highscore", 7);
		PlayerPrefs.SetString("Mash", "1");
		Player.Open();
		AudioSource music = Master.GetComponent<AudioSource>();
		Assert.Equal("Home", Scene);
		Assert.False(Hud.isVisible);
		Assert.False(Master.m_menuManager.isOptionsVisible);
		Assert.Null(GameObject.Find("Menu_Canvas/Audio_Toggle"));
		Assert.True(music.isPlaying);
		Assert.Same(Master.audioClip1, music.clip);
		Assert.Equal(3, Master.GetLives());
		Assert.False(PlayerPrefs.HasKey("Mash"));
		Assert.Equal(7, PlayerPrefs.GetInt("highscore"));
	}

	[Fact]
	public void PlayStartsTheScoreAndTheFirstMiniGame()
	{
		Player.Open();
		// Two seconds of play must add two points to the score.
		Run("click Menu_Canvas/Play_Button", "wait 2");
		Assert.Contains(Scene, Games);
		Assert.True(Hud.isVisible);
		Assert.Same(Master.audioClip2, Master.GetComponent<AudioSource>().clip);
		Assert.Equal(2, Master.GetScore());
	}

	[Fact]
	public void OptionsMenuShowsAndHides()
	{
		Player.Open();
		Player.Do("click Menu_Canvas/Options_Button");
		MenuManager menu = Master.m_menuManager;
		Assert.True(menu.optionsTitle.enabled && menu.optionsBackground.enabled && menu.instructionsLabel.enabled && menu.audioLabel.enabled);
		Assert.NotNull(GameObject.Find("Menu_Canvas/Instructions_Toggle"));
		Assert.NotNull(GameObject.Find("Menu_Canvas/Audio_Toggle"));
		Player.Do("click Menu_Canvas/CloseOptions_Button");
		Assert.False(menu.optionsTitle.enabled || menu.optionsBackground.enabled || menu.instructionsLabel.enabled || menu.audioLabel.enabled);
		Assert.Null(GameObject.Find("Menu_Canvas/CloseOptions_Button"));
	}

	[Fact]
	public void InstructionsToggleShowsInstructionsFirst()
	{
		Player.Open();
		Run("click Menu_Canvas/Options_Button", "toggle Menu_Canvas/Instructions_Toggle");
		Assert.True(Master.m_menuManager.isShowingInstructions);
		Run("click Menu_Canvas/CloseOptions_Button", "click Menu_Canvas/Play_Button");
		Assert.Equal("Instructions_" + Master.nextMiniGame, Scene);
	}

	[Fact]
	public void AudioToggleMutesAndUnmutes()
	{
		Player.Open();
		AudioSource music = Master.GetComponent<AudioSource>();
		Run("click Menu_Canvas/Options_Button", "toggle Menu_Canvas/Audio_Toggle");
		Assert.True(music.mute);
		Player.Do("toggle Menu_Canvas/Audio_Toggle");
		Assert.False(music.mute);
	}

	[Fact]
	public void ExitAndTheKeys()
	{
		Player.Open();
		System.IO.TextWriter output = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		// Debug.Break and CaptureScreenshot only write to Console here, so output is captured to
		// show the keys reached them; Console.Out is restored before asserting so later output is
		// not lost.
		Run("key P", "key O");
		System.Console.SetOut(output);
		Assert.Contains("Debug.Break", log.ToString());
		Assert.Contains("CaptureScreenshot", log.ToString());
		Assert.False(StandIn.quitRequested);
		Player.Do("key Escape");
		Assert.True(StandIn.quitRequested);
		// Reset by hand, because Application.Quit only ever sets the flag.
		StandIn.quitRequested = false;
		Player.Do("click Menu_Canvas/Exit_Button");
		Assert.True(StandIn.quitRequested);
	}

	[Fact]
	public void HudShowsScoreLivesAndTimer()
	{
		Player.Open();
		Run("click Menu_Canvas/Play_Button", "wait 1");
		Assert.Equal("1", Hud.scoreText.text);
		Assert.Equal(3, LivesShown);
		// The bar reads about 80 after one second and about 50 after the loss and 0.75 s more; the
		// ranges allow for frame steps.
		Assert.InRange(Hud.timerBar.Value, 78f, 82f);
		Run("send GameManager LoseMiniGame", "wait 0.75");
		// -8 is 1, minus the 10 a loss costs (see WinAndLoseScreens), plus one point gained during
		// the wait.
		Assert.Equal("-8", Hud.scoreText.text);
		Assert.Equal(2, LivesShown);
		Assert.InRange(Hud.timerBar.Value, 48f, 52f);
		Player.Do("wait 0.8");
		Assert.True(Hud.timerBar.Value < 1f);
	}

	[Fact]
	public void PauseResumeAndQuitToMainMenu()
	{
		Player.Open();
		Run("click Menu_Canvas/Play_Button", "wait 1", "click HUD/HUD_Canvas/Pause_Button");
		// Captured after pausing; the two-second wait must leave both the clock and the score
		// unchanged.
		float gameTime = Time.time;
		int score = Master.GetScore();
		Player.Do("wait 2");
		Assert.NotNull(GameObject.Find("HUD/Pause_Menu"));
		Assert.Equal(gameTime, Time.time);
		Assert.Equal(score, Master.GetScore());
		Run("click HUD/Pause_Menu/Resume_Button", "wait 1");
		Assert.True(Time.time > gameTime && Master.GetScore() > score);
		Run("click HUD/HUD_Canvas/Pause_Button", "click HUD/Pause_Menu/Quit_Button");
		// Time is scaled by timeScale, so a paused value left in place would freeze the next game.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Home", Scene);
		Assert.False(Hud.isVisible);
		Assert.Equal(0, Master.GetScore());
	}

	[Fact]
	public void WinAndLoseScreens()
	{
		Player.Open();
		Run("click Menu_Canvas/Play_Button", "send GameManager WinMiniGame");
		Assert.Equal("+10", Get<Text>("LoadNext/ScoreBoost_Text").text);
		Assert.Equal(Color.green, Hud.scoreText.color);
		Assert.Equal(10, Master.GetScore());
		// 1.6 s lets the result screen hand over to the next mini-game, and by then the score
		// colour is back to white.
		Player.Do("wait 1.6");
		Assert.Contains(Scene, Games);
		Assert.Equal(Color.white, Hud.scoreText.color);
		Player.Do("send GameManager LoseMiniGame");
		Assert.Equal("-10", Get<Text>("LoadNext/ScoreBoost_Text").text);
		Assert.Equal(Color.red, Hud.scoreText.color);
	}

	[Fact]
	public void ARoundPlaysEachGameOnceThenLevelsUp()
	{
		Player.Open();
		Player.Do("click Menu_Canvas/Play_Button");
		List<string> played = new List<string>();
		// One win for each entry in Games; each win plus 1.6 s loads the next scene.
		for (int i = 0; i < Games.Length; i++)
		{
			played.Add(Scene);
			Run("send GameManager WinMiniGame", "wait 1.6");
		}
		// Both sides are sorted: what matters is that each game was played exactly once, not the
		// order.
		Assert.Equal(Games.OrderBy(game => game), played.OrderBy(game => game));
		Assert.Equal("LevelUp", Scene);
		Assert.Equal(2, Master.difficultyMultiplier);
		Assert.Contains(Master.nextMiniGame, Games);
		Assert.Equal(Games.Length, Master.miniGamesArray.Count);
		// After the restart, the current game has been taken out of miniGamesArray, leaving the
		// other seven.
		Player.Do("send GameManager RestartGame");
		Assert.Contains(Scene, Games);
		Assert.Equal(Games.Where(game => game != Scene).OrderBy(game => game), Master.miniGamesArray.Cast<string>().OrderBy(game => game));
	}

	[Fact]
	public void LosingEveryLifeEndsTheGameOnce()
	{
		Player.Open();
		Run("click Menu_Canvas/Play_Button", "send GameManager LoseMiniGame");
		Assert.Equal(2, LivesShown);
		Run("send GameManager LoseMiniGame", "send GameManager LoseMiniGame", "wait 0.1");
		Assert.Equal("GameOver", Scene);
		Assert.Equal(0, LivesShown);
		// Created after GameOver. LoadScene destroys what is not kept, so the marker surviving a
		// second shows no further scene load happened, and the unchanged score shows scoring has
		// stopped.
		GameObject marker = new GameObject("Marker");
		int score = Master.GetScore();
		Player.Do("wait 1");
		Assert.True(marker);
		Assert.Equal(score, Master.GetScore());
	}

	[Fact]
	public void HighScoreKeepsTheBestAndSaysWhetherItStored()
	{
		Player.Open();
		Run("click Menu_Canvas/Play_Button", "wait 2.5");
		Assert.Equal(2, Master.GetScore());
		// A score equal to the stored best still returns true; only a lower one returns false.
		Assert.True(Master.SetHighScore(5));
		Assert.True(Master.SetHighScore(5));
		Assert.False(Master.SetHighScore(4));
		// CleanPlayerPrefs must keep highscore, as launch does in LaunchOpensHome.
		Master.CleanPlayerPrefs();
		Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
	}

	[Fact]
	public void RestartStartsAFullNewRound()
	{
		Player.Open();
		Run("click Menu_Canvas/Play_Button", "wait 2", "send GameManager LoseMiniGame");
		Master.difficultyMultiplier = 3;
		Player.Do("send GameManager RestartGame");
		Assert.Equal(3, Master.GetLives());
		Assert.Equal(3, LivesShown);
		Assert.Equal(0, Master.GetScore());
		Assert.Equal(1, Master.difficultyMultiplier);
		Assert.True(Hud.isVisible);
		Assert.Equal(Games.Where(game => game != Scene).OrderBy(game => game), Master.miniGamesArray.Cast<string>().OrderBy(game => game));
	}

	[Fact]
	public void ReturnHomeKeepsOneOfEachManagerAndTheMenuWorks()
	{
		Player.Open();
		Run("click Menu_Canvas/Play_Button", "send GameManager ReturnHome");
		Assert.Equal("Home", Scene);
		Assert.False(Hud.isVisible);
		// FindObjectsOfTypeAll includes inactive objects, so Single rules out a hidden duplicate
		// left from the first visit to Home.
		Assert.Single(Resources.FindObjectsOfTypeAll<MasterGameManager>());
		Assert.Single(Resources.FindObjectsOfTypeAll<MenuManager>());
		Assert.Single(Resources.FindObjectsOfTypeAll<HUDManager>());
		Player.Do("click Menu_Canvas/Options_Button");
		Assert.True(Master.m_menuManager.optionsTitle.enabled);
		Run("click Menu_Canvas/CloseOptions_Button", "click Menu_Canvas/Play_Button");
		Assert.Contains(Scene, Games);
		Run("send GameManager ReturnHome", "click Menu_Canvas/Exit_Button");
		Assert.True(StandIn.quitRequested);
	}

	[Fact]
	public void MashCountsTapsAndCracks()
	{
		PlayGame("Mash");
		SpriteRenderer crack = Get<SpriteRenderer>("Crack");
		Assert.Equal("23", Get<Text>("Mash_Canvas/Target_Text").text);
		// stages[i] records the crack after tap i + 1.
		string[] stages = new string[23];
		for (int i = 0; i < 23; i++)
		{
			Player.Do("click Mash_Canvas/Mash_Button");
			stages[i] = crack.enabled ? crack.sprite.name : "none";
		}
		Assert.Equal("23", Get<Text>("Mash_Canvas/Count_Text").text);
		// Traced: after taps 2, 3, 8, 12, 17 and 23 the crack reads none, crack, crack2, crack3,
		// crack4, crack4, so the last stage holds until the end.
		Assert.Equal(new[] { "none", "crack", "crack2", "crack3", "crack4", "crack4" }, new[] { 1, 2, 7, 11, 16, 22 }.Select(i => stages[i]));
		// Reaching the target of 23 and waiting out the game wins; RuleTests checks that 22 loses.
		Player.Do("wait 5");
		Assert.Equal("WinScene", Scene);
	}

	[Fact]
	public void RaceButtonsTakeTurnsToTheFinish()
	{
		PlayGame("Race");
		Transform robot = GameObject.Find("PlayerRobot").transform;
		Transform enemy = GameObject.Find("EnemyRobot").transform;
		float enemyStart = enemy.position.x;
		Player.Do("click Race_Canvas/Left_Button");
		// The first tap sets x to -2, and the next moves it 0.2 to the right.
		Assert.Equal(-2f, robot.position.x);
		Player.Do("click Race_Canvas/Right_Button");
		Assert.Equal(-1.8f, robot.position.x, 4);
		Assert.Equal(-0.45f, GameObject.Find("Background").transform.position.x, 4);
		// Right is disabled right after its own press, which is why the loop below alternates the
		// two buttons.
		Assert.False(Get<Button>("Race_Canvas/Right_Button").interactable);
		// By this point the enemy has advanced 0.016 from where it started.
		Assert.Equal(0.008f * 2, enemy.position.x - enemyStart, 4);
		// Stops early once the scene changes; 30 alternating taps must be enough to reach the
		// finish before the enemy does.
		for (int i = 0; i < 30 && Scene == "Race"; i++)
			Player.Do(i % 2 == 0 ? "click Race_Canvas/Left_Button" : "click Race_Canvas/Right_Button");
		Assert.Equal("WinScene", Scene);
	}

	[Fact]
	public void PongPaddleFollowsTheFingerAndTheBallBounces()
	{
		PlayGame("Pong");
		Transform paddle = GameObject.Find("PlayerPaddle").transform;
		// 1080 is Screen.width, the right edge of the screen; the paddle stops at x 2.8125.
		Player.Do("touch 1080");
		Assert.Equal(2.8125f, paddle.position.x, 4);
		Rigidbody2D ball = Get<Rigidbody2D>("Ball");
		Assert.Equal(6f, ball.velocity.y);
		// The ball is placed 0.5 right of the paddle centre so the bounce can be checked: speed
		// stays 6, and vx/vy becomes 0.25.
		ball.transform.position = new Vector3(paddle.position.x + 0.5f, -3.5f, 0f);
		Player.Do("hit Ball PlayerPaddle");
		Assert.Equal(6f, System.MathF.Sqrt(ball.velocity.x * ball.velocity.x + ball.velocity.y * ball.velocity.y), 4);
		Assert.Equal(0.25f, ball.velocity.x / ball.velocity.y, 4);
		Player.Do("hit Ball WallHorizontalTop");
		Assert.Equal("WinScene", Scene);
	}

	[Fact]
	public void TrafficCarsFallAndThePlayerSteers()
	{
		PlayGame("Traffic");
		// One EnemyCar_Traffic exists at the start, and the count is back to one after the clone
		// is sent OnBecameInvisible.
		Assert.Single(Resources.FindObjectsOfTypeAll<EnemyCar_Traffic>());
		Player.Do("wait 1");
		Rigidbody2D car = Get<Rigidbody2D>("Car(Clone)");
		Assert.Equal(-4f, car.velocity.y);
		// After one second the clone, moving down at 4 per second, is between y 2 and 2.2.
		Assert.InRange(car.transform.position.y, 2f, 2.2f);
		Run("wait 2.1", "send Car(Clone) OnBecameInvisible");
		Assert.Single(Resources.FindObjectsOfTypeAll<EnemyCar_Traffic>());
		Run("tilt 1", "wait 0.5");
		Transform player = GameObject.Find("Player").transform;
		Assert.True(player.position.x > 0f);
		// Full right tilt leans the car's first child to -45 degrees.
		Assert.Equal(-45f, player.GetChild(0).localEulerAngles.z);
		Renderer background = Get<Renderer>("Background");
		// 5.625 and 10 are in the 1080:1920 ratio of Screen.width to Screen.height.
		Assert.Equal(new Vector3(5.625f, 10f, 1f), background.transform.localScale);
		// The texture offset scrolls at 0.1 per second of game time.
		Assert.Equal(Time.time * 0.1f, background.material.mainTextureOffset.y);
		Player.Do("trigger Player Car(Clone)");
		Assert.Equal("LoseScene", Scene);
	}

	[Fact]
	public void TouchableObjectTurnsGreenWhileTouched()
	{
		// Built by hand without Player.Open; the component is driven only by SendMessage.
		GameObject circle = new GameObject("Circle");
		circle.AddComponent<SpriteRenderer>();
		TouchableObject touchable = circle.AddComponent<TouchableObject>();
		touchable.greenCircle = new Sprite();
		touchable.redCircle = new Sprite();
		circle.SendMessage("touchDetected");
		Assert.True(touchable.isTouching);
		Assert.Same(touchable.greenCircle, circle.GetComponent<SpriteRenderer>().sprite);
		circle.SendMessage("touchEnded");
		Assert.False(touchable.isTouching);
		Assert.Same(touchable.redCircle, circle.GetComponent<SpriteRenderer>().sprite);
	}
}
