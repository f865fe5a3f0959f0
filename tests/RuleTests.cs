/*
 * Edge-case tests built on HostTest: losing thresholds, difficulty scaling and its cap, one-time
 * instructions, the mute rule, Traffic's road limits, and Pong's angles and enemy paddle. Each
 * test reaches its state through PlayGame or the menu, then checks the scene, lives or values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The rules, branches and error paths that play rests on.
/// </summary>
public class RuleTests : HostTest
{
	[Fact]
	public void MashOneTapShortOfTheTargetLoses()
	{
		PlayGame("Mash");
		// 22 taps is one short of the Mash target of 23 shown in PlayTests.
		for (int i = 0; i < 22; i++)
			Player.Do("click Mash_Canvas/Mash_Button");
		Player.Do("wait 5");
		Assert.Equal("LoseScene", Scene);
		// A loss takes one of the three starting lives.
		Assert.Equal(2, Master.GetLives());
	}

	[Fact]
	public void RaceEnemySpeedsUpWithDifficultyToItsCapAndWinsAtTheLine()
	{
		PlayGame("Race", 3);
		// Difficulty 3 gives a speed of 0.011; at difficulty 20 the speed stops at 0.02.
		Assert.Equal(0.011f, Get<RaceEnemyMovement>("EnemyRobot").movementSpeed, 5);
		Master.difficultyMultiplier = 20;
		// Reloaded directly so the new difficulty is read; the short wait runs the scene before
		// the speed is checked.
		SceneManager.LoadScene("Race");
		Player.Do("wait 0.02");
		Assert.Equal(0.02f, Get<RaceEnemyMovement>("EnemyRobot").movementSpeed, 5);
		Player.Do("wait 4");
		Assert.Equal("LoseScene", Scene);
		Assert.Equal(2, Master.GetLives());
	}

	[Fact]
	public void InstructionsShowOncePerGame()
	{
		Player.Open();
		Run("click Menu_Canvas/Options_Button", "toggle Menu_Canvas/Instructions_Toggle", "click Menu_Canvas/CloseOptions_Button", "click Menu_Canvas/Play_Button");
		string first = Master.nextMiniGame;
		// Picks second and third so all three games differ; for example, a first of Pong gives
		// Mash, then Knots.
		string second = first == "Mash" ? "Race" : "Mash";
		string third = first == "Pong" || second == "Pong" ? "Knots" : "Pong";
		Master.LoadNextMinigame(second);
		Assert.Equal("Instructions_" + second, Scene);
		SceneManager.LoadScene(second);
		Master.LoadNextMinigame(third);
		// second has already shown its instructions, so this load goes straight to the game.
		Master.LoadNextMinigame(second);
		Assert.Equal(second, Scene);
	}

	[Fact]
	public void AudioUnmutesOnlyWhileTheOptionsMenuIsVisible()
	{
		Player.Open();
		Run("click Menu_Canvas/Options_Button", "toggle Menu_Canvas/Audio_Toggle", "click Menu_Canvas/CloseOptions_Button");
		// Called after the options menu has closed, so the unmute has no effect.
		Master.m_menuManager.MuteAudio(false);
		Assert.True(Master.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void TrafficFollowsDifficultyAndKeepsThePlayerOnTheRoad()
	{
		PlayGame("Traffic", 2);
		// A 0.2 tilt is small enough to leave the car unrotated.
		Run("tilt 0.2", "wait 2.2");
		Assert.Single(Resources.FindObjectsOfTypeAll<EnemyCar_Traffic>());
		// Difficulty 2 gives -5, against -4 at difficulty 1.
		Assert.Equal(-5f, Get<Rigidbody2D>("Car(Clone)").velocity.y);
		Transform player = GameObject.Find("Player").transform;
		Assert.Equal(0f, player.GetChild(0).localEulerAngles.z);
		Player.Do("wait 0.1");
		// A second car appears between 2.2 and 2.3 s.
		Assert.Equal(2, Resources.FindObjectsOfTypeAll<EnemyCar_Traffic>().Length);
		Run("tilt -1", "wait 2.5");
		// Full left tilt held for 2.5 s pins x at -2.
		Assert.Equal(-2f, player.position.x);
		Assert.Equal(45f, player.GetChild(0).localEulerAngles.z);
		Player.Do("wait 0.3");
		Assert.Equal("WinScene", Scene);
	}

	[Fact]
	public void PongAnglesWallsAndTheEnemyPaddle()
	{
		PlayGame("Pong");
		Rigidbody2D ball = Get<Rigidbody2D>("Ball");
		EnemyController_Pong enemy = Get<EnemyController_Pong>("EnemyPaddle");
		ball.transform.position = new Vector3(2f, 0f, 0f);
		Player.Do("wait 0.034");
		// With the ball at x 2, the enemy paddle moves right at 1.
		Assert.Equal(1f, enemy.velocity.x, 4);
		ball.transform.position = new Vector3(enemy.transform.position.x, 3.5f, 0f);
		Player.Do("hit Ball EnemyPaddle");
		// A hit at the enemy paddle's centre sends the ball straight down at 6.
		Assert.Equal(new Vector2(0f, -6f), ball.velocity);
		ball.transform.position = new Vector3(0f, 4.5f, 0f);
		Player.Do("wait 0.02");
		Assert.Equal(-0.5f, enemy.velocity.x);
		Player.Do("hit Ball WallHorizontalBottom");
		Assert.Equal("LoseScene", Scene);
		// Reloaded to check the other way to win: surviving for 5.1 s.
		SceneManager.LoadScene("Pong");
		Player.Do("wait 5.1");
		Assert.Equal("WinScene", Scene);
	}
}
