using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu manager class to control settings, options and menus
/// </summary>
public class MenuManager : MonoBehaviour {
	
	private static MenuManager menuManagerInstance;					// Singleton
	private MasterGameManager m_masterGameManager;					// MasterGameManager object
	
	// Options objects
	public bool isShowingInstructions;
	public bool isOptionsVisible;
	public bool isPlayingAudio;

	// Menu objects
	public Text highScore;											// High score object
	public Text optionsTitle;										// Options title
	public Image optionsBackground;									// Background
	public Toggle instructionsToggle;								// Instructions Toggle object
	public Image instructionsToggleBackground;						// Instructions Toggle background
	public Image instructionsToggleCheck;							// Check added to the Instructions Toggle UI
	public Text instructionsLabel;									// Text next to the toggle element
	public Toggle audioToggle;										// Audio Toggle object
	public Image audioToggleBackground;								// Audio Toggle background
	public Image audioToggleCheck;									// Check added to the Audio Toggle UI
	public Text audioLabel;											// Text next to the toggle element
	public Button closeOptionsMenuButton;							// Button to close the options menu
	
	/// <summary>
	/// Called when the class is initially instantiated
	/// </summary>
	void Awake()
	{
		// Same singleton pattern as the game manager: the first MenuManager survives scene loads
		// and later copies remove themselves.
		if(menuManagerInstance){
			Destroy(gameObject);
		}
		else
		{
			menuManagerInstance = this;
			DontDestroyOnLoad(this);
		}
		
		// Get reference to MasterGameManager
		m_masterGameManager = FindObjectOfType(typeof(MasterGameManager)) as MasterGameManager;
	}
	
	/// <summary>
	/// Initializes the attributes
	/// </summary>
	void Start () {
	
		isShowingInstructions = instructionsToggle.isOn;
		isOptionsVisible = false;
		// Audio starts enabled while the toggle shows off, so an unchecked toggle means sound on.
		isPlayingAudio = true;
		audioToggle.isOn = false;

	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	
	}
	
	/// <summary>
	/// returns current visibility for the options menu
	/// </summary>
	/// <returns>
	/// The options menu visibility.
	/// </returns>
	public bool GetOptionsMenuVisibility()
	{
		return isOptionsVisible;
	}
	
	/// <summary>
	/// Sets the options menu visibility.
	/// </summary>
	/// <param name='visibility'>
	/// Visibility.
	/// </param>
	public void SetOptionsMenuVisibility(bool visibility)
	{
		// Serialized references are lost when Home reloads; a missing background triggers a rescan
		// of the scene.
		if(optionsBackground == null)
		{
			InitOptionsMenuItems();
		}
		
		isOptionsVisible = visibility;
		
		optionsTitle.enabled = visibility;
		optionsBackground.enabled = visibility;
		instructionsLabel.enabled = visibility;
		instructionsToggle.gameObject.SetActive(visibility);
		audioToggle.gameObject.SetActive(visibility);	
		audioLabel.enabled = visibility;
		closeOptionsMenuButton.gameObject.SetActive(visibility);
	}
	
	public void InitOptionsMenuItems()
	{

		optionsTitle = GameObject.Find("Menu_Canvas/Options_Title").GetComponent<Text>();
		optionsBackground = GameObject.Find("Menu_Canvas/Options_Background").GetComponent<Image>();
		instructionsLabel = GameObject.Find("Menu_Canvas/InstructionsToggle_Text").GetComponent<Text>();
		audioLabel = GameObject.Find("Menu_Canvas/AudioToggle_Text").GetComponent<Text>();
		highScore = GameObject.Find("Menu_Canvas/HighScore_Text").GetComponent<Text>();
		
		// Set up close options button
		Button[] buttons = Resources.FindObjectsOfTypeAll<Button>();
		foreach (Button button in buttons)
		{
			if(button.gameObject.name == "CloseOptions_Button")
			{
				closeOptionsMenuButton = button;
				closeOptionsMenuButton.onClick.AddListener(() => {
					SetOptionsMenuVisibility(false);	
				});
			}
		}
		
		// Set up toggles
		Toggle[] toggles = Resources.FindObjectsOfTypeAll<Toggle>();
		foreach (Toggle toggle in toggles)
		{
			if(toggle.gameObject.name == "Instructions_Toggle")
			{
				instructionsToggle = toggle;
				instructionsToggle.onValueChanged.AddListener(ToggleInstructionsSetting);
			}
			if(toggle.gameObject.name == "Audio_Toggle")
			{
				audioToggle = toggle;
				// Setting isOn here happens before the listener is added, so it does not call
				// MuteAudio; a reloaded Home's toggle shows whether the sound is muted.
				audioToggle.isOn = !isPlayingAudio;
				audioToggle.onValueChanged.AddListener(MuteAudio);
			}
		}

	}
	
	/// <summary>
	/// Reset each of the main menu onclick events
	/// </summary>
	public void ResetMenuButtonOnClickListeners()
	{
		
		// Home buttons are new objects after each reload, so their listeners must be added again
		// on every visit.
		GameObject.Find("Menu_Canvas/Play_Button").GetComponent<Button>().onClick.AddListener(() => {
			m_masterGameManager.Play();
		});

		GameObject.Find("Menu_Canvas/Options_Button").GetComponent<Button>().onClick.AddListener(() => {
			SetOptionsMenuVisibility(true);
		});
		
		GameObject.Find("Menu_Canvas/Exit_Button").GetComponent<Button>().onClick.AddListener(() => {
			m_masterGameManager.ExitApplication();
		});
		
	}
	
	public void ToggleInstructionsSetting(bool value)
	{
		isShowingInstructions = instructionsToggle.isOn;
	}
	

	
	/// <summary>
	/// Method to mute sound on or off
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public void MuteAudio (bool value)
	{
		// The toggle value is ignored; each change flips the sound. Unmuting only happens while
		// the options menu is visible.
		if(isPlayingAudio)
		{
			isPlayingAudio = false;
			m_masterGameManager.gameObject.GetComponent<AudioSource>().mute = true;
		}
		else if (isOptionsVisible)
		{
			isPlayingAudio = true;
			m_masterGameManager.gameObject.GetComponent<AudioSource>().mute = false;
		}
	}
}
