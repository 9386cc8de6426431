// Builds, as a scene load does, the objects a test needs through the engine stand-in, and drives
// frames and input. The main camera sits at x 0 and the HUD camera at x 100, one unit 100 pixels.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base for every test class: the constructor and Dispose both call Clear, so static game state is
/// reset before and after each test. Because that state is static and shared, the assembly
/// attribute above turns off parallel test runs.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest() { Clear(); }
	public void Dispose() { Clear(); }

	/// <summary>
	/// Puts back into a known state each static value the game code reads between runs: engine,
	/// saved prefs, random seed, platform, settings, score, donut counters and achievements.
	/// </summary>
	static void Clear()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		// A fixed seed makes random spawn choices repeat identically from run to run, so tests can
		// expect exact outcomes.
		UnityEngine.Random.seed = 3;
		Application.platform = RuntimePlatform.LinuxPlayer;
		GameSettings.rollon = GameSettings.usedContinue = false;
		GameSettings.character = null;
		ScoreManager.score = ScoreManager.coins = 0;
		DonutManager.glazed = DonutManager.gooey = DonutManager.elvis = DonutManager.rainbow = DonutManager.thrownDonuts = DonutManager.donutType = 0;
		DonutManager.specialDonut = false;
		AchievementManager.authenticated = false;
		AchievementManager.ResetAll();
	}

	/// <summary>
	/// Every made object gets a SpriteRenderer. SetParent comes before localPosition, so x and y
	/// are relative to the parent; with no parent they are world coordinates.
	/// </summary>
	public static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", Transform parent = null)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>
	/// Same as Make, plus a square BoxCollider2D whose side is size units.
	/// </summary>
	public static GameObject Box(string name, float x, float y, float size = 0.5f, string tag = "Untagged", Transform parent = null)
	{
		GameObject go = Make(name, x, y, tag, parent);
		go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
		return go;
	}

	/// <summary>
	/// Builds a 0.2-unit box at the origin, registers it through Engine.Template and adds T to the
	/// object that call returns, so the component sits on the template itself.
	/// </summary>
	public static T Template<T>(string name, string tag = "Untagged") where T : Component
	{
		return Engine.Template(Box(name, 0, 0, 0.2f, tag)).AddComponent<T>();
	}

	/// <summary>
	/// Orthographic size 3.2 is a half-height of 3.2 units; at 100 pixels per unit the view is 640
	/// pixels tall, matching the 320 centre used by ScreenOf. z -10 puts the camera in front of the
	/// sprites.
	/// </summary>
	public static Camera MainCamera()
	{
		GameObject go = Make("Main Camera", 0, 0, "MainCamera");
		go.transform.localPosition = new Vector3(0, 0, -10);
		Camera camera = go.AddComponent<Camera>();
		camera.orthographicSize = 3.2f;
		return camera;
	}

	/// <summary>
	/// Maps a world position to screen pixels centred at (568, 320). Objects at x 50 or more are
	/// treated as HUD objects and shifted back by 100. Example: Jump at (104, -2) gives (968, 120);
	/// a select box at (-1.5, 0) gives (418, 320).
	/// </summary>
	public static Vector2 ScreenOf(GameObject go)
	{
		Vector3 p = go.transform.position;
		return new Vector2(568 + 100 * (p.x >= 50 ? p.x - 100 : p.x), 320 + 100 * p.y);
	}

	/// <summary>
	/// Replaces the touch list with this single touch and then advances exactly one frame.
	/// </summary>
	public static void Finger(Vector2 at, TouchPhase phase, Vector2 delta = new Vector2())
	{
		Input.touches = new[] { new Touch { position = at, phase = phase, deltaPosition = delta } };
		Engine.Step();
	}

	// A finger held on the point for the frames given, then lifted on one more.
	public static void Hold(Vector2 at, int frames = 1)
	{
		// Example: frames 3 gives Began, Stationary, Stationary, then Ended, four frames in all.
		for (int i = 0; i < frames; i++) Finger(at, i == 0 ? TouchPhase.Began : TouchPhase.Stationary);
		Finger(at, TouchPhase.Ended);
	}

	public static void Hold(GameObject go, int frames = 1) { Hold(ScreenOf(go), frames); }

	/// <summary>
	/// Puts the button into this frame's pressed set and advances one frame.
	/// </summary>
	public static void Press(string button)
	{
		Input.buttonsDown.Add(button);
		Engine.Step();
	}

	/// <summary>
	/// Compares x and y to three decimal places; z is not checked.
	/// </summary>
	public static void Near(float x, float y, Vector3 v)
	{
		Assert.Equal(x, v.x, 3);
		Assert.Equal(y, v.y, 3);
	}

	/// <summary>
	/// Save and Saved go through DataSecurity with the same second argument, so a test can seed or
	/// read prefs in the stored form the game uses.
	/// </summary>
	public static void Save(string key, string value) { PlayerPrefs.SetString(key, DataSecurity.Encrypt(value, "314159")); }
	public static string Saved(string key) { return DataSecurity.Decrypt(PlayerPrefs.GetString(key), "314159"); }
}

// The core of the game scene, wired as the scene wires it; the spawners wait 1000 s unless a test
// says otherwise in its wiring.
public class Game
{
	/// <summary>
	/// Index order here matches selects, players, the corey to alien fields on the controller, and
	/// the skater argument of StartRun.
	/// </summary>
	public static readonly string[] Skaters = { "Corey", "Tina", "Punk", "Alien" };
	public GameController gameCont;
	public HUDScript hud;
	public Camera hudCam;
	public GameOver gameOver;
	public Continuescript continueButton;
	public TweetTap tweet;
	public DonutUI donutUI;
	public TouchToJump jump;
	public TouchToThrow toss;
	public CoinSpawnerV2 coins;
	public HazardSpawnerScript hazards;
	public PowerUpSpawnScript powerUps;
	public EnemySpawner enemies;
	public CopWarning copWarning;
	public GameObject[] selects = new GameObject[4], players = new GameObject[4], locks = new GameObject[3];
	public GameObject buyButton, closeButton, glazed, gooey, elvis, rainbow, hazard, cop;
	/// <summary>
	/// One Sprite instance is shared as the active sprite of both the jump and the throw buttons,
	/// so tests can check it by identity.
	/// </summary>
	public readonly Sprite pressed = new Sprite();

	/// <summary>
	/// Build runs inside the scene load, then the optional wire callback, so a test can override
	/// the defaults set here (such as the 1000 s spawn times) before the scene starts.
	/// </summary>
	public Game(Action<Game> wire = null)
	{
		Engine.LoadScene(() => { Build(); if (wire != null) wire(this); });
	}

	public GameObject Player { get { return gameCont.Player; } }
	/// <summary>
	/// Looks up the component on each access, so it follows whichever player the controller
	/// currently holds.
	/// </summary>
	public PlayerController Controller { get { return gameCont.Player.GetComponent<PlayerController>(); } }

	// From the title through the select screen until the run begins.
	public void StartRun(int skater = 0)
	{
		// Start press, 60 frames, a two-frame tap on the chosen select box, then 120 frames for
		// the run to begin.
		GameTest.Press("Start");
		Engine.Step(60);
		GameTest.Hold(selects[skater]);
		Engine.Step(120);
	}

	// Runs the player into a hazard, and on until the game over screen shows.
	public void Die()
	{
		// The clone appears at the player's position so it overlaps at once; SetGameObjects hands
		// it the player, controller and game-over objects before the 121 frames run.
		var instance = (GameObject)UnityEngine.Object.Instantiate(hazard, Player.transform.position, Quaternion.identity);
		instance.GetComponent<HazardScript>().SetGameObjects(Player, gameCont, gameOver);
		Engine.Step(121);
	}

	/// <summary>
	/// A donut template: the root moves left at 4 units per second, and its collider lives on a
	/// child tagged with the donut name, so contacts see that tag.
	/// </summary>
	GameObject Donut(string tag)
	{
		GameObject root = Engine.Template(new GameObject(tag + "Donut"));
		root.AddComponent<Rigidbody2D>().velocity = new Vector2(-4, 0);
		GameTest.Make(tag, 0, 0, tag, root.transform).AddComponent<CircleCollider2D>().radius = 0.1f;
		return root;
	}

	/// <summary>
	/// spawnMin and spawnMax both 1000 keep the spawner idle during a test unless wiring lowers
	/// them.
	/// </summary>
	T Spawner<T>(string name, float x) where T : SpawnScript
	{
		T spawner = GameTest.Make(name, x).AddComponent<T>();
		spawner.gameContScript = gameCont;
		spawner.spawnMin = spawner.spawnMax = 1000;
		return spawner;
	}

	void Build()
	{
		GameTest.MainCamera();
		// The HUD camera sits at x 100, which is why ScreenOf shifts positions of 50 and above.
		GameObject hudObject = GameTest.Make("HUD Camera", 100, 0, "HUDCamera");
		hudCam = hudObject.AddComponent<Camera>();
		hudCam.orthographicSize = 3.2f;
		hud = hudObject.AddComponent<HUDScript>();
		GameObject controller = GameTest.Make("GameController", 0, 0, "GameController");
		controller.AddComponent<AudioSource>();
		gameCont = controller.AddComponent<GameController>();
		GameContPlaySound sound = controller.AddComponent<GameContPlaySound>();
		sound.coinClip = new AudioClip();
		sound.hud = hud;
		gameCont.initialSpeed = 0.05f;
		gameCont.speedIncrease = 0.01f;
		gameCont.difficultyDistance = 5;
		gameCont.hudCam = hud;
		hud.gameCont = gameCont;
		hud.messages = new[] { Engine.Template(GameTest.Make("speedup")), Engine.Template(GameTest.Make("GooeyButter")) };
		foreach (GameObject message in hud.messages) message.AddComponent<UICleanUp>();
		// At (0, 2) under the main camera this button maps to screen (568, 520).
		gameCont.startButton = GameTest.Box("Start", 0, 2, 0.4f, "Start").AddComponent<StartGameButton>();
		GameObject donutObject = GameTest.Make("DonutUI", 104, 2.5f);
		donutUI = gameCont.donutUI = donutObject.AddComponent<DonutUI>();
		donutUI.Glazed = new Sprite();
		donutUI.GooeyButter = new Sprite();
		donutUI.FatElvis = new Sprite();
		donutUI.RainbowPony = new Sprite();

		// The buy menu is a plain parent; its buy and close buttons and all four select boxes
		// point at it as buyChar.
		GameObject buyMenu = new GameObject("BuyMenu");
		buyButton = GameTest.Box("BuyButton", -1, 1.5f, 0.3f, "Untagged", buyMenu.transform);
		UnlockCharacter unlock = buyButton.AddComponent<UnlockCharacter>();
		unlock.buyChar = buyMenu;
		unlock.gameCont = gameCont;
		unlock.hud = hud;
		closeButton = GameTest.Box("CloseButton", 1, 1.5f, 0.3f, "Untagged", buyMenu.transform);
		CloseBuyChar close = closeButton.AddComponent<CloseBuyChar>();
		close.buyChar = buyMenu;
		close.gameCont = gameCont;
		for (int i = 0; i < 3; i++) locks[i] = GameTest.Make("Lock" + i, 101, 0);
		foreach (GameObject icon in locks) icon.AddComponent<LockSpecific>();
		hud.lock1 = locks[0];
		hud.lock2 = locks[1];
		hud.lock3 = locks[2];

		// Game-over items sit on the HUD side: Continue at (98, -1) maps to screen (368, 220),
		// Tweet at (102, -1) to (768, 220).
		GameObject gameOverObject = GameTest.Make("GameOver", 100, 0);
		gameOverObject.AddComponent<AudioSource>();
		gameOver = hud.gameOver = gameOverObject.AddComponent<GameOver>();
		gameOver.customText = new GUIStyle();
		gameOver.alienFont = new GUIStyle();
		gameOver.gameOverClip = new AudioClip();
		gameOver.hudCam = hudCam;
		gameOver.hud = hud;
		gameOver.coin1 = GameTest.Make("Coin1", 100, 1).AddComponent<UILayoutHelper>();
		gameOver.coin2 = GameTest.Make("Coin2", 100, 1).AddComponent<UILayoutHelper>();
		gameOver.coin1.hudCam = gameOver.coin2.hudCam = hudCam;
		continueButton = gameOver.continueButton = GameTest.Box("Continue", 98, -1).AddComponent<Continuescript>();
		continueButton.gameCont = gameCont;
		continueButton.hudCam = hudCam;
		continueButton.hud = hud;
		continueButton.gameOver = gameOver;
		tweet = gameOver.tweetButton = GameTest.Box("Tweet", 102, -1).AddComponent<TweetTap>();
		tweet.hudCam = hudCam;
		tweet.gameOver = gameOver;
		tweet.hudCont = hud;

		glazed = Donut("Glazed");
		gooey = Donut("GooeyButter");
		elvis = Donut("FatElvis");
		rainbow = Donut("RainbowPony");
		GameObject[] specials = { glazed, gooey, elvis, rainbow };
		for (int i = 0; i < 4; i++)
		{
			// Select boxes land at x -1.5, -0.5, 0.5 and 1.5, that is screen x 418, 518, 618 and
			// 718 at y 320.
			selects[i] = GameTest.Box(Skaters[i] + "Select", -1.5f + i, 0);
			selects[i].AddComponent<Animator>();
			CharacterSelect select = selects[i].AddComponent<CharacterSelect>();
			select.buyChar = buyMenu;
			select.hud = hud;
			// All four players start inactive at the same spot (-3, 0.8).
			players[i] = GameTest.Make(Skaters[i], -3, 0.8f, "Player");
			players[i].SetActive(false);
			players[i].AddComponent<CircleCollider2D>().radius = 0.15f;
			players[i].AddComponent<Rigidbody2D>();
			players[i].AddComponent<Animator>();
			players[i].AddComponent<AudioSource>();
			PlayerController player = players[i].AddComponent<PlayerController>();
			player.gameCont = gameCont;
			player.gameOverGO = gameOver;
			player.donutUI = donutUI;
			player.defaultDonut = glazed;
			player.GooeyButter = gooey;
			player.FatElvis = elvis;
			player.RainbowPony = rainbow;
			// Each skater gets its own starting donut: Corey glazed, Tina gooey, Punk elvis, Alien
			// rainbow.
			player.currentDonut = specials[i];
			players[i].AddComponent<PlayerUserControl>();
			players[i].AddComponent<TouchMovePlayer>();
		}
		gameCont.corey = players[0];
		gameCont.tina = players[1];
		gameCont.punk = players[2];
		gameCont.alien = players[3];

		// Jump and throw are one-unit boxes on the HUD, right and left, mapping to screen (968,
		// 120) and (168, 120).
		jump = GameTest.Box("Jump", 104, -2, 1).AddComponent<TouchToJump>();
		toss = GameTest.Box("Toss", 96, -2, 1).AddComponent<TouchToThrow>();
		jump.gameCont = toss.gameCont = gameCont;
		jump.hudCam = toss.hudCam = hudCam;
		jump.activeSprite = toss.activeSprite = pressed;

		// The hazard template that both the spawner and Die clone.
		hazard = GameTest.Template<HazardScript>("SmallTrash", "Hazards").gameObject;
		hazard.layer = 11;
		hazards = gameCont.hazardSpawn = Spawner<HazardSpawnerScript>("HazardSpawner", 3);
		hazards.obj = new[] { hazard };
		hazards.gameOverScript = gameOver;
		coins = gameCont.coinSpawn = Spawner<CoinSpawnerV2>("CoinSpawner", 3);
		coins.gameCont = controller;
		coins.hudCam = hud;
		coins.obj = new[] { GameTest.Template<CoinScript>("Coin", "Coin").gameObject };
		// Coins spawn at y 0.8, the same height the players start at.
		coins.coinYPos = 0.8f;
		GameObject pattern = Engine.Template(new GameObject("CoinPattern"));
		// The coin pattern nests CoinPattern, Row, Coin; the same pattern is what the cop drops as
		// enemy.coin.
		Box("Coin", 0, 0, 0.2f, "Coin", GameTest.Make("Row", 0, 0, "Untagged", pattern.transform).transform).AddComponent<CoinScript>();
		coins.patterns = new[] { pattern };
		powerUps = gameCont.powerUpSpawn = Spawner<PowerUpSpawnScript>("PowerUpSpawner", -50);
		powerUps.hud = hud;
		powerUps.obj = new[] { GameTest.Template<PowerUpScript>("GooeyButterPowerUp").gameObject };
		// Uses the same string as the gooey donut's tag and the second HUD message's name.
		powerUps.obj[0].GetComponent<PowerUpScript>().donutName = "GooeyButter";
		copWarning = GameTest.Make("CopWarning", 95, 0).AddComponent<CopWarning>();
		copWarning.gameObject.AddComponent<AudioSource>();
		copWarning.siren = new AudioClip();
		cop = Engine.Template(new GameObject("Cop"));
		cop.tag = "Enemy";
		// The cop's hit box is a child at local y 0.3, 0.9 units square, tagged Enemy like its
		// root and carrying two particle systems.
		GameObject body = GameTest.Box("CopBody", 0, 0.3f, 0.9f, "Enemy", cop.transform);
		body.AddComponent<Animator>();
		body.AddComponent<AudioSource>();
		EnemyScript enemy = body.AddComponent<EnemyScript>();
		enemy.enemyGain = 0.02f;
		enemy.particles = GameTest.Make("Particles", 0, 0, "Untagged", body.transform).AddComponent<ParticleSystem>();
		enemy.rainbow = GameTest.Make("Rainbow", 0, 0, "Untagged", body.transform).AddComponent<ParticleSystem>();
		enemy.coin = pattern;
		enemies = gameCont.enemySpawn = Spawner<EnemySpawner>("EnemySpawner", -4);
		enemies.gameOver = gameOver;
		enemies.hud = hud;
		enemies.hazardSpawner = hazards;
		enemies.copwarn = copWarning;
		enemies.obj = new[] { cop };
		GameTest.Make("ScoreBar", 97, 2.8f).AddComponent<ShowOnGameStart>().gameCont = gameCont;
	}

	/// <summary>
	/// Lets Build call Box unqualified; every argument is required and passed straight to
	/// GameTest.Box.
	/// </summary>
	static GameObject Box(string name, float x, float y, float size, string tag, Transform parent)
	{
		return GameTest.Box(name, x, y, size, tag, parent);
	}
}
