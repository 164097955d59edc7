// The start program: does the engine's and the phone's part. It builds the menu (scene 0) and the game (scene 1)
// in code, reads one command a line from standard input, runs it and prints what the screen shows.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Run returns this text, without running a frame, for any first word it does not know, an
	/// empty line included; Main prints it once after the first screen.
	/// </summary>
	const string Commands = "commands: play, exit, pause, back, tilt X Y Z, step N, hit A, B\n";
	// Prefabs, kept outside any scene
	static readonly GameObject pickupPrefab = Make("Pick Up", new Vector3(), typeof(Rigidbody), typeof(Collider), typeof(Rotator), typeof(PickupMove));
	/// <summary>
	/// The two prefabs are made with Make, not Add, so they are never in Engine.objects: no scene
	/// load clears them, no frame steps them, Show never lists them, and a tag search never finds
	/// them; Instantiate copies all their components except the Transform.
	/// </summary>
	static readonly GameObject enemyPrefab = Make("Enemy", new Vector3(), typeof(Rigidbody), typeof(Collider), typeof(EnemyMove));
	/// <summary>
	/// Each Round replaces this; Show compares every object against it to print "pause menu".
	/// </summary>
	static GameObject pauseMenu;

	/// <summary>
	/// The GameObject constructor adds the Transform first, so the given components follow it in
	/// the order passed.
	/// </summary>
	static GameObject Make(string tag, Vector3 position, params Type[] components)
	{
		var o = new GameObject(tag);
		o.transform.position = position;
		foreach (Type t in components)
			o.AddComponent(t);
		return o;
	}

	/// <summary>
	/// Engine.objects is cleared on every scene load, so Add belongs inside a scene builder.
	/// </summary>
	static GameObject Add(string tag, Vector3 position, params Type[] components)
	{
		GameObject o = Make(tag, position, components);
		Engine.objects.Add(o);
		return o;
	}

	/// <summary>
	/// Scene 0; the label is wired here because Flush sends Start only after the builder returns.
	/// </summary>
	static void Menu()
	{
		Add("Untagged", new Vector3(), typeof(MainMenu));
		GameObject label = Add("Untagged", new Vector3(), typeof(TextMeshProUGUI), typeof(HighScoreDisplay));
		label.GetComponent<HighScoreDisplay>().highScoreText = label.GetComponent<TextMeshProUGUI>();
	}

	/// <summary>
	/// Scene 1; the walls carry only a Collider and never stop anything, since contacts come only
	/// from the hit command; the pause menu is a bare object that starts inactive.
	/// </summary>
	static void Round()
	{
		Text score = Add("Untagged", new Vector3(), typeof(Text)).GetComponent<Text>();
		GameObject ball = Add("Player", new Vector3(0, 0.5f, 0), typeof(Rigidbody), typeof(Collider), typeof(Moving));
		Moving moving = ball.GetComponent<Moving>();
		moving.score = score;
		moving.pickupPrefab = pickupPrefab;
		moving.enemyPrefab = enemyPrefab;
		moving.player = ball;
		Add("MainCamera", new Vector3(0, 10, -10), typeof(cammove)).GetComponent<cammove>().player = ball;
		foreach (Vector3 wall in new[] { new Vector3(-5, 0, 0), new Vector3(5, 0, 0), new Vector3(0, 0, -5), new Vector3(0, 0, 5) })
			Add("Wall", wall, typeof(Collider));
		pauseMenu = Add("Untagged", new Vector3());
		pauseMenu.SetActive(false);
		Add("Untagged", new Vector3(), typeof(pause)).GetComponent<pause>().pauseMenu = pauseMenu;
	}

	/// <summary>
	/// Gives the first matching component on an active object in list order, or null; the ?. calls
	/// in Run then make play, exit and pause do nothing in the wrong scene.
	/// </summary>
	static T Find<T>() => Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

	// Loads the menu
	public static string Load()
	{
		// LoadScene only records the index; Flush then builds scene 0 and starts it, so calling
		// Load again returns to a fresh menu.
		Engine.scenes = new Action[] { Menu, Round };
		SceneManager.LoadScene(0);
		Engine.Flush();
		return Show();
	}

	// Runs one command and returns what the screen then shows
	public static string Run(string line)
	{
		// Splits into at most two parts: "tilt 1 0 0" gives "tilt" and "1 0 0".
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "play": Find<MainMenu>()?.PlayGame(); break;
			case "exit": Find<MainMenu>()?.ExitGame(); break;
			case "pause": Find<pause>()?.PauseGame(); break;
			// Kept for one frame only: nothing reads it until the next step, which then clears it.
			case "back": Input.keyDown = KeyCode.Escape; break;
			case "tilt":
				// float.Parse uses the current culture; fewer than three numbers throws.
				float[] f = rest.Split(' ').Select(float.Parse).ToArray();
				Input.acceleration = new Vector3(f[0], f[1], f[2]);
				break;
			case "step":
				// "step" alone runs one frame and "step 5" runs five; zero or a negative count
				// runs none.
				for (int i = rest == "" ? 1 : int.Parse(rest); i > 0; i--)
					Engine.Step();
				break;
			case "hit":
				// "hit Player, Pick Up" gives the tags "Player" and "Pick Up", each found as the
				// first active object with it; if either is missing, the command does nothing.
				GameObject[] pair = rest.Split(", ").Select(GameObject.FindGameObjectWithTag).ToArray();
				if (pair.Length == 2 && pair[0] != null && pair[1] != null)
					Engine.Contact(pair[0], pair[1]);
				break;
			default: return Commands;
		}
		// Flushing here builds any scene that the command asked for before Show reads the screen.
		Engine.Flush();
		return Show();
	}

	static string Show()
	{
		string s = $"scene {SceneManager.GetActiveScene().buildIndex}\n";
		foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
		{
			// A null text joins as an empty string, so an object with no text, no tag and no pause
			// role prints nothing.
			string t = o.GetComponent<Text>()?.text + o.GetComponent<TextMeshProUGUI>()?.text + (o == pauseMenu ? "pause menu" : "");
			if (o.tag != "Untagged")
				t += $"{o.tag} {o.transform.position}" + (o.GetComponent<Rotator>() != null ? " " + o.transform.rotation : "");
			if (t != "")
				s += t + "\n";
		}
		return s;
	}

	public static void Main()
	{
		Console.Write(Load() + Commands);
		// Stops at the end of input or once Application.Quit has cleared isPlaying.
		for (string line; Application.isPlaying && (line = Console.ReadLine()) != null;)
			Console.Write(Run(line));
	}
}
