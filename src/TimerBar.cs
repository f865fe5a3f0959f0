using UnityEngine;
using UnityEngine.UI;

public class TimerBar : MonoBehaviour {
	
	private Image timerBar;									// Timer bar image
	
	// Encapsulating the image fill amount, setter and getter as we require this value in the minigames
	public float Value
	{
		get
		{
			if(timerBar != null)
			{
				// The bar stores 0 to 1 but is shown as 0 to 100, matching the 100 decrement
				// steps.
				return timerBar.fillAmount * 100f;
			}
			 
			return 0f;
		}
		
		set
		{
			if(timerBar != null)
			{
				timerBar.fillAmount = (value / 100f);
			}
		}
	}
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		// Get the timer bar image
		timerBar = gameObject.GetComponent<Image>();
		
		// Set the fullness (starts at 100 and works its way down to 0);
		Value = 100;
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {	
		// Stop decrementing the timer bar if we reach 0
		if(Value <= 0)
		{
			// Extra guard that stops the repeating call when the bar is already empty.
			CancelInvoke("DecrementTimerBar");
		}
	}
	
	/// <summary>
	/// Updates the timer bar
	/// </summary>
	public void UpdateTimerBar(float totalTime)
	{	
		// A run still going from the last scene would make the bar fall twice as fast
		CancelInvoke("DecrementTimerBar");
		// Set the fill to the max
		ResetTimerBar();
		
		if(Value == 100)
		{
			// The bar drops one step per call, so 100 steps fill totalTime, e.g. 5 seconds gives
			// one step every 0.05 seconds.
			float decrementRate = totalTime/100;
			InvokeRepeating("DecrementTimerBar", 0f, decrementRate);
		}
	}
	
	/// <summary>
	/// Used by the timer, slowly decreases the Timer UI element to give the illusion of movement
	/// </summary>
	private void DecrementTimerBar()
	{
		Value--;
		
		if(Value < 1)
		{
			CancelInvoke("DecrementTimerBar");	
		}
	}
	
	/// <summary>
	/// Resets the timer bar UI element
	/// </summary>
	public void ResetTimerBar()
	{
		Value = 100;
	}
	
	/// <summary>
	/// Zeros the timer bar.
	/// </summary>
	public void ZeroTimerBar()
	{
		Value = 0;
	}
}
