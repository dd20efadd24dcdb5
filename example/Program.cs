// The game's start: builds the scene in code, as a scene file would, and plays it on typed commands,
// standing in for the engine's scene and a touch screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	public static void Main () {
		// Load comes before Build, so the Start methods that run in the first frame already see
		// what an earlier run saved; it also names the file that PlayerPrefs.Save writes.
		PlayerPrefs.Load("prefs.txt");
		Build();
		// The first frame sends OnEnable and Start to every behaviour, so the start screen is set
		// up before the first Print.
		Engine.Frame();
		Print();
		string line;
		// The loop ends at the end of input or once something has called Application.Quit.
		while(!Application.quit && (line = Console.ReadLine()) != null) {
			// Dropping empty entries lets extra spaces between words through: "tap  640 144" still
			// gives three words.
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(w.Length == 3 && w[0] == "tap") {
				Tap(Parse(w[1]), Parse(w[2]));
			} else if(w.Length == 2 && w[0] == "wait") {
				Wait(Parse(w[1]));
			} else if(w.Length == 1 && w[0] == "escape") {
				Escape();
			} else {
				Console.WriteLine("commands: tap X Y, wait S, escape");
				// An unknown command runs no frame, so nothing has changed and Print is skipped.
				continue;
			}
			Print();
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same on every machine; text that is not a number
	/// throws FormatException and ends the program.
	/// </summary>
	static float Parse (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// Presses at screen pixel x, y (y from the bottom) for one frame, then releases for one.
	public static void Tap (float x, float y) {
		Input.Press(x, y);
		// GetMouseButtonDown is true only in the frame whose count matches the press, so the press
		// needs this frame and the release needs the next.
		Engine.Frame();
		Input.Release();
		Engine.Frame();
	}

	// Holds Escape for one frame.
	public static void Escape () {
		// The key sits in the set for exactly one frame, so GetKey sees Escape once per command.
		Input.keys.Add(KeyCode.Escape);
		Engine.Frame();
		Input.keys.Remove(KeyCode.Escape);
	}

	public static void Wait (float seconds) {
		// Each frame is one sixtieth of a second of unscaled time, so the count comes from wall
		// seconds: Wait(0.3) runs 18 frames. With timeScale at 0 the frames still run. The loop
		// stops early if the game quits.
		for(int i = (int) Math.Round(seconds * 60); i > 0 && !Application.quit; i--) Engine.Frame();
	}

	// A button can be tapped when its collider has bounds and one of its gates is open.
	public static bool CanTap (button b) {
		// The gates are joined with "or", so a button marked OnLifeLoss can be tapped whenever
		// lifeLoss is true, whether or not inGame is. The collider's bounds have size 0 while the
		// collider is disabled or its object is inactive.
		return b.gameObject.activeSelf && b.collider.bounds.size.x > 0 && (!PlayerBehaviour.inGame && b.OnIngameFalse || PlayerBehaviour.inGame && b.OnInGame
			|| PlayerBehaviour.lifeLoss && b.OnLifeLoss || !PlayerBehaviour.lifeLoss && b.OnLifeLossFalse);
	}

	static void Print () {
		// GetComponent's result is used as a bool through the stub's implicit operator, so objects
		// without a GUIText are skipped, and so are labels with empty text.
		foreach(GameObject go in Engine.objects.Where(o => o.activeSelf && o.GetComponent<GUIText>() && o.GetComponent<GUIText>().text != "")) {
			Console.WriteLine("label: " + go.GetComponent<GUIText>().text);
		}
		foreach(string d in GUI.drawn) Console.WriteLine("gui: " + d);
		// Select gives null for objects that have no button, and the Where drops those nulls
		// before CanTap reads them.
		foreach(button b in Engine.objects.Select(o => o.GetComponent<button>()).Where(b => b && CanTap(b))) {
			Console.WriteLine("button: " + b.MethodToCall + " at " + Pixel(b.transform.position));
		}
		// Only objects made by Pool for the life spawner carry the "life" tag; every other
		// obstacle is printed as a rock.
		string rocks = string.Join(" ", Engine.objects.Where(o => o.activeSelf && o.GetComponent<ObstacleBehaviour>())
			.Select(o => (o.tag == "life" ? "life " : "rock ") + o.transform.position.x.ToString("0.#", CultureInfo.InvariantCulture)));
		// Engine.objects[0] is the player because Build makes it first. TrimEnd removes the
		// trailing space when no obstacle is active.
		Console.WriteLine(("player " + Engine.objects[0].transform.position + " SpeedRate " + PlayerBehaviour.SpeedRate.ToString(CultureInfo.InvariantCulture) + " " + rocks).TrimEnd());
	}

	// The screen pixel (y from the bottom, rounded) where the main camera shows world point p.
	public static Vector3 Pixel (Vector3 p) {
		Camera cam = Camera.main;
		Vector3 c = cam.transform.position;
		float x = ((p.x - c.x) / (cam.orthographicSize * cam.aspect) + 1) * Screen.width / 2;
		// Example: a world y of -3 with the camera at y 0 and orthographicSize 5 gives (-3/5 + 1)
		// * 720 / 2 = 144.
		float y = ((p.y - c.y) / cam.orthographicSize + 1) * Screen.height / 2;
		return new Vector3((float) Math.Round(x), (float) Math.Round(y), 0);
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.objects, so the order of Make calls
	/// sets the order in which each frame updates the objects.
	/// </summary>
	static GameObject Make (string name, float x, float y) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	// A label at viewport x, y (0 to 1); one that is also a button sits in world units, where its collider takes taps.
	static GameObject Label (string name, float x, float y, int fontSize) {
		GameObject go = Make(name, x, y);
		go.AddComponent<GUIText>().fontSize = fontSize;
		return go;
	}

	static button Button (GameObject go, GameObject target, string method, float w, float h) {
		// The button's taps and CanTap go through this collider's bounds; a size of 0 on z still
		// contains points with the same z.
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, 0);
		button b = go.AddComponent<button>();
		b.target = target;
		b.MethodToCall = method;
		return b;
	}

	/// <summary>
	/// The spawner and all count obstacles start at the same point. Rocks are worth 1 point and
	/// lives 0, and every obstacle moves at speed -4.
	/// </summary>
	static GameObject Pool (string name, float x, float y, float interval, int count, bool isLife) {
		GameObject spawner = Make(name, x, y);
		SpawnerBehaviour s = spawner.AddComponent<SpawnerBehaviour>();
		s.interval = interval;
		s.pool = new GameObject[count];
		for(int i = 0; i < count; i++) {
			GameObject o = Make(isLife ? "life" : "rock", x, y);
			o.AddComponent<BoxCollider2D>();
			ObstacleBehaviour ob = o.AddComponent<ObstacleBehaviour>();
			ob.speed = -4;
			ob.isLife = isLife;
			ob.ScoreValue = isLife ? 0 : 1;
			if(isLife) o.tag = "life";
			// The obstacle starts inactive so that the spawner will pick it. Deactivating it
			// clears enableSent, so OnEnable runs again once it is activated.
			o.SetActive(false);
			s.pool[i] = o;
		}
		return spawner;
	}

	// The scene, player first: its Update runs before the buttons' and the score keeper's in each frame.
	public static PlayerBehaviour Build () {
		GameObject player = Make("player", 0, -2.5f);
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>();
		PlayerBehaviour pb = player.AddComponent<PlayerBehaviour>();
		GameObject mesh = Make("mesh", 0, -2.5f);
		mesh.AddComponent<Animator>();
		pb.mesh = mesh.transform;
		pb.jumpForce = 8;
		pb.isLifeEnabled = true;
		pb.isDifEnabled = true;
		pb.maxdiflevel = 4;
		pb.diftime = 10;
		pb.difrate = 0.25f;
		pb.SpeedRateEditor = 1;
		pb.MudarCenario = true;
		pb.numeroJointPos2 = 3;
		pb._SkyPositionDay = new Vector3(0, 3, 0);
		pb._SkyPositionNoon = new Vector3(0, 1, 0);
		pb.cameradia = new Color(0.5f, 0.8f, 1);
		pb.cameranoite = new Color(0.05f, 0.05f, 0.2f);
		pb.camerapordosol = new Color(1, 0.6f, 0.3f);
		pb.lightNoon = new Color(1, 0.8f, 0.6f);
		pb._MainCamera = Make("camera", 0, 0);
		pb._MainCamera.tag = "MainCamera";
		// This replaces the z of 0 that Make set; Pixel reads only x and y, so the z does not
		// affect taps.
		pb._MainCamera.transform.position = new Vector3(0, 0, -10);
		pb._MainCamera.AddComponent<Camera>();
		pb._SunLight = Make("sun", 0, 5);
		pb._SunLight.AddComponent<Light>();
		pb._Sky = Make("sky", 0, 3);
		pb._Sky.AddComponent<SpriteRenderer>();
		pb._LensFlare = Make("lensflare", 4, 4);
		pb.skin = new GUISkin();
		pb.skin.button.fontSize = 24;
		pb.skin.label.fontSize = 24;
		// Rocks come every 2.5 s from a pool of 4, and a life comes every 7 s from a pool of 1,
		// both from x 12.
		pb.rockSpawner = Pool("rockspawner", 12, -2.5f, 2.5f, 4, false);
		pb.lifespawner = Pool("lifespawner", 12, -2.5f, 7, 1, true);
		// The ground is 40 wide with its top at y -3. The player's default box is 1 high and
		// centred at -2.5, so its bottom rests on the ground.
		Make("ground", 0, -3.5f).AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
		Make("score", 0, 0).AddComponent<ScoreController>();

		Label("title", 0.5f, 0.8f, 30).AddComponent<namebahaviour>();
		Label("deaths", 0.5f, 0.61f, 40).AddComponent<deathcount>();
		Label("scoreshow", 0.5f, 0.94f, 30).AddComponent<scoreShow>();
		// As a button, this label's position is in world units, at (0, 2).
		GameObject over = Label("gameoverscore", 0, 2, 20);
		over.AddComponent<gameOVerScore>();
		Button(over, player, "Reset", 8, 0.8f).OnLifeLoss = true;
		Label("highscore", 0.5f, 0.83f, 20).AddComponent<highscoreshow>();
		GameObject board = Label("leaderboard", -6.8f, -3, 20);
		board.AddComponent<leaderboardscript>();
		Button(board, player, "OpenLeaderboard", 4, 1.1f).OnLifeLoss = true;
		Button(Make("achievements", 6.8f, -3), player, "OpenConquistas", 4, 1.1f).OnLifeLoss = true;
		GameOverController phrases = Label("phrase", 0.5f, 0.89f, 20).AddComponent<GameOverController>();
		phrases.RandomMIN = 1;
		phrases.RandomMax = 7;
		phrases.frase1 = "Ouch!";
		phrases.frase2 = "Try again!";
		phrases.frase3 = "So close!";
		phrases.frase4 = "Mind the rocks!";
		phrases.frase5 = "Keep running!";
		phrases.specialZero = "Not a single rock?";
		phrases.specialHigh = "A new record!";

		pb.sign = Make("sign", 0, -3);
		// The sign box is 5 by 1.6 and centred at world (0, -3), which Pixel maps to screen pixel
		// (640, 144).
		Button(pb.sign, player, "StartGame", 5, 1.6f).OnIngameFalse = true;
		pb.muteButton = Make("mute", 7.65f, 4);
		pb.muteButton.AddComponent<Animator>();
		// The mute button is the only one that can be tapped both on the start screen and during a
		// run.
		button mute = Button(pb.muteButton, player, "Mute", 1.1f, 1.1f);
		mute.OnIngameFalse = true;
		mute.OnInGame = true;

		for(int i = 0; i < 2; i++) {
			// The two clouds start at (4, 3) and (-2, 4).
			CloudBehaviour cloud = Make("cloud", 4 - 6 * i, 3 + i).AddComponent<CloudBehaviour>();
			cloud.minspeed = -1;
			cloud.maxspeed = -0.5f;
		}
		return pb;
	}
}
