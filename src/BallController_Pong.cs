using UnityEngine;

public class BallController_Pong : MonoBehaviour {

	private MasterGameManager m_MasterGameManager; // MasterGameManager object

	public float speed;		// ball movement speed

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {

		// Get MasterGameManager
		m_MasterGameManager = FindObjectOfType(typeof(MasterGameManager)) as MasterGameManager;
		
		// Ball speed rises by one unit per difficulty level, e.g. 7 at difficulty 2.
		speed = 5f + (m_MasterGameManager.difficultyMultiplier);

		// Set initial velocity of the ball
		GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-0.3f, 0.3f) , 1) * speed;
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {

	}

	/// <summary>
	/// Calculates how much to change the velocity of the ball depending on where it hit the racket
	/// </summary>
	/// <param name='ballPos'>
	/// Ball position.
	/// </param>
	/// <param name='racketPos'> 
	/// Racket position.
	/// </param>
	/// <param name='racketWidth'>
	/// Racket width.
	/// </param>
	private float HitFactor(Vector2 ballPos, Vector2 racketPos, float racketWidth)
	{
		// Offset from paddle centre divided by paddle width, about -0.5 to 0.5 across the paddle;
		// hitting further off centre sends the ball at a sharper angle.
		return (ballPos.x - racketPos.x) / racketWidth;
	}

	/// <summary>
	/// Called when a collision occurs - determines what to do when ball hits a paddle or starts at the top/bottom
	/// </summary>
	/// <param name='col'>
	/// Colission object.
	/// </param>
	void OnCollisionEnter2D(Collision2D col)
	{
		if(col.gameObject.name == "PlayerPaddle")
		{
			float x = HitFactor(transform.position, col.transform.position, col.collider.bounds.size.x);
			
			// Normalising keeps the ball's speed constant whatever the angle.
			Vector2 dir = new Vector2(x, 1).normalized;
			
			GetComponent<Rigidbody2D>().velocity = dir * speed;

		}
		
		if(col.gameObject.name == "EnemyPaddle")
		{
			float x = HitFactor(transform.position, col.transform.position, col.collider.bounds.size.x);
			
			Vector2 dir = new Vector2(x, -1).normalized;
			
			GetComponent<Rigidbody2D>().velocity = dir * speed;
		}

		if(col.gameObject.name == "WallHorizontalTop")
		{
			m_MasterGameManager.WinMiniGame();
		}
		
		if(col.gameObject.name == "WallHorizontalBottom")
		{
			m_MasterGameManager.LoseMiniGame();
		}
	}
}
