// Example host: the scenes, built in code in their plainest form, as the engine's scene files would
// hold them: the objects, components, names and inspector values that the scripts of src/ look up.
// Sprites and clips are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers the scenes and the Resources assets with the stand-in.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Runs once before the first scene opens; each builder is only stored here and runs when
	/// StandIn.Load opens its scene, after every root object that is not kept has been destroyed.
	/// </summary>
	public static void Register()
	{
		StandIn.RegisterScene("Home", Home);
		StandIn.RegisterScene("Mash", Mash);
		StandIn.RegisterScene("Race", Race);
		StandIn.RegisterScene("Pong", Pong);
		StandIn.RegisterScene("Traffic", Traffic);
		// Both result scenes share one builder, so they hold the same objects and differ only in
		// the scene name.
		StandIn.RegisterScene("WinScene", Result);
		StandIn.RegisterScene("LoseScene", Result);

		// The car prefab that GameManager_Traffic loads from Resources/Traffic
		GameObject car = Make("Car");
		car.AddComponent<SpriteRenderer>();
		car.AddComponent<Rigidbody2D>();
		car.AddComponent<Collider2D>();
		// No scene is loading during Register, so AddComponent sends this script its Awake at
		// once.
		car.AddComponent<EnemyCar_Traffic>();
		// Make put the car into the world; RegisterResource takes it out again, so no scene load
		// destroys it and Find, Show and the frame loop never see it.
		StandIn.RegisterResource("Traffic", car);
	}

	/// <summary>
	/// Main menu with the managers that last the whole game
	/// </summary>
	private static void Home()
	{
		GameObject manager = Make("GameManager");
		// Inside a scene builder StandIn.loading is set, so Awake waits until the builder returns;
		// the clips and fields assigned below are therefore in place when the scripts wake.
		MasterGameManager master = manager.AddComponent<MasterGameManager>();
		MenuManager menu = manager.AddComponent<MenuManager>();
		manager.AddComponent<AudioSource>();
		master.audioClip1 = new AudioClip { name = "Menu music" };
		master.audioClip2 = new AudioClip { name = "Game music" };

		// The HUD is a root object, so its manager's DontDestroyOnLoad keeps this whole tree,
		// children included, through later scene loads.
		HUDManager hud = Make("HUD").AddComponent<HUDManager>();
		hud.hudCanvas = Make("HUD_Canvas", hud.gameObject);
		hud.scoreText = Make("Score_Text", hud.hudCanvas).AddComponent<Text>();
		// Three icons: the status line counts the enabled ones, and UpdateLivesGUI enables those
		// whose index is below the lives left.
		hud.lifeIcons = new[] { Make("Life_1", hud.hudCanvas).AddComponent<Image>(), Make("Life_2", hud.hudCanvas).AddComponent<Image>(), Make("Life_3", hud.hudCanvas).AddComponent<Image>() };
		GameObject timerBar = Make("TimerBar", hud.hudCanvas);
		timerBar.AddComponent<Image>();
		hud.timerBar = timerBar.AddComponent<TimerBar>();
		Make("Pause_Button", hud.hudCanvas).AddComponent<Button>().onClick.AddListener(master.Pause);
		hud.pauseMenu = Make("Pause_Menu", hud.gameObject);
		Make("Resume_Button", hud.pauseMenu).AddComponent<Button>().onClick.AddListener(master.Unpause);
		Make("Quit_Button", hud.pauseMenu).AddComponent<Button>().onClick.AddListener(master.QuitToMainMenu);
		// While inactive, GameObject.Find and the host's click command cannot reach the resume and
		// quit buttons; they come back once the pause menu is activated again.
		hud.pauseMenu.SetActive(false);

		// The menu manager finds these by name; the toggles and the close button get their listeners from it.
		GameObject canvas = Make("Menu_Canvas");
		Make("Play_Button", canvas).AddComponent<Button>().onClick.AddListener(master.Play);
		// Like the engine's, this call is skipped once the menu manager of this scene is destroyed.
		Make("Options_Button", canvas).AddComponent<Button>().onClick.AddListener(() => { if (menu) menu.SetOptionsMenuVisibility(true); });
		Make("Exit_Button", canvas).AddComponent<Button>().onClick.AddListener(master.ExitApplication);
		foreach (string name in new[] { "Options_Title", "InstructionsToggle_Text", "AudioToggle_Text", "HighScore_Text" })
			Make(name, canvas).AddComponent<Text>();
		Make("Options_Background", canvas).AddComponent<Image>();
		Make("Instructions_Toggle", canvas).AddComponent<Toggle>();
		Make("Audio_Toggle", canvas).AddComponent<Toggle>();
		Make("CloseOptions_Button", canvas).AddComponent<Button>();
		MainCamera();
	}

	private static void Mash()
	{
		GameManager_Mash mash = Make("GameManager_Mash").AddComponent<GameManager_Mash>();
		GameObject canvas = Make("Mash_Canvas");
		mash.scoreCount = Make("Count_Text", canvas).AddComponent<Text>();
		mash.targetScore = Make("Target_Text", canvas).AddComponent<Text>();
		mash.crack = new Sprite { name = "crack" };
		mash.crack2 = new Sprite { name = "crack2" };
		mash.crack3 = new Sprite { name = "crack3" };
		mash.crack4 = new Sprite { name = "crack4" };
		mash.crackPrefab = Make("Crack");
		mash.crackPrefab.AddComponent<SpriteRenderer>().sprite = mash.crack;
		Make("Mash_Button", canvas).AddComponent<Button>().onClick.AddListener(mash.IncrementCount);
		MainCamera();
	}

	private static void Race()
	{
		GameManager_Race race = Make("GameManager_Race").AddComponent<GameManager_Race>();
		// The player starts at (-2, -1) and the enemy at (-2, 1), four units left of the finish
		// line at x 2.
		race.playerRobot = Make("PlayerRobot", null, -2f, -1f).transform;
		race.finishLine = Make("FinishLine", null, 2f).transform;
		race.background = Make("Background").transform;
		RaceEnemyMovement enemy = Make("EnemyRobot", null, -2f, 1f).AddComponent<RaceEnemyMovement>();
		// The enemy's script points at its own transform and shares the finish line with the race
		// manager.
		enemy.enemyRobot = enemy.transform;
		enemy.finishLine = race.finishLine;
		GameObject canvas = Make("Race_Canvas");
		race.leftButton = Make("Left_Button", canvas).AddComponent<Button>();
		race.rightButton = Make("Right_Button", canvas).AddComponent<Button>();
		race.leftButton.onClick.AddListener(race.MovePlayer);
		race.rightButton.onClick.AddListener(race.MovePlayer);
		MainCamera();
	}

	private static void Pong()
	{
		Make("GameManager_Pong").AddComponent<GameManager_Pong>();
		GameObject ball = Make("Ball");
		ball.AddComponent<Rigidbody2D>();
		ball.AddComponent<BallController_Pong>().speed = 5f;
		// Collider sets the width of each body's bounds: 0.3 for the ball, 2 for each paddle and 6
		// for the walls, always 0.5 high.
		Collider(ball, 0.3f);
		Collider(Make("PlayerPaddle", null, 0f, -4f), 2f).gameObject.AddComponent<PlayerController_Pong>();
		GameObject enemyPaddle = Make("EnemyPaddle", null, 0f, 4f);
		Collider(enemyPaddle, 2f);
		// With a Rigidbody2D, each frame moves the enemy paddle by its velocity times the frame's
		// deltaTime.
		enemyPaddle.AddComponent<Rigidbody2D>();
		EnemyController_Pong enemy = enemyPaddle.AddComponent<EnemyController_Pong>();
		enemy.ball = ball;
		// The side markers are children of the enemy paddle, so their world positions follow it,
		// one unit to its left and right.
		enemy.leftSide = Make("LeftSide", enemyPaddle, -1f);
		enemy.rightSide = Make("RightSide", enemyPaddle, 1f);
		// The walls at y 5 and -5 match the camera's view, which with orthographicSize 5 at the
		// origin spans y from -5 to 5.
		Collider(Make("WallHorizontalTop", null, 0f, 5f), 6f);
		Collider(Make("WallHorizontalBottom", null, 0f, -5f), 6f);
		MainCamera();
	}

	private static void Traffic()
	{
		// Its spawn points and car list are left empty: it finds the points by tag and loads the cars.
		Make("GameManager_Traffic").AddComponent<GameManager_Traffic>();
		// Three points at x -1.5, 0 and 1.5, y 6; their tag is what FindGameObjectsWithTag
		// matches.
		for (int i = 0; i < 3; i++)
			Make("SpawnPoint_" + i, null, 1.5f * i - 1.5f, 6f).tag = "SpawnPoints";
		GameObject player = Make("Player", null, 0f, -3f);
		Collider(player, 1f);
		PlayerController_Traffic controller = player.AddComponent<PlayerController_Traffic>();
		Make("Sprite", player).AddComponent<SpriteRenderer>();
		// The barriers are roots rather than children of the player, so they stay put at x -2 and
		// 2 when the player moves.
		controller.leftBarrier = Make("LeftBarrier", null, -2f);
		controller.rightBarrier = Make("RightBarrier", null, 2f);
		GameObject background = Make("Background");
		// The plain Renderer carries the Material whose mainTextureOffset a scrolling script can
		// change.
		background.AddComponent<Renderer>();
		background.AddComponent<BackgroundScrollVertical>();
		background.AddComponent<QuadScaler>();
		MainCamera();
	}

	/// <summary>
	/// WinScene and LoseScene
	/// </summary>
	private static void Result()
	{
		LoadNext loadNext = Make("LoadNext").AddComponent<LoadNext>();
		// The text is a child of the LoadNext object, so both go together when the next scene load
		// destroys the root.
		loadNext.scoreBoostText = Make("ScoreBoost_Text", loadNext.gameObject).AddComponent<Text>();
	}

	/// <summary>
	/// Each new object joins StandIn.objects in its constructor; x and y are local, so with a
	/// parent they are offsets from the parent's position.
	/// </summary>
	private static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent ? parent.transform : null);
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	private static Collider2D Collider(GameObject go, float width)
	{
		Collider2D collider = go.AddComponent<Collider2D>();
		// Only the size of the bounds is set; nothing in the frame loop reads it, since contacts
		// arrive as host messages.
		collider.bounds.size = new Vector3(width, 0.5f, 0f);
		return collider;
	}

	private static void MainCamera()
	{
		GameObject camera = Make("Main Camera");
		// Camera.main finds the camera by this tag; with no active tagged object carrying a Camera
		// it returns null.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}
}
