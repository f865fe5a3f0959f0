using UnityEngine;

public class QuadScaler : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

		// Orthographic size is half the view height, so size 5 gives 10 units tall; on a 1920 by
		// 1080 screen the width is about 17.8.
		float height = Camera.main.orthographicSize * 2;
		float width = height * Screen.width / Screen.height;
		transform.localScale = new Vector3(width, height, 1);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
