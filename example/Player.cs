// Example host: does the engine player's part on the stand-in. It opens the Home scene, runs the frames
// and takes typed commands in place of the touchscreen, the device and the physics engine.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads one command a line and prints one status line after each.
/// </summary>
public static class Player
{
	private const float frameTime = 1f / 60f;						// Length of one frame

	public static void Main()
	{
		Console.WriteLine(Open());
		string line;
		while (!StandIn.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Console.WriteLine(Do(line));
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("not understood: " + line);
			}
		}
	}

	/// <summary>
	/// Opens the Home scene and runs its first frame.
	/// </summary>
	public static string Open()
	{
		if (!StandIn.HasScene("Home"))
			Scenes.Register();
		StandIn.OpenScene("Home");
		StandIn.Frame(frameTime);
		return Status();
	}

	/// <summary>
	/// Runs one command; every command but wait and show is followed by one frame.
	/// </summary>
	public static string Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string report = "";
		switch (words[0])
		{
			case "wait":
				for (int frames = (int)Math.Round(Number(words[1]) / frameTime); frames > 0 && !StandIn.quitRequested; frames--)
					StandIn.Frame(frameTime);
				return Status();
			case "show":
				return Show() + Status();
			case "click":
				Button button = Get<Button>(words[1]);
				if (button && button.interactable)
					button.onClick.Invoke();
				else
					report = "no active, interactable button " + words[1] + "\n";
				break;
			case "toggle":
				Toggle toggle = Get<Toggle>(words[1]);
				if (toggle)
					toggle.isOn = !toggle.isOn;
				else
					report = "no active toggle " + words[1] + "\n";
				break;
			case "touch":
				Input.touchCount = 1;
				Input.mousePosition = new Vector3(Number(words[1]), 0f, 0f);
				break;
			case "release":
				Input.touchCount = 0;
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(words[1]), 0f, 0f);
				break;
			case "key":
				Input.keysDown.Add(Enum.Parse<KeyCode>(words[1], true));
				break;
			case "hit":
			case "trigger":
			case "send":
				GameObject target = GameObject.Find(words[1]);
				Collider2D other = words[0] == "send" ? null : Get<Collider2D>(words[2]);
				if (!target || (words[0] != "send" && !other))
					report = "no active object " + words[1] + (words[0] == "send" ? "" : " or collider " + words[2]) + "\n";
				else if (words[0] == "hit")
					target.SendMessage("OnCollisionEnter2D", new Collision2D { collider = other });
				else if (words[0] == "trigger")
					target.SendMessage("OnTriggerEnter2D", other);
				else
					target.SendMessage(words[2], words.Length < 4 ? null : int.TryParse(words[3], out int number) ? number : words[3]);
				break;
			default:
				return "unknown command: " + line;
		}
		StandIn.Frame(frameTime);
		return report + Status();
	}

	/// <summary>
	/// The active scene, what the HUD shows and the difficulty.
	/// </summary>
	private static string Status()
	{
		HUDManager hud = (HUDManager)UnityEngine.Object.FindObjectOfType(typeof(HUDManager));
		MasterGameManager master = (MasterGameManager)UnityEngine.Object.FindObjectOfType(typeof(MasterGameManager));
		Color colour = hud.scoreText.color;
		string colourName = colour == Color.green ? "green" : colour == Color.red ? "red" : colour == Color.white ? "white" : colour.ToString();
		return "scene " + StandIn.activeScene + (StandIn.HasScene(StandIn.activeScene) ? "" : " (the scene holds nothing here)")
			+ (hud.isVisible ? " | score " + hud.scoreText.text + " " + colourName + " | lives " + hud.lifeIcons.Count(icon => icon.enabled) + " | timer " + hud.timerBar.Value.ToString("0") : " | HUD hidden")
			+ " | difficulty " + master.difficultyMultiplier;
	}

	/// <summary>
	/// Every active object with its position and what its texts, images, sprites, toggles and buttons show.
	/// </summary>
	private static string Show()
	{
		StringBuilder text = new StringBuilder();
		foreach (Transform transform in Resources.FindObjectsOfTypeAll<Transform>().Where(t => t.gameObject.activeInHierarchy))
		{
			string path = transform.gameObject.name;
			for (Transform parent = transform.parent; parent; parent = parent.parent)
				path = parent.gameObject.name + "/" + path;
			text.Append(path + " at (" + Number(transform.position.x) + ", " + Number(transform.position.y) + ")");
			Text label = transform.GetComponent<Text>();
			Image image = transform.GetComponent<Image>();
			SpriteRenderer sprite = transform.GetComponent<SpriteRenderer>();
			Toggle toggle = transform.GetComponent<Toggle>();
			Button button = transform.GetComponent<Button>();
			if (label)
				text.Append(label.enabled ? " text \"" + label.text + "\"" : " text hidden");
			if (image)
				text.Append(image.enabled ? " image " + Number(image.fillAmount * 100f) + "%" : " image hidden");
			if (sprite)
				text.Append(sprite.enabled ? " sprite " + (sprite.sprite ? sprite.sprite.name : "blank") : " sprite hidden");
			if (toggle)
				text.Append(toggle.isOn ? " toggle on" : " toggle off");
			if (button)
				text.Append(button.interactable ? " button" : " button (not interactable)");
			text.AppendLine();
		}
		return text.ToString();
	}

	private static T Get<T>(string path) where T : Component
	{
		GameObject go = GameObject.Find(path);
		return go ? go.GetComponent<T>() : null;
	}

	private static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	private static string Number(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }
}
