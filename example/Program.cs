/*
 * The start. It plays the engine's part: it loads level 0 and builds each level the game asks for
 * (0 splash, 1 start screen, 2 game, 3 credits) anew from the game's own classes, wired as the
 * scenes wire them, with blank placeholder sprites, clips and fonts; reads
 * the player's input from standard input, one command a line; steps 60 frames a second; and prints
 * what the engine logs as it comes and, after each command, the GUI text of the last frame and the
 * skater's place and donuts, each when it changed. Commands: wait N, touch X Y N, drag DY N,
 * key NAME, click X Y, pause, resume.
 */
using System;
using UnityEngine;

public static class Program {
	
	/// <summary>
	/// The one empty sprite that Sprite() gives every renderer built here. It also serves as the
	/// start, normal and glazed sprite, so a change to it shows on all of them.
	/// </summary>
	static readonly Sprite blank = new Sprite { name = "blank" };
	/// <summary>
	/// Every audio clip field set below gets this one clip: coin, siren, jump, music and the rest.
	/// </summary>
	static readonly AudioClip silence = new AudioClip { name = "silence" };
	
	public static void Main() {
		// The screen is 1136 by 640. The drag start and the lock layout below depend on these
		// numbers: drag starts at (284, 320), and the locks divide by 1136.
		Screen.width = 1136;
		Screen.height = 640;
		// Level 0 is built before any input is read, so the splash countdown starts counting with
		// the first command that steps frames.
		Load(0);
		// Both start empty, so the first print happens only once the text is not empty. Leaving
		// the game scene makes Skater() return "" again, which prints a bare "Skater: ".
		string lastGui = "", lastSkater = "";
		string line;
		while((line = Console.ReadLine()) != null) {
			// Repeated spaces give no empty words, and a blank line is skipped without being
			// echoed. A missing or non-numeric argument later throws, and nothing catches it, so
			// Main ends.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) {
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			switch(words[0]) {
			case "wait":
				// The count is parsed again on every pass, and "wait 0" steps no frame at all.
				for(int i = 0; i < int.Parse(words[1]); i++) Frame();
				break;
			case "touch":
				Vector2 at = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
				// The finger is held for N frames, Began first and then Stationary, and one Ended
				// frame always follows. For example, "touch 100 200 3" gives Began, Stationary,
				// Stationary, Ended, which is four frames, while N = 0 gives only the Ended frame.
				for(int i = 0; i < int.Parse(words[3]); i++) Frame(new Touch { position = at, phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
				Frame(new Touch { position = at, phase = TouchPhase.Ended });
				break;
			case "drag":
				// Integer division puts the finger at (284, 320). Each frame moves it by DY before
				// it is reported as Moved with that delta. "drag 10 3" reports y 330, 340 and 350,
				// then Ended at 350 with no delta.
				Vector2 finger = new Vector2(Screen.width / 4, Screen.height / 2);
				Vector2 delta = new Vector2(0, float.Parse(words[1]));
				for(int i = 0; i < int.Parse(words[2]); i++) {
					finger += delta;
					Frame(new Touch { position = finger, deltaPosition = delta, phase = TouchPhase.Moved });
				}
				Frame(new Touch { position = finger, phase = TouchPhase.Ended });
				break;
			case "key":
				KeyCode key;
				// A name that parses as a KeyCode goes into keysDown, and anything else counts as
				// a button name. Enum.TryParse also accepts a number, so "key 32" is taken as a
				// key code. Case must match.
				if(Enum.TryParse(words[1], out key)) Input.keysDown.Add(key);
				else Input.buttonsDown.Add(words[1]);
				Frame();
				break;
			case "click":
				// The click is stored before the frame is stepped, so that frame sees it.
				Engine.click = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
				Frame();
				break;
			case "pause":
				// Pause and resume step no frame, so the GUI check below still compares the last
				// frame drawn.
				Engine.Pause(true);
				break;
			case "resume":
				Engine.Pause(false);
				break;
			default:
				// An unknown word prints this help, and the GUI and skater checks still run
				// afterwards.
				Console.WriteLine("commands: wait N, touch X Y N, drag DY N, key NAME, click X Y, pause, resume");
				break;
			}
			// The labels drawn in the last frame are joined into one line. It is printed only when
			// it differs from what was printed last.
			string gui = string.Join(" | ", GUI.drawn);
			if(gui != lastGui) {
				Console.WriteLine("GUI: " + gui);
				lastGui = gui;
			}
			string skater = Skater();
			if(skater != lastSkater) {
				Console.WriteLine("Skater: " + skater);
				lastSkater = skater;
			}
		}
	}
	
	// What a player would see of the skater on the screen.
	static string Skater() {
		// The controller is looked up by tag on every call. The splash, start and credits scenes
		// build none, so they give "".
		GameObject controller = GameObject.FindGameObjectWithTag("GameController");
		GameController gameCont = controller ? controller.GetComponent<GameController>() : null;
		// Before a skater is chosen, Player is unset and nothing is reported.
		if(!gameCont || !gameCont.Player) {
			return "";
		}
		PlayerController player = gameCont.Player.GetComponent<PlayerController>();
		Vector3 at = gameCont.Player.transform.position;
		// x is shown to one decimal and y to two, so x 12.345 and y 0.8 print as "12.3" and
		// "0.80". The donut counts are static, so they carry over across scene loads.
		return gameCont.Player.name + " at x " + at.x.ToString("0.0") + " y " + at.y.ToString("0.00") + (player.isJumping ? " jumping" : "") + (player.isDead ? " down" : "")
			+ "; donuts: " + DonutManager.glazed + " glazed, " + DonutManager.gooey + " gooey, " + DonutManager.elvis + " elvis, " + DonutManager.rainbow + " rainbow; thrown " + DonutManager.thrownDonuts;
	}
	
	// One frame; the level it asks for is built anew (saves and static settings stay).
	static void Frame(params Touch[] touches) {
		// The array replaces the last frame's touches. Frame() with no arguments gives an empty
		// array, so no finger is down.
		Input.touches = touches;
		Engine.Step();
		// The request is read after the step, so a level asked for during this frame is built
		// before the next one.
		int level = Application.requestedLevel;
		// Only 0 to 3 are built, and any other value is ignored.
		if(level >= 0 && level < levels.Length) {
			Engine.Reset();
			Load(level);
		}
		// The request is cleared on every frame, used or not, so it is acted on once and a bad
		// level number is simply dropped.
		Application.requestedLevel = -1;
	}
	
	// The scenes by level: 0 splash, 1 start screen, 2 game, 3 credits.
	static readonly Action[] levels = { BuildSplash, BuildStartScreen, BuildGameScene, BuildCredits };
	
	static void Load(int level) {
		Console.WriteLine("Level " + level + " loaded");
		// There is no range check here: Main passes 0, and Frame checks the range before calling.
		Engine.LoadScene(levels[level]);
	}
	
	/// <summary>
	/// The position is local, so x and y are relative to the parent when one is given. z is always
	/// 0, which is why the cameras set their position again afterwards.
	/// </summary>
	static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}
	
	/// <summary>
	/// With shown false the renderer is added but disabled, for parts that appear later, such as
	/// the buy menu and the score bar.
	/// </summary>
	static SpriteRenderer Sprite(GameObject go, bool shown = true) {
		SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
		sprite.sprite = blank;
		sprite.enabled = shown;
		return sprite;
	}
	
	static BoxCollider2D Box(GameObject go, float width, float height) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}
	
	static CircleCollider2D Circle(GameObject go, float radius) {
		CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
		circle.radius = radius;
		return circle;
	}
	
	/// <summary>
	/// Templates are handed to the spawners and the HUD as the things they copy, rather than placed
	/// in the scene as they are.
	/// </summary>
	static GameObject Template(string name) {
		return Engine.Template(new GameObject(name));
	}
	
	// A coin: a circle the player runs into.
	static GameObject Coin(string name, float x, float y, Transform parent) {
		// With no parent the coin becomes a template and x and y are not used. Otherwise it is
		// placed as a child.
		GameObject coin = parent == null ? Template(name) : Make(name, x, y, parent);
		Sprite(coin);
		Circle(coin, 0.08f);
		coin.AddComponent<CoinScript>();
		return coin;
	}
	
	// A coin pattern: rows of coins under one root.
	static GameObject CoinPattern(string name) {
		GameObject pattern = Template(name);
		// This makes 2 rows of 3 coins, six in all, at x 0, 0.3 and 0.6 and at y 0 and 0.25 under
		// the root.
		for(int row = 0; row < 2; row++) {
			GameObject rowObject = Make("Row" + row, 0, row * 0.25f, pattern.transform);
			for(int i = 0; i < 3; i++) Coin("Coin", i * 0.3f, 0, rowObject.transform);
		}
		return pattern;
	}
	
	// A donut thrown back at the cops: a root flying left with a tagged collider below it.
	static GameObject Donut(string tag) {
		// The root, for example "GlazedDonut", carries the velocity. Its child, named and tagged
		// "Glazed", carries the sprite and the collider.
		GameObject donut = Template(tag + "Donut");
		donut.AddComponent<Rigidbody2D>().velocity = new Vector2(-4, 0);
		GameObject body = Make(tag, 0, 0, donut.transform, tag);
		Sprite(body);
		Circle(body, 0.1f);
		return donut;
	}
	
	/// <summary>
	/// Every hazard is a box 0.2 high on layer 11, tagged "Hazards" unless another tag is given.
	/// The script flag decides whether it gets a HazardScript.
	/// </summary>
	static GameObject Hazard(string name, float width, bool script, string tag = "Hazards") {
		GameObject hazard = Template(name);
		hazard.tag = tag;
		hazard.layer = 11;
		Sprite(hazard);
		Box(hazard, width, 0.2f);
		if(script) hazard.AddComponent<HazardScript>();
		return hazard;
	}
	
	static GameObject Scenery(string name) {
		GameObject scenery = Template(name);
		// BackgroundMovement adds speed × speedFactor to x every frame. At a speed of 0.05 this
		// scenery moves 0.01 a frame, while the grass, with factor 1, moves 0.05.
		scenery.AddComponent<BackgroundMovement>().speedFactor = 0.2f;
		Sprite(Make("Front", 0, 0, scenery.transform));
		return scenery;
	}
	
	// Level 0, the splash: on to the start screen after two seconds.
	static void BuildSplash() {
		GameObject splash = Make("Splash", 0, 0);
		Sprite(splash);
		// Two seconds at 60 frames a second is about 120 frames of "wait" before level 1 is
		// requested.
		CountdownToNextScene countdown = splash.AddComponent<CountdownToNextScene>();
		countdown.scene = 1;
		countdown.time = 2;
	}
	
	// Level 1, the start screen: its GUI buttons.
	static void BuildStartScreen() {
		GameObject screen = Make("StartScreen", 0, 0);
		// Both GUI scripts get fresh default styles.
		screen.AddComponent<StartScript>().customText = new GUIStyle();
		screen.AddComponent<JumpButton>().customButton = new GUIStyle();
	}
	
	// Level 3, the credits: one world unit a pixel, the back button kept in the upper left corner,
	// a profile button for each placeholder handle, and the ornaments.
	static void BuildCredits() {
		GameObject cameraObject = Make("Main Camera", 0, 0, null, "MainCamera");
		// The camera goes back to z -10, which Make cannot set.
		cameraObject.transform.localPosition = new Vector3(0, 0, -10);
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<OrthographicSetup>();
		GameObject backdrop = Make("Backdrop", 0, 0);
		Sprite(backdrop);
		backdrop.AddComponent<TintBG>();
		GameObject back = Make("BackButton", 0, 0);
		Sprite(back);
		Box(back, 120, 60);
		back.AddComponent<CreditsBack>();
		ScreenPlacement placement = back.AddComponent<ScreenPlacement>();
		placement.position = ScreenPosition.UpperLeft;
		// The offset is in pixels from the upper-left corner. Since one world unit is one pixel
		// here, the 120 by 60 box is 120 by 60 pixels.
		placement.pixelOffset = new Vector2(80, 50);
		string[] handles = { "placeholder_dev", "placeholder_art" };
		for(int i = 0; i < 2; i++) {
			// The two profiles sit at x -200 and 200, at y -50.
			GameObject profile = Make(handles[i], -200 + 400 * i, -50);
			Sprite(profile);
			Box(profile, 240, 80);
			profile.AddComponent<OpenTwitterHandle>();
		}
		GameObject ufo = Make("Ufo", 350, 180);
		Sprite(ufo);
		ufo.AddComponent<UfoFloat>();
		GameObject stars = Make("Stars", -350, 180);
		Sprite(stars);
		stars.AddComponent<UpAndDown>();
		GameObject skateBy = Make("SkateBy", -600, -220);
		GameObject corey = Make("Corey", 0, 0, skateBy.transform);
		Sprite(corey);
		corey.AddComponent<Animator>();
		// The skater is a child of SkateBy, and its script is also given that parent's transform.
		corey.AddComponent<CoreySkateBy>().parent = skateBy.transform;
		GameObject sparkles = Make("Sparkles", 0, 200);
		sparkles.AddComponent<Renderer>();
		sparkles.AddComponent<ParticleSystem>();
		sparkles.AddComponent<UIParticles>();
	}
	
	static void BuildGameScene() {
		// One style is shared by the HUD and the game over texts.
		GUIStyle text = new GUIStyle();
		
		// The cop spawner keeps behind the player; the main camera and the spawners ahead ride on it.
		GameObject follower = Make("EnemySpawner", -1.5f, 0);
		GameObject mainCamera = Make("Main Camera", 2.5f, 1.2f, follower.transform, "MainCamera");
		mainCamera.transform.localPosition = new Vector3(2.5f, 1.2f, -10);
		mainCamera.AddComponent<Camera>().orthographicSize = 1.6f;
		
		// The HUD sits at x 100, well off the street. By the orthographic rule, a half height of
		// 3.2 on a 1136 by 640 screen gives a half width of 5.68, so the HUD spans x 94.32 to
		// 105.68, and the buttons below at 98.32 to 104.68 fall inside it.
		GameObject hudObject = Make("HUD Camera", 100, 0, null, "HUDCamera");
		hudObject.transform.localPosition = new Vector3(100, 0, -10);
		Camera hudCam = hudObject.AddComponent<Camera>();
		hudCam.orthographicSize = 3.2f;
		HUDScript hud = hudObject.AddComponent<HUDScript>();
		
		GameObject controllerObject = Make("GameController", 0, 0, null, "GameController");
		controllerObject.AddComponent<AudioSource>();
		// HUDScript.Start subscribes to StartTheGame and reads the saved coins through gameCont.
		// The links set below must therefore be in place before the scripts start.
		GameController gameCont = controllerObject.AddComponent<GameController>();
		GameContPlaySound sound = controllerObject.AddComponent<GameContPlaySound>();
		sound.coinClip = silence;
		sound.hud = hud;
		gameCont.initialSpeed = 0.05f;
		gameCont.speedIncrease = 0.01f;
		gameCont.difficultyDistance = 5;
		gameCont.hudCam = hud;
		hud.gameCont = gameCont;
		hud.customText = text;
		
		// Title: the start button, the title parts, the credits button and the select sign.
		GameObject start = Make("StartButton", 1, 1.2f, null, "Start");
		Sprite(start);
		Box(start, 1, 0.4f);
		gameCont.startButton = start.AddComponent<StartGameButton>();
		ToggleImage toggle = start.AddComponent<ToggleImage>();
		toggle.startSprite = blank;
		// This "pressed" sprite is also the active sprite of the jump and throw buttons.
		toggle.tappedSprite = new Sprite { name = "pressed" };
		start.AddComponent<TitleScreenMove>();
		foreach(string part in new[] { "title", "titleStreet" }) {
			// The title goes at y 2.2 and the street part at y 0.3.
			GameObject title = Make(part, 1, part == "title" ? 2.2f : 0.3f);
			Sprite(title);
			title.AddComponent<TitleScreenMove>();
		}
		GameObject credits = Make("CreditsButton", 3, 2.6f);
		Sprite(credits);
		Box(credits, 0.6f, 0.3f);
		credits.AddComponent<CreditsScreen>();
		credits.AddComponent<TitleScreenMove>();
		GameObject selectSign = Make("SelectASkater", 1, 2.0f);
		Sprite(selectSign);
		selectSign.AddComponent<SelectASkater>();
		
		// The buy menu, hidden until a locked skater is touched.
		GameObject buyMenu = Make("BuyMenu", 0, 0);
		// Every part of the buy menu begins with its renderer disabled.
		Sprite(Make("Panel", 1, 1.9f, buyMenu.transform), false);
		GameObject buyButton = Make("BuyButton", 0.6f, 1.9f, buyMenu.transform);
		Sprite(buyButton, false);
		Box(buyButton, 0.6f, 0.3f);
		UnlockCharacter unlock = buyButton.AddComponent<UnlockCharacter>();
		unlock.buyChar = buyMenu;
		unlock.gameCont = gameCont;
		unlock.hud = hud;
		GameObject closeButton = Make("CloseButton", 1.6f, 1.9f, buyMenu.transform);
		Sprite(closeButton, false);
		Box(closeButton, 0.6f, 0.3f);
		CloseBuyChar close = closeButton.AddComponent<CloseBuyChar>();
		close.buyChar = buyMenu;
		close.gameCont = gameCont;
		
		// The skaters to choose from, and the lock icons the HUD shows over the locked ones.
		string[] skaters = { "Corey", "Tina", "Punk", "Alien" };
		GameObject[] locks = new GameObject[4];
		for(int i = 0; i < 4; i++) {
			// The skaters are laid out at x -0.5, 0.5, 1.5 and 2.5, all at y 0.8.
			GameObject select = Make(skaters[i] + "Select", -0.5f + i, 0.8f);
			Sprite(select);
			Box(select, 0.5f, 0.8f);
			select.AddComponent<Animator>();
			CharacterSelect characterSelect = select.AddComponent<CharacterSelect>();
			characterSelect.buyChar = buyMenu;
			characterSelect.hud = hud;
			locks[i] = Make(skaters[i] + "Lock", 0, 0);
			Sprite(locks[i]);
			locks[i].AddComponent<LockSpecific>();
			UILayoutHelper layout = locks[i].AddComponent<UILayoutHelper>();
			layout.hudCam = hudCam;
			// The locks are placed as a fraction of the screen width, 200 px apart: i = 0 gives
			// 268 / 1136 ≈ 0.236, and i = 3 gives 868 / 1136 ≈ 0.764.
			layout.xMultiplier = (268 + 200 * i) / 1136f;
			layout.yMultiplier = 0.5f;
		}
		// The order is reversed to match HUDScript, where lock1 goes with the alien, lock2 with
		// the punk and lock3 with Tina. Corey's lock, at index 0, is not handed to the HUD, which
		// shows and hides only these three.
		hud.lock1 = locks[3];
		hud.lock2 = locks[2];
		hud.lock3 = locks[1];
		
		// Donuts, and the HUD's donut display.
		GameObject glazed = Donut("Glazed"), gooey = Donut("GooeyButter"), elvis = Donut("FatElvis"), rainbow = Donut("RainbowPony");
		// At x 105 and y 2.6 the display sits near the top right of the HUD's view.
		GameObject donutObject = Make("DonutUI", 105, 2.6f);
		Sprite(donutObject);
		DonutUI donutUI = donutObject.AddComponent<DonutUI>();
		// Only glazed uses the blank sprite. The other three have their own names, so a swap can
		// be seen in the sprite's name.
		donutUI.Glazed = blank;
		donutUI.GooeyButter = new Sprite { name = "gooey" };
		donutUI.FatElvis = new Sprite { name = "elvis" };
		donutUI.RainbowPony = new Sprite { name = "rainbow" };
		gameCont.donutUI = donutUI;
		
		// The game over screen, its buttons and its coins.
		GameObject gameOverObject = Make("GameOver", 100, 0);
		gameOverObject.AddComponent<AudioSource>();
		GameOver gameOver = gameOverObject.AddComponent<GameOver>();
		gameOver.customText = text;
		gameOver.alienFont = text;
		gameOver.gameOverClip = silence;
		gameOver.coinClip = silence;
		gameOver.hudCam = hudCam;
		gameOver.hud = hud;
		// The chained assignment sets all four x values to 0.3.
		gameOver.x = gameOver.x3 = gameOver.bestScoreX = gameOver.totalCoinsX = 0.3f;
		gameOver.y = 0.3f;
		gameOver.y3 = 0.4f;
		gameOver.bestScoreY = 0.5f;
		gameOver.totalCoinsY = 0.6f;
		gameOver.w = gameOver.w3 = 0.4f;
		gameOver.h = gameOver.h3 = 0.1f;
		hud.gameOver = gameOver;
		GameObject banner = Make("Banner", 0, 1.5f, gameOverObject.transform);
		Sprite(banner);
		banner.AddComponent<GameOverBar>();
		GameObject home = Make("HomeButton", 0, 0, gameOverObject.transform);
		Sprite(home);
		Box(home, 1, 1);
		HomeButton homeButton = home.AddComponent<HomeButton>();
		homeButton.hudCam = hudCam;
		homeButton.gameOver = gameOver;
		homeButton.x = 80;
		homeButton.y = 300;
		UILayoutHelper[] coinIcons = new UILayoutHelper[2];
		for(int i = 0; i < 2; i++) {
			GameObject coinIcon = Make("GameOverCoin" + i, 0, 0);
			Sprite(coinIcon);
			coinIcons[i] = coinIcon.AddComponent<UILayoutHelper>();
			coinIcons[i].hudCam = hudCam;
			coinIcons[i].xMultiplier = 0.25f;
			// The two coin icons get y multipliers of 0.6 and 0.4.
			coinIcons[i].yMultiplier = 0.6f - 0.2f * i;
		}
		gameOver.coin1 = coinIcons[0];
		gameOver.coin2 = coinIcons[1];
		// Continue and tweet sit 1.68 either side of the HUD centre at x 100.
		GameObject continueObject = Make("ContinueButton", 98.32f, -1.2f);
		Sprite(continueObject);
		Box(continueObject, 1.2f, 0.6f);
		Continuescript continueButton = continueObject.AddComponent<Continuescript>();
		continueButton.gameCont = gameCont;
		continueButton.hudCam = hudCam;
		continueButton.hud = hud;
		continueButton.gameOver = gameOver;
		gameOver.continueButton = continueButton;
		GameObject tweetObject = Make("TweetButton", 101.68f, -1.2f);
		Sprite(tweetObject);
		Box(tweetObject, 1.2f, 0.6f);
		TweetTap tweet = tweetObject.AddComponent<TweetTap>();
		tweet.hudCam = hudCam;
		tweet.gameOver = gameOver;
		tweet.hudCont = hud;
		gameOver.tweetButton = tweet;
		
		// The players, one activated when the game starts.
		GameObject[] specials = { glazed, gooey, elvis, rainbow };
		GameObject[] players = new GameObject[4];
		for(int i = 0; i < 4; i++) {
			players[i] = Make(skaters[i], 0, 0.8f, null, "Player");
			// All four are tagged "Player" and start inactive. The name Skater() prints is one of
			// these four.
			players[i].SetActive(false);
			Sprite(players[i]);
			Circle(players[i], 0.15f);
			players[i].AddComponent<Rigidbody2D>();
			players[i].AddComponent<Animator>();
			players[i].AddComponent<AudioSource>();
			PlayerController player = players[i].AddComponent<PlayerController>();
			player.gameCont = gameCont;
			player.gameOverGO = gameOver;
			player.donutUI = donutUI;
			player.jumpLength = 0.01f;
			player.defaultDonut = glazed;
			player.GooeyButter = gooey;
			player.FatElvis = elvis;
			player.RainbowPony = rainbow;
			player.currentDonut = specials[i];
			// All five clips get the same silent clip.
			player.jumpClip = player.fallClip = player.throwClip = player.spinOutClip = player.skidClip = silence;
			players[i].AddComponent<PlayerUserControl>();
			players[i].AddComponent<TouchMovePlayer>();
		}
		gameCont.corey = players[0];
		gameCont.tina = players[1];
		gameCont.punk = players[2];
		gameCont.alien = players[3];
		
		// The HUD's buttons, shown when the game starts.
		GameObject jumpObject = Make("JumpButton", 104.68f, -2.2f);
		Sprite(jumpObject);
		Box(jumpObject, 1.6f, 1.6f);
		TouchToJump jump = jumpObject.AddComponent<TouchToJump>();
		jump.normalSprite = blank;
		jump.activeSprite = toggle.tappedSprite;
		jump.hudCam = hudCam;
		jump.gameCont = gameCont;
		GameObject throwObject = Make("ThrowButton", 102.82f, -2.2f);
		Sprite(throwObject);
		Box(throwObject, 1.6f, 1.6f);
		TouchToThrow toss = throwObject.AddComponent<TouchToThrow>();
		toss.normalSprite = blank;
		toss.activeSprite = toggle.tappedSprite;
		toss.hudCam = hudCam;
		toss.gameCont = gameCont;
		GameObject scoreBar = Make("ScoreBar", 97, 2.8f);
		Sprite(scoreBar, false);
		// The score bar's renderer starts disabled and is left for ShowOnGameStart to handle.
		scoreBar.AddComponent<ShowOnGameStart>().gameCont = gameCont;
		
		// The HUD's messages: the speed-up sign and one for each donut picked up.
		GameObject[] messages = new GameObject[5];
		// displayMessage finds templates by exact name, so these strings must match what the game
		// asks for. Each copy appears at the template's own position, (100, 1.5).
		string[] messageNames = { "speedup", "Glazed", "GooeyButter", "FatElvis", "RainbowPony" };
		for(int i = 0; i < 5; i++) {
			messages[i] = Template(messageNames[i]);
			messages[i].transform.localPosition = new Vector3(100, 1.5f, 0);
			Sprite(messages[i]);
			messages[i].AddComponent<UICleanUp>();
		}
		hud.messages = messages;
		
		// The spawners and what they spawn.
		GameObject coinSpawner = Make("CoinSpawner", 5.7f, 0, follower.transform);
		CoinSpawnerV2 coins = coinSpawner.AddComponent<CoinSpawnerV2>();
		coins.gameContScript = gameCont;
		// CoinScript looks up GameContPlaySound on the game object it is given, and this
		// controller object carries one.
		coins.gameCont = controllerObject;
		coins.hudCam = hud;
		// A single coin template is built, with no parent.
		coins.obj = new[] { Coin("Coin", 0, 0, null) };
		coins.patterns = new[] { CoinPattern("CoinPattern") };
		coins.minCoin = 3;
		coins.maxCoin = 6;
		coins.coinYPos = 0.8f;
		coins.coinPatternYPos = 0.9f;
		coins.spawnMin = 1.5f;
		coins.spawnMax = 3;
		gameCont.coinSpawn = coins;
		
		GameObject hazardSpawner = Make("HazardSpawner", 6.2f, 0, follower.transform);
		HazardSpawnerScript hazards = hazardSpawner.AddComponent<HazardSpawnerScript>();
		hazards.gameContScript = gameCont;
		hazards.gameOverScript = gameOver;
		hazards.obj = new[] { Hazard("SmallTrash", 0.2f, true), Hazard("SmallOil", 0.3f, false), Hazard("LargeDumpster", 0.5f, true), Hazard("LargePaint", 0.4f, false, "Paint") };
		// The paint hazard, the only one tagged "Paint", gets a circle of radius 0.2 on top of its
		// 0.4 by 0.2 box.
		hazards.obj[3].AddComponent<CircleCollider2D>().radius = 0.2f;
		hazards.spawnMin = 2;
		hazards.spawnMax = 4;
		gameCont.hazardSpawn = hazards;
		
		GameObject powerUpSpawner = Make("PowerUpSpawner", 6.5f, 0, follower.transform);
		PowerUpSpawnScript powerUps = powerUpSpawner.AddComponent<PowerUpSpawnScript>();
		powerUps.gameContScript = gameCont;
		powerUps.hud = hud;
		powerUps.minSpawnPos = 0.7f;
		powerUps.maxSpawnPos = 1.0f;
		powerUps.spawnMin = 5;
		powerUps.spawnMax = 9;
		powerUps.obj = new GameObject[3];
		// The loop runs i = 1 to 3, which reads messageNames[2] to [4], GooeyButter, FatElvis and
		// RainbowPony, and fills obj[0] to [2]. There is no glazed power-up. Each donutName
		// matches a name that DonutUI.CurrentDonut knows.
		for(int i = 1; i < 4; i++) {
			GameObject powerUp = Template(messageNames[i + 1] + "PowerUp");
			Sprite(powerUp);
			Circle(powerUp, 0.1f);
			powerUp.AddComponent<PowerUpScript>().donutName = messageNames[i + 1];
			powerUps.obj[i - 1] = powerUp;
		}
		gameCont.powerUpSpawn = powerUps;
		
		GameObject warning = Make("CopWarning", 95, -0.5f);
		Sprite(warning);
		warning.AddComponent<AudioSource>();
		CopWarning copWarning = warning.AddComponent<CopWarning>();
		copWarning.siren = silence;
		GameObject cop = Template("Cop");
		cop.tag = "Enemy";
		// The root and the body are both tagged "Enemy". The script, sound and particles sit on
		// the body.
		GameObject copBody = Make("CopBody", 0, 0.3f, cop.transform, "Enemy");
		Sprite(copBody);
		Box(copBody, 0.3f, 0.9f);
		copBody.AddComponent<Animator>();
		copBody.AddComponent<AudioSource>();
		EnemyScript enemy = copBody.AddComponent<EnemyScript>();
		enemy.enemyGain = 0.005f;
		enemy.skidClip = silence;
		// A cop drops a six-coin pattern, built as its own template.
		enemy.coin = CoinPattern("CoinDrop");
		GameObject particles = Make("Particles", 0, 0, copBody.transform);
		particles.AddComponent<Renderer>();
		enemy.particles = particles.AddComponent<ParticleSystem>();
		GameObject rainbowTrail = Make("Rainbow", 0, 0, copBody.transform);
		rainbowTrail.AddComponent<Renderer>();
		enemy.rainbow = rainbowTrail.AddComponent<ParticleSystem>();
		// The cop spawner sits on the follower itself, with no offset.
		EnemySpawner enemies = follower.AddComponent<EnemySpawner>();
		enemies.gameContScript = gameCont;
		enemies.gameOver = gameOver;
		enemies.hud = hud;
		enemies.hazardSpawner = hazards;
		enemies.copwarn = copWarning;
		enemies.obj = new[] { cop };
		enemies.spawnMin = 4;
		enemies.spawnMax = 7;
		gameCont.enemySpawn = enemies;
		
		// Scenery: the grass strip along the street, the street's buildings and parks, and the clouds.
		GameObject grass = Make("Grass", 1, 0.2f);
		Sprite(grass);
		// With factor 1 the grass moves at the full level speed.
		grass.AddComponent<BackgroundMovement>().speedFactor = 1;
		grass.AddComponent<GrassGetGameCont>().gameCont = gameCont;
		GameObject street = Make("BuildingSpawner", 0, 0);
		BuildingSpawner buildings = street.AddComponent<BuildingSpawner>();
		buildings.gameCont = gameCont;
		buildings.noSkating = Scenery("noSkating");
		buildings.signPos = new Vector3(-2, 1.5f, 0);
		buildings.buildingList = new System.Collections.Generic.List<GameObject>();
		// Eight building templates are built, equal to maxBuildings.
		foreach(string building in new[] { "small1", "normal1", "tall1", "wide1", "big1", "huge1", "schlafly", "orbit" }) buildings.buildingList.Add(Scenery(building));
		buildings.parkList = new System.Collections.Generic.List<GameObject> { Scenery("busstop"), Scenery("dino"), Scenery("fountain") };
		buildings.streetMisc = new[] { Scenery("hydrant"), Scenery("lamp") };
		buildings.smallBuildingWidth = buildings.normalBuildingWidth = buildings.wideBuildingWidth = 1.5f;
		buildings.tallBuildingWidth = buildings.tallWideBuildingWidth = buildings.mediumTallWideBuildingWidth = 2;
		buildings.customBuildingWidth = buildings.customBuildingWidth2 = 2.5f;
		buildings.parkWidth = 2;
		buildings.buildingMargin = 0.1f;
		buildings.buildingY = 1.9f;
		buildings.parkY = buildings.parkBusStopY = buildings.parkDinoY = 1.6f;
		buildings.hydrantY = buildings.lampY = 1.1f;
		buildings.currentX = -3;
		buildings.parkChance = 20;
		buildings.streetMiscChance = 30;
		buildings.maxBuildings = 8;
		
		GameObject clouds = Make("CloudSpawner", 6.5f, 0, follower.transform);
		CloudSpawner cloudSpawner = clouds.AddComponent<CloudSpawner>();
		cloudSpawner.gameContScript = gameCont;
		GameObject cloud = Template("Cloud");
		Sprite(cloud);
		cloudSpawner.obj = new[] { cloud };
		cloudSpawner.heightMin = 2.2f;
		cloudSpawner.heightMax = 2.7f;
		cloudSpawner.spawnMin = 2;
		cloudSpawner.spawnMax = 4;
		
		// Sign-in and the music.
		Make("GameCenter", 0, 0).AddComponent<StartGameCenterAuth>();
		GameObject music = Make("Music", 0, 0);
		music.AddComponent<AudioSource>();
		music.AddComponent<LoadAndPlayBGMusic>().bgMusic = silence;
		// This goes on the same object as the music source.
		music.AddComponent<LowerVolumeOnPause>();
	}
}
