// The host: does the engine's part. It builds the objects of the three scenes as the scenes would,
// loads "1-Start", then reads one command a line from standard input and runs the frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.scenes["1-Start"] = Start;
		Engine.scenes["2-Choose"] = Choose;
		Engine.scenes["3-Scene"] = Ride;
	}

	/// <summary>
	/// Scripts added while a scene is built stay asleep, because SetActive and AddComponent wake
	/// nothing while Engine.loading is set. Engine.Load then wakes every active object once the
	/// builder returns, so Awake and OnEnable run only after the whole scene exists.
	/// </summary>
	static GameObject Make(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		// The parent setter keeps the world position, which is the origin for a new object. So
		// Xe0, made under the Player at (0, 0.27, 2), sits at the origin with local position (0,
		// -0.27, -2) unless its localPosition is set.
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	static UILabel Label(string name, Transform parent, string text)
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The light starts with HaloBlue active and HaloRed inactive; the whole light is active only
	/// when asked.
	/// </summary>
	static GameObject PoliceLight(Transform parent, bool active)
	{
		GameObject light = Make("Police Light", parent, active);
		light.AddComponent<AnimatePoliceLight>();
		Make("HaloBlue", light.transform);
		Make("HaloRed", light.transform, false);
		return light;
	}

	static void Start()
	{
		Make("Screen", null).AddComponent<SetScreenResolution>();
		Make("Button Play", null).AddComponent<StartGameConfig>();
		PoliceLight(null, true);
	}

	static void Choose()
	{
		GameObject controller = Make("ShowRoom", null);
		controller.tag = "GameController";
		ShowRoomController room = controller.AddComponent<ShowRoomController>();
		// ToArray creates the six bike objects now and in this order; the Select alone would
		// create none.
		room.ListXe = new[] { "Green", "Fly", "Bonus", "Police", "Reborn", "Hulk" }.Select(n => Make("Moto " + n, null)).ToArray();
		room.skillReborn = Make("Skill Reborn", null).AddComponent<UISprite>();
		room.skillBonus = Make("Skill Bonus", null).AddComponent<UISprite>();
		room.skillPolice = Make("Skill Police", null).AddComponent<UISprite>();
		room.skillHulk = Make("Skill Hulk", null).AddComponent<UISprite>();
		room.skillFly = Make("Skill Fly", null).AddComponent<UISprite>();
		room.money = Label("Money", null, "0m");
		room.skillDescription = Label("Description", null, string.Empty);
		room.chooseButtonGUI = Make("Choose GUI", null);
		// The panel starts inactive, so "Button Rate Noel" under it is invisible to
		// GameObject.Find, and "press Button Rate Noel" fails until the panel is shown.
		room.noelPanel = Make("Noel Panel", null, false);
		room.mainCamera = Make("Main Camera", null);
		Transform gui = room.chooseButtonGUI.transform;
		string[] buttons = { "Button Choose Back", "Button Choose Next", "Button Start Race", "Button BuyMET", "Button BuyUSD", "Pumpkin", "Facebook Button", "Button Rate Noel" };
		foreach(string name in buttons)
		{
			// Every button gets its own ShowRoomInputProcess holding the same three shared
			// objects. Only "Button Rate Noel" goes under the Noel panel; the rest go under the
			// Choose GUI.
			GameObject button = Make(name, name == "Button Rate Noel" ? room.noelPanel.transform : gui);
			ShowRoomInputProcess input = button.AddComponent<ShowRoomInputProcess>();
			input.chooseButtonGUI = room.chooseButtonGUI;
			input.noelPanel = room.noelPanel;
			input.mainCamera = room.mainCamera;
		}
		// Find works during the build because it asks only activeInHierarchy, and the Choose GUI
		// parent is active.
		GameObject start = GameObject.Find("Button Start Race");
		// The UIButton shares its object with that button's ShowRoomInputProcess and, like it, is
		// woken by Engine.Load after the build.
		room.buttonStartRace = start.AddComponent<UIButton>();
		start.AddComponent<BoxCollider2D>();
		room.buttonBuyMet = GameObject.Find("Button BuyMET");
		room.buttonBuyUsd = GameObject.Find("Button BuyUSD");
	}

	static void Ride()
	{
		GameObject controller = Make("Gameplay", null);
		controller.tag = "GameController";
		controller.AddComponent<AudioSource>();
		GameplayController game = controller.AddComponent<GameplayController>();
		game.GuiInGame = Make("GUI In Game", null);
		Transform gui = game.GuiInGame.transform;
		game.labelScore = Label("Score", gui, "0m");
		game.labelVelocity = Label("Speed", gui, "0");
		game.labelSkillCount = Label("Skill Count", gui, "x 0");
		game.labelSkillPart = Label("Skill Parts", gui, "0/20");
		game.skillIcon = Make("Skill Icon", gui).AddComponent<UISprite>();
		game.skillIconAnim = game.skillIcon.gameObject.AddComponent<Animation>();
		Make("Button Camera", gui).AddComponent<CameraButton>();
		GameObject hint = Make("Hint", gui);
		// Material.GetColor gives an all-zero colour for a property never set, so the hint starts
		// with a white tint instead.
		hint.AddComponent<Renderer>().material.SetColor("_TintColor", Color.white);
		hint.AddComponent<Blink>();
		// Both panels start inactive, so their labels stay out of Host.State, which reads active
		// objects only.
		game.GuiEndGame = Make("GUI End Game", null, false);
		game.labelScoreEndGame = Label("End Score", game.GuiEndGame.transform, string.Empty);
		game.labelBestScore = Label("Best Score", game.GuiEndGame.transform, string.Empty);
		game.GuiPauseGame = Make("GUI Pause", null, false);
		game.policeLight = PoliceLight(null, false);
		game.fog = Make("Fog", null, false);
		game.fog.AddComponent<EnableFog>();

		GameObject player = Make("Player", null);
		player.tag = "Player";
		// Gravity is off and Y is frozen, so in the stub's physics the Player stays at this
		// height; only X and Z change.
		player.transform.position = new Vector3(0f, 0.2655827f, 2f);
		Rigidbody body = player.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezePositionY;
		player.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 2f);
		SoundManager sound = player.AddComponent<SoundManager>();
		string[] clips = { "normal", "nitro", "yeah", "hulk", "crash" };
		AudioClip[] clip = clips.Select(n => new AudioClip { name = n }).ToArray();
		sound.normalSound = clip[0];
		sound.nitroSound = clip[1];
		sound.yeahSound = clip[2];
		sound.hulkSound = clip[3];
		sound.crashSound = clip[4];
		// This is the Player's only AudioSource, and SoundManager's audio property returns it. The
		// one added at the top belongs to the Gameplay object.
		AudioSource engine = player.AddComponent<AudioSource>();
		engine.clip = sound.normalSound;
		engine.Play();
		player.AddComponent<PlayerController>();
		// Six bikes Xe0 to Xe5 start inactive, each with an inactive Nitro child; only Xe5 also
		// gets "Vet gio".
		for(int i = 0; i < 6; i++)
		{
			GameObject moto = Make("Xe" + i, player.transform, false);
			Make("Nitro", moto.transform, false).AddComponent<AnimateNitro>();
			if(i == 5) Make("Vet gio", moto.transform, false);
		}
		Make("Human", player.transform);
		Make("Human Ragdoll", player.transform, false);

		// CameraScript.Start looks the Player up by tag at the first frame, after the build, so
		// creating the camera after the Player is not required for that lookup.
		Make("Main Camera", null).AddComponent<CameraScript>();

		MapManager map = Make("Map", null).AddComponent<MapManager>();
		map.mapMidle = Make("Map Middle", null, false);
		map.listMaps = new GameObject[21];
		for(int i = 0; i < 21; i++)
		{
			// A segment is 113.82 long from its position; each group starts at 0.
			GameObject segment = Make("Map " + i, null, false);
			// Segment i sits at z = (i % 3) * 113.82: i = 4 gives 113.82 and i = 8 gives 227.64,
			// so the 21 segments form seven groups of three.
			segment.transform.position = new Vector3(0f, 0f, (i % 3) * 113.82f);
			BoxCollider trigger = segment.AddComponent<BoxCollider>();
			trigger.isTrigger = true;
			// The trigger spans local z 0 to 0.5 at the segment's start, 8 wide and 10 high.
			trigger.center = new Vector3(0f, 0f, 0.25f);
			trigger.size = new Vector3(8f, 10f, 0.5f);
			segment.AddComponent<MapSegment>();
			// Skill parts on the centre line, obstacles beside it.
			for(int k = 0; k < 10; k++)
			{
				GameObject part = Make("Skill Part", segment.transform);
				// Local z runs from 5.69 for k = 0 to 108.11 for k = 9, 11.38 apart. Ten parts per
				// segment means the 20 needed for a charge span two segments.
				part.transform.localPosition = new Vector3(0f, 0.5f, 5.69f + k * 11.38f);
				part.AddComponent<BoxCollider>().isTrigger = true;
				part.AddComponent<SkillPart>();
			}
			for(int k = 0; k < 2; k++)
			{
				GameObject obstacle = Make("Obstacle", segment.transform);
				obstacle.tag = "ColliderDead";
				// Obstacle k = 0 sits at x 2, z 40, and k = 1 at x -2, z 90. At 1.5 wide, each
				// covers x 1.25 to 2.75 on its side, clear of the Player's x -0.5 to 0.5 on the
				// centre line.
				obstacle.transform.localPosition = new Vector3(k == 0 ? 2f : -2f, 0.5f, 40f + k * 50f);
				obstacle.AddComponent<BoxCollider>().size = new Vector3(1.5f, 2f, 1f);
			}
			map.listMaps[i] = segment;
		}
	}
}

// The camera button of the ride: NGUI's button calls GameplayController.ToggleCamera on release.
public class CameraButton : MonoBehaviour
{
	void OnPress(bool isPressed)
	{
		if(!isPressed) GameData.gameControl.ToggleCamera();
	}
}

public static class Host
{
	/// <summary>
	/// These are the touches every frame sees after a one-frame input: a stationary finger after
	/// Hold, none after Release.
	/// </summary>
	static Touch[] held = new Touch[0];

	public static void Frames(int count)
	{
		for(int i = 0; i < count; i++) Engine.Frame();
	}

	// One frame with this input, then the input that stays.
	static void Once(Touch[] touches, KeyCode key)
	{
		Input.touches = touches;
		Input.keyUp = key;
		Engine.Frame();
		// Restoring held keeps a finger down for later frames. Clearing keyUp makes Escape last
		// exactly one frame, since GetKeyUp compares against it.
		Input.touches = held;
		Input.keyUp = KeyCode.None;
	}

	static Touch[] Finger(TouchPhase phase, float x, float y)
	{
		return new[] { new Touch { phase = phase, deltaPosition = new Vector2(x, y) } };
	}

	/// <summary>
	/// GameObject.Find sees only active objects, so a hidden or missing button returns false.
	/// Otherwise the press and release go out as NGUI sends them, and one frame runs so the
	/// reaction shows in State.
	/// </summary>
	public static bool Press(string name)
	{
		GameObject go = GameObject.Find(name);
		if(go == null) return false;
		go.SendMessage("OnPress", true);
		go.SendMessage("OnPress", false);
		Once(held, KeyCode.None);
		return true;
	}

	public static void Escape() { Once(held, KeyCode.Escape); }
	public static void Swipe() { Once(Finger(TouchPhase.Moved, 0f, 10f), KeyCode.None); }
	public static void Drag(float x) { Once(Finger(TouchPhase.Moved, x, 0f), KeyCode.None); }
	/// <summary>
	/// Seconds are turned into frames of 0.02 s: 1 gives 50 frames. 0.01 gives Math.Round(0.5) = 0,
	/// so nothing runs.
	/// </summary>
	public static void Wait(float seconds) { Frames((int)Math.Round(seconds / Time.fixedDeltaTime)); }

	/// <summary>
	/// Unlike touches and keys, the tilt stays set for all later frames until the next tilt.
	/// </summary>
	public static void Tilt(float x)
	{
		Input.acceleration = new Vector3(x, 0f, 0f);
		Once(held, KeyCode.None);
	}

	/// <summary>
	/// The first frame sees Began; every later frame sees a Stationary finger until Release.
	/// </summary>
	public static void Hold()
	{
		held = Finger(TouchPhase.Stationary, 0f, 0f);
		Once(Finger(TouchPhase.Began, 0f, 0f), KeyCode.None);
	}

	/// <summary>
	/// No Ended phase is sent: the finger simply disappears from the next frame on.
	/// </summary>
	public static void Release()
	{
		held = new Touch[0];
		Once(held, KeyCode.None);
	}

	public static string Run(string line)
	{
		// The line splits at its first space only, so "press Button Play" gives the command
		// "press" and the argument "Button Play".
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		float number;
		// The invariant culture makes "drag -3.5" parse the same whatever the machine's locale.
		bool isNumber = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		switch(words[0])
		{
		case "press":
			if(!Press(arg)) return "no active object named '" + arg + "'";
			break;
		case "escape": Escape(); break;
		case "hold": Hold(); break;
		case "release": Release(); break;
		case "swipe": Swipe(); break;
		case "tilt":
		case "drag":
		case "wait":
			if(!isNumber) return "'" + words[0] + "' wants a number";
			if(words[0] == "tilt") Tilt(number);
			else if(words[0] == "drag") Drag(number);
			else Wait(number);
			break;
		default:
			// An unknown command returns this message instead of the state and runs no frame.
			return "unknown command '" + line + "'";
		}
		return State();
	}

	// The scene's name and the text of every active label.
	public static string State()
	{
		// Labels on inactive objects are skipped, and the rest come in creation order, e.g.
		// "[3-Scene] Score: 0m | Speed: 0 | …".
		return "[" + Application.loadedLevelName + "] " + string.Join(" | ", UnityEngine.Object.FindObjectsOfType<UILabel>().Select(l => l.name + ": " + l.text));
	}

	// Loads a scene as the program starts it, with no finger on the screen, and runs its first frame.
	public static void Load(string scene)
	{
		// Registering first fills Engine.scenes before LoadLevel looks the scene up. Clearing held
		// means no finger carries over into the scene.
		Scenes.Register();
		held = new Touch[0];
		Input.touches = held;
		Application.LoadLevel(scene);
		// LoadLevel builds the scene at once here, and this frame runs the new scripts' Start.
		Frames(1);
	}

	public static void Main()
	{
		Load("1-Start");
		Console.WriteLine(State());
		string line;
		// The loop reads until standard input ends. It skips blank lines and echoes each command
		// before its result.
		while((line = Console.ReadLine()) != null)
		{
			if(line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			Console.WriteLine(Run(line));
		}
	}
}
