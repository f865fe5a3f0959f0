using UnityEngine;

/// <summary>
/// Controls Players running on Traffic.
/// Player acceleration determines how fast the player travels in that direction
/// Player also collides with the minigame over/loss triggers
/// </summary>
public class PlayerController_Traffic : MonoBehaviour
{
	MasterGameManager m_MasterGameManager;

	public float speed = 0.4f;			// Speed Control
	public GameObject leftBarrier;		// Stops player from leaving road on left
	public GameObject rightBarrier;		// Stops player from leaving road on right

	private float rotationZ;			// Rotation of player sprite on Z axis

	// Use this for initialization
	void Start()
	{
		m_MasterGameManager = FindObjectOfType(typeof(MasterGameManager)) as MasterGameManager;
		speed += m_MasterGameManager.difficultyMultiplier;
	}

	// Update is called once per frame
	void Update()
	{
		//Store our acceleration in 'direction'
		Vector3 direction = Vector3.zero;
		// The tilt is halved before use, so a full 1 g sideways tilt moves 0.5 units per second
		// before speed is applied.
		direction.x = UnityEngine.Input.acceleration.x * 0.5f;

		//Prevents normalized vectors from exceeding 1
		if (direction.sqrMagnitude > 1)
		{
			direction.Normalize();
		}

		//Straighten the sprite if the tilt is small, otherwise turn it towards the tilt
		if (direction.x > -0.12f && direction.x < 0.12f)
		{
			RotateSprite(string.Empty);
		}
		else
		{
			string applyForce = direction.x > 0 ? "right" : "left";	// sets force to be applied to "right", "left"
			RotateSprite(applyForce, true);							// runs checks on which way to rotate the sprite
		}
		// Scaling after the tilt check keeps the dead zone independent of frame rate.
		direction *= Time.deltaTime;

		//Push player in 'direction' by speed
		gameObject.transform.Translate(direction * speed);
		ClampPlayerToRoad();
	}

	/// <summary>
	/// MiniGame Outcome Triggers
	/// </summary>
	/// <param name="col"></param>
	void OnTriggerEnter2D(Collider2D col)
	{
		// Any trigger counts as a loss, whatever the other collider is.
		Destroy(this.gameObject);
		Destroy(col.gameObject);
		m_MasterGameManager.LoseMiniGame();
	}

	/// <summary>
	/// Handles the turning of player sprite on the Z axis
	/// </summary>
	/// <param name="direction">This is a string modifier that determines left or right turn</param>
	/// <param name="turning">Set to true when player is turning</param>
	void RotateSprite(string direction = "", bool turning = false)
	{
		// Expects the sprite as the first child; with no child this throws.
		Transform spriteTransform = gameObject.transform.GetChild(0);
		if (turning == true)
		{
			rotationZ = direction == "right" ? 45 : -45;	// Shortform if statement
		}
		else
		{
			rotationZ = 0;
		}

		rotationZ = Mathf.Clamp(rotationZ, -90, 90);	//Keeps sprite between -90 and 90 degrees
		spriteTransform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, -rotationZ);
	}

	/// <summary>
	/// Clamps player between two barriers on the x axis
	/// </summary>
	void ClampPlayerToRoad()
	{
		Vector3 pos = gameObject.transform.position;
		if (pos.x < leftBarrier.transform.position.x)
		{
			// Snapping also forces z to zero.
			gameObject.transform.position = new Vector3(leftBarrier.transform.position.x, gameObject.transform.position.y, 0);
		}
		else if (pos.x > rightBarrier.transform.position.x)
		{
			gameObject.transform.position = new Vector3(rightBarrier.transform.position.x, gameObject.transform.position.y, 0);
		}
	}
}
