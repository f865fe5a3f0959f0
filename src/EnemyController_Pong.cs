using UnityEngine;

public class EnemyController_Pong : MonoBehaviour {

	private MasterGameManager m_MasterGameManager; 			// MasterGameManager object
	public GameObject ball; 								// Ball object to track its position
	public GameObject leftSide;								// Left "goal" (the boundaries of the paddle too)
	public GameObject rightSide;							// Right "goal" (the boundaries of the paddle too)
	private Rigidbody2D enemyPaddle;						// Paddle rigidbody2d to track it's movement
	public float moveSpeed;									// Paddle movement speed
	public Vector2 velocity;								// Velocity

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {

		// Get MasterGameManager
		m_MasterGameManager = FindObjectOfType(typeof(MasterGameManager)) as MasterGameManager;
		
		// Set enemy paddle instance
		enemyPaddle = GetComponent<Rigidbody2D>();
	
		// Set initia velocity
		velocity = new Vector2 (0, 0);
		
		// Set move speed depending on game difficulty
		moveSpeed = 0.4f + ((m_MasterGameManager.difficultyMultiplier / 100f) * 10f);

	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
		// Get current ball and paddle position
		Vector3		ballPos = ball.transform.position;
		Vector3		paddlePos = gameObject.transform.position;
		Vector3		leftPos = leftSide.transform.position;
		Vector3		rightPos = rightSide.transform.position;

		// Paddle tracks ball on X axis
		if(ballPos.x > rightPos.x) // Ball is on the right side of the paddle
		{
			// Speed builds up every frame while the ball stays outside the paddle, so the paddle
			// accelerates rather than moving at a fixed rate.
			velocity.x = velocity.x + moveSpeed;
		}
		else if (ballPos.x < leftPos.x) // Ball is on the left of the paddle
		{
			velocity.x = velocity.x - moveSpeed;
		}
		else if((ballPos.x > leftPos.x) && (ballPos.x < rightPos.x)) // Ball is directly on top of the paddle
		{
			velocity.x = 0;
		}
		else // corrective action //Ball is out of bounds of the paddle
		{
			velocity.x = 0;
		}
		
		// Paddle heads back towards the centre once the ball has passed it
		if(ballPos.y > paddlePos.y)
		{
			if(paddlePos.x > 0)
			{
				velocity.x = -0.5f;
			}
			else if(paddlePos.x < 0)
			{
				velocity.x = 0.5f;
			}
		}


	}

	/// <summary>
	/// FixedUpdate
	/// </summary>
	void FixedUpdate()
	{
		// Move paddle
		enemyPaddle.velocity = velocity;
	}
}
