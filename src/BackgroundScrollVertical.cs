using UnityEngine;

/// <summary>
/// Class to handle the vertical scrolling of the background image, giving the illusion of movement
/// </summary>
public class BackgroundScrollVertical : MonoBehaviour {

	public float speed = 0.1f;		// Scroll speed

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
	
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {

		// Time.time grows without a limit, so the offset keeps increasing; the texture must wrap
		// so the scroll repeats.
		Vector2 offset = new Vector2(0, Time.time * speed);
		GetComponent<Renderer>().material.mainTextureOffset = offset;
	
	}
}
