// The host: plays the Unity engine's part for the game. It builds the four scenes and the prefabs
// as the editor saved them, feeds what a player does, one command a line on standard input
// (tap NAME, tilt X Y, back, wait SECONDS, show), and prints what the screen shows.
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	private static readonly Type[] Inspected = { typeof(Text), typeof(Image), typeof(Button), typeof(TextMesh), typeof(GameObject), typeof(AudioClip), typeof(Sprite) };

	public static void Main()
	{
		Start();
		for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
			Run(line);
	}

	/// <summary>
	/// Loads scene 0, as the phone does when the game is started, which opens the menu.
	/// </summary>
	public static void Start()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Engine.scenes = new (string, Action)[] { ("Splash", SplashScene), ("Menu", MenuScene), ("Level", LevelScene), ("Game", GameScene) };
		Resources.assets["notification"] = new Prefab { build = NotificationPrefab };
		Resources.assets["Sounds/score"] = new AudioClip { name = "score" };
		for (int i = 1; i <= LevelManager.LEVELSLIMIT; i++)
		{
			string name = "Level" + i;
			Resources.assets["Maze/" + name] = new Prefab { build = () => MazePrefab(name) };
		}
		Engine.pending = 0;
		Frames(1);
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		switch (words.FirstOrDefault())
		{
			case "tap" when words.Length == 2:
				Button button = Engine.Live<Button>().FirstOrDefault(b => b.gameObject.name == words[1]);
				if (button == null)
					Console.WriteLine("No button " + words[1]);
				else if (button.interactable)
					button.onClick();
				break;
			case "tilt" when words.Length == 3:
				Input.acceleration = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				break;
			case "back":
				Input.held = KeyCode.Escape;
				break;
			case "wait" when words.Length == 2:
				frames = (int)Math.Round(double.Parse(words[1]) / 0.02);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("Commands: tap NAME, tilt X Y, back, wait SECONDS, show");
				break;
		}
		Frames(frames);
	}

	/// <summary>
	/// Runs the frames, then one more after each scene load, so that the new scene has started.
	/// </summary>
	private static void Frames(int count)
	{
		bool loaded = false;
		for (int i = 0; (i < count || loaded) && !Application.quit; i++)
		{
			loaded = Engine.Frame();
			Input.held = null;
		}
	}

	private static void Show()
	{
		foreach (Component part in Engine.objects.Where(g => g.transform.parent == null).SelectMany(g => g.GetComponentsInChildren<Component>()))
		{
			string shown = part switch
			{
				Text text => "Text " + text.text,
				GUIText text => "GUIText " + text.text,
				TextMesh text => "TextMesh " + text.text,
				Image image => "Image " + image.sprite + " " + image.color,
				Button button => "Button " + (button.interactable ? "tappable" : "off"),
				_ => null,
			};
			if (shown != null)
				Console.WriteLine(PathOf(part.transform) + ": " + shown);
		}
	}

	private static string PathOf(Transform t) => t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;

	private static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Fills each empty public field of the scripts under root as the inspector would: a child object
	/// named after the field for a UI part or GameObject, three for an array, blank art otherwise.
	/// </summary>
	private static void Fill(GameObject root)
	{
		foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>())
		{
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = field.FieldType.GetElementType() ?? field.FieldType;
				if (field.GetValue(script) != null || !Inspected.Contains(type))
					continue;
				if (field.FieldType.IsArray)
				{
					var items = Array.CreateInstance(type, 3);
					for (int i = 0; i < items.Length; i++)
						items.SetValue(Make(script.gameObject, type, field.Name + i), i);
					field.SetValue(script, items);
				}
				else
					field.SetValue(script, Make(script.gameObject, type, field.Name));
			}
		}
	}

	private static object Make(GameObject owner, Type type, string name)
	{
		if (type == typeof(AudioClip) || type == typeof(Sprite))
		{
			var art = (UnityEngine.Object)Activator.CreateInstance(type);
			art.name = name;
			return art;
		}
		GameObject shown = Child(owner, name);
		Component part = shown.AddComponent(type == typeof(GameObject) ? typeof(Image) : type);
		if (part is Image image)
			image.sprite = new Sprite { name = name };
		return type == typeof(GameObject) ? shown : part;
	}

	/// <summary>
	/// A tap on the named button, found under root or made there, plays the click and then the call.
	/// </summary>
	private static void Wire(GameObject root, string name, Action call)
	{
		GameObject target = root.Tree().FirstOrDefault(g => g.name == name) ?? Child(root, name);
		Button button = target.GetComponent<Button>() ?? target.AddComponent<Button>();
		PlaySound click = target.AddComponent<PlaySound>();
		click.sound = new AudioClip { name = "click" };
		button.onClick = () =>
		{
			click.OnClickPlaySound();
			call();
		};
	}

	private static void SplashScene()
	{
		var audio = new GameObject("AudioManager");
		audio.AddComponent<AudioManager>();
		audio.GetComponent<AudioSource>().clip = new AudioClip { name = "music" };
		foreach (Type script in new[] { typeof(GameManager), typeof(LevelManager), typeof(PlayerController), typeof(AdController), typeof(GPGSManager), typeof(Splash) })
			new GameObject(script.Name).AddComponent(script);
		Fill(audio);
	}

	private static void MenuScene()
	{
		var menu = new GameObject("Menu");
		MenuScreen screen = menu.AddComponent<MenuScreen>();
		Fill(menu);
		Wire(menu, "Play", screen.OnPlay);
		Wire(menu, "Music", screen.OnMusicButtonClicked);
		Wire(menu, "Calibrate", screen.Calibrate);
		Wire(menu, "Leaderboard", screen.OnLB);
	}

	private static void LevelScene()
	{
		var level = new GameObject("Level");
		LevelScreen screen = level.AddComponent<LevelScreen>();
		Wire(level, "Menu", screen.OnMenu);
		for (int i = 1; i <= LevelManager.LEVELSLIMIT; i++)
		{
			LevelUI cell = Child(level, "Level" + i).AddComponent<LevelUI>();
			cell.index = i;
			cell.lvlScreen = screen;
			Wire(cell.gameObject, cell.gameObject.name, cell.OnLevelClicked);
		}
		Fill(level);
	}

	private static void GameScene()
	{
		var root = new GameObject("Game");
		Game game = root.AddComponent<Game>();
		game.objPause = Child(root, "objPause");
		game.objPause.AddComponent<PauseScreen>();
		game.objClear = Child(root, "objClear");
		game.objClear.AddComponent<LevelClearScreen>();
		game.objFail = Child(root, "objFail");
		game.objFail.AddComponent<GameOverScreen>();
		Fill(root);
		Wire(root, "Pause", () => game.objPause.SetActive(true));
		Wire(game.objPause, "Resume", () => game.objPause.SetActive(false));
		foreach (string name in new[] { "Music", "Restart", "Menu", "Level" })
			Wire(game.objPause, name, () => game.objPause.SendMessage("On" + name));
		foreach (GameObject panel in new[] { game.objClear, game.objFail })
		{
			foreach (string name in new[] { "Menu", "Level", "Restart", "Next" })
				Wire(panel, "btn" + name, () => panel.SendMessage("On" + name));
		}
		Wire(game.objClear, "btnShare", () => game.objClear.SendMessage("ShareOnFB"));
		foreach (GameObject panel in new[] { game.objPause, game.objClear, game.objFail })
			panel.SetActive(false);
	}

	/// <summary>
	/// One plain layout for every level: tilting down pots both balls, the second through the
	/// time bonus that the first one reveals; tilting left sends a ball into the hurdle.
	/// </summary>
	private static GameObject MazePrefab(string name)
	{
		var maze = new GameObject(name);
		maze.AddComponent<Maze>();
		foreach (float y in new[] { 0f, 2f })
		{
			GameObject ball = Body(maze, "Ball", 0, y);
			ball.AddComponent<Rigidbody2D>();
			ball.AddComponent<Ball>();
		}
		Body(maze, "Hole", 0, -4);
		Body(maze, "Hurdle", -4, 0);
		Body(maze, "Time", 0, -2).AddComponent<TimeBonus>().timeBonus = 10;
		Fill(maze);
		return maze;
	}

	private static GameObject Body(GameObject maze, string tag, float x, float y)
	{
		GameObject body = Child(maze, tag);
		body.tag = tag;
		body.transform.position = new Vector3(x, y, 0);
		body.AddComponent<CircleCollider2D>();
		return body;
	}

	private static GameObject NotificationPrefab()
	{
		var note = new GameObject("notification");
		note.AddComponent<GUIText>();
		note.AddComponent<Notifi>();
		return note;
	}
}
