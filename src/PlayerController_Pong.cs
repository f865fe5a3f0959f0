using UnityEngine;

public class PlayerController_Pong : MonoBehaviour {

	public float speed = 10f;	// Movement speed
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
	
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {

		// Touch Input
		if(Input.touchCount == 1)
		{
			// The x position comes from Input.mousePosition, which Unity maps from the first
			// touch; it only moves with exactly one finger down.
			gameObject.transform.position = new Vector3( Camera.main.ScreenToWorldPoint(Input.mousePosition).x, gameObject.transform.position.y, 0);
		}	
		
	}

	/// <summary>
	/// FixedUpdate
	/// </summary>
	void FixedUpdate()
	{
	
	}
}
