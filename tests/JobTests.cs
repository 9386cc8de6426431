// One test a job the game offers, through the game's scripts as the scene joins them.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class JobTests : GameTest
{
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	[Fact]
	public void SplashLoadsTheNextSceneAfterItsTime()
	{
		// The countdown is built inside the LoadScene callback, so it exists before the first
		// step; a time of 1 with scene 1 is what the level request below is checked against.
		Engine.LoadScene(() =>
		{
			CountdownToNextScene countdown = Make("Splash").AddComponent<CountdownToNextScene>();
			countdown.time = 1;
			countdown.scene = 1;
		});
		// After sixty steps requestedLevel still reads -1, its value before any request. The 61st
		// step is the first to ask for scene 1, so a time of 1 spans exactly sixty steps here.
		Engine.Step(60);
		Assert.Equal(-1, Application.requestedLevel);
		Engine.Step();
		Assert.Equal(1, Application.requestedLevel);
	}

	[Fact]
	public void StartScreenButtonLoadsTheGame()
	{
		Engine.LoadScene(() =>
		{
			Make("Start").AddComponent<StartScript>();
			Make("Custom").AddComponent<JumpButton>();
		});
		// One step lets both scripts draw. GUI.drawn keeps labels in draw order, so the start
		// label must come before the custom button's label.
		Engine.Step();
		Assert.Equal(new[] { "Start", "I am a Custom Button" }, GUI.drawn);
		// Engine.click puts a mouse click at this screen point, which the test expects to hit the
		// start button; the next step then asks for level 2.
		Engine.click = new Vector2(568, 305);
		Engine.Step();
		Assert.Equal(2, Application.requestedLevel);
	}

	[Fact]
	public void TitleTapMovesTheTitleAwayAndShowsTheSelectSign()
	{
		// These locals are filled inside the Game setup callback so the test can inspect the
		// objects it added to the world.
		GameObject title = null, street = null;
		SelectASkater sign = null;
		var g = new Game(w =>
		{
			title = Make("title", 0, 2.5f);
			street = Make("street", 0, -2);
			title.AddComponent<TitleScreenMove>();
			street.AddComponent<TitleScreenMove>();
			sign = Make("SelectASkater").AddComponent<SelectASkater>();
			// A ToggleImage carrying the pressed sprite makes the sprite swap on touch visible to
			// the assertions below.
			w.gameCont.startButton.gameObject.AddComponent<ToggleImage>().tappedSprite = w.pressed;
		});
		int taps = 0;
		// The handler counts StartTapped events; exactly one must have fired once both the finger
		// sequence and the Press have run.
		g.gameCont.startButton.StartTapped += () => taps++;
		Engine.Step();
		Assert.False(sign.renderer.enabled);
		// ScreenOf turns the button's world position into a screen point, so the simulated finger
		// lands on the button.
		Vector2 start = ScreenOf(g.gameCont.startButton.gameObject);
		// Began alone shows the pressed sprite. After Stationary, Ended and the Press, the sprite
		// is null and the select sign's renderer is on.
		Finger(start, TouchPhase.Began);
		Assert.Same(g.pressed, g.gameCont.startButton.GetComponent<SpriteRenderer>().sprite);
		Finger(start, TouchPhase.Stationary);
		Finger(start, TouchPhase.Ended);
		Press("Start");
		Assert.Equal(1, taps);
		Assert.Null(g.gameCont.startButton.GetComponent<SpriteRenderer>().sprite);
		Assert.True(sign.renderer.enabled);
		// The title flag holds for 56 more steps and drops on the 57th. By then the title has
		// risen above 3.5 and the street has sunk below -3.
		Engine.Step(56);
		Assert.True(g.gameCont.titleScreen);
		Engine.Step();
		Assert.False(g.gameCont.titleScreen);
		Assert.True(title.transform.position.y > 3.5f && street.transform.position.y < -3);
		// After sixty more steps both objects are destroyed. A destroyed UnityEngine.Object
		// converts to false, which is what Assert.False checks.
		Engine.Step(60);
		Assert.False(title);
		Assert.False(street);
		// Picking a skater with Hold destroys the select sign too.
		Hold(g.selects[0]);
		Assert.False(sign);
	}

	[Fact]
	public void TheChosenSkaterStartsTheRun()
	{
		var g = new Game();
		Press("Start");
		Engine.Step(60);
		// Holding the first entry turns its player on and leaves the second off. It also starts
		// hazard spawning and shows the jump button and the score bar.
		Hold(g.selects[0]);
		Assert.True(g.players[0].activeSelf);
		Assert.False(g.players[1].activeSelf);
		Assert.True(g.hazards.shouldSpawn && g.jump.renderer.enabled && GameObject.Find("ScoreBar").GetComponent<Renderer>().enabled);
		// The second entry is mirrored with x scale -1, and the level speed is still 0 right after
		// the pick.
		Assert.Equal(-1, g.selects[1].transform.localScale.x);
		Assert.Equal(0, g.gameCont.levelSpeed);
		// 120 steps later the glazed count is 3 and the speed is 0.05. The unchosen entry has slid
		// left past -0.5 - 2 = -2.5.
		Engine.Step(120);
		Assert.Equal(3, DonutManager.glazed);
		Assert.Equal(0.05f, g.gameCont.levelSpeed);
		Assert.True(g.selects[1].transform.position.x < -0.5f - 2);
	}

	[Fact]
	public void RollonStartsTheSavedSkaterWithItsSpecialDonut()
	{
		// GameSettings fields are static, so setting rollon and the saved character before the
		// Game is built steers how it starts.
		GameSettings.rollon = true;
		GameSettings.character = "PunkSelect";
		var g = new Game();
		// After 181 steps the third player is active with one elvis donut. donutType 2 is the
		// elvis number, as the toss order in RuleTests shows.
		Engine.Step(181);
		Assert.Same(g.players[2], g.Player);
		Assert.Equal(1, DonutManager.elvis);
		Assert.Equal(2, DonutManager.donutType);
	}

	[Fact]
	public void DesktopDebugOnOSXStartsCoreyOnTheStartButton()
	{
		// Application.platform is writable in this engine. With an OSX player and desktopDebug on,
		// Press("Start") alone makes the first player the active one.
		Application.platform = RuntimePlatform.OSXPlayer;
		var g = new Game(w => w.gameCont.desktopDebug = true);
		Press("Start");
		Assert.Same(g.players[0], g.Player);
	}

	[Fact]
	public void ALockedSkaterIsBoughtWithSavedCoins()
	{
		// 1100 saved coins cover the 500 cost drawn below and leave 600.
		Save("coins", "1100");
		var g = new Game();
		Press("Start");
		Engine.Step(60);
		// Once the title has left, the third lock is active and rendered; it is the lock that goes
		// away when selects[1] is bought.
		Assert.True(g.locks[2].activeSelf && g.locks[2].GetComponent<Renderer>().enabled);
		Hold(g.selects[1]);
		// Holding the locked second entry opens the unlock menu. The menu draws the name, the cost
		// and the saved coin count.
		Assert.True(g.hud.showingUnlockMenu && g.buyButton.GetComponent<Renderer>().enabled);
		Assert.Equal(new[] { "Susie", "Cost: 500", "Your coins: 1100" }, GUI.drawn);
		// A 90-step hold on buy spends once: 1100 - 500 = 600, and the skater's key reads Yes.
		Hold(g.buyButton, 90);
		Assert.Equal("Yes", Saved("TinaSelect"));
		Assert.Equal("600", Saved("coins"));
		// A second hold spends nothing more. The entry is then unlocked and drawn white, and its
		// lock, the menu and the buy button are all hidden.
		Hold(g.buyButton);
		Assert.Equal("600", Saved("coins"));
		Assert.True(g.selects[1].GetComponent<CharacterSelect>().unlocked);
		Assert.Equal(Color.white, g.selects[1].GetComponent<SpriteRenderer>().color);
		Assert.False(g.locks[2].activeSelf || g.hud.showingUnlockMenu || g.buyButton.GetComponent<Renderer>().enabled);
		// A hold on the now unlocked entry starts the run as the second player; locks[0] stays
		// inactive.
		Hold(g.selects[1]);
		Assert.Same(g.players[1], g.Player);
		Assert.False(g.locks[0].activeSelf);
	}

	[Fact]
	public void TheRunSpeedsUpAtItsThreshold()
	{
		var g = new Game();
		g.StartRun();
		float x = g.Player.transform.position.x, spawnMin = g.hazards.spawnMin;
		// 298 steps keep the starting 0.05. Three more cross the threshold: the speed goes up by
		// 0.01 to 0.06, spawnMin drops by 0.08, and a speedup effect is spawned.
		Engine.Step(298);
		Assert.Equal(0.05f, g.gameCont.levelSpeed);
		Engine.Step(3);
		Assert.Equal(0.06f, g.gameCont.levelSpeed, 4);
		Assert.Equal(spawnMin - 0.08f, g.hazards.spawnMin, 3);
		Assert.True(GameObject.Find("speedup(Clone)"));
		// By the speed-up the player has moved more than 15 units and the score is between 14 and
		// 16. The score is drawn with an ft suffix next to "Coins: 0".
		Assert.True(g.Player.transform.position.x > x + 15);
		Assert.InRange(ScoreManager.score, 14, 16);
		Assert.Equal(new[] { ScoreManager.score + "ft", "Coins: 0" }, GUI.drawn);
	}

	[Fact]
	public void TheJumpButtonJumpsInAnArcAndLandsWhereItTookOff()
	{
		var g = new Game();
		g.StartRun();
		float y = g.Player.transform.position.y;
		// Touching the jump button shows the pressed sprite at once, before any step.
		Finger(ScreenOf(g.jump.gameObject), TouchPhase.Began);
		Assert.Same(g.pressed, g.jump.GetComponent<SpriteRenderer>().sprite);
		// Twenty steps in, the player is mid-jump and more than 0.8 above take-off. Forty-five
		// more steps land it at exactly the take-off height.
		Engine.Step(20);
		Assert.True(g.Controller.isJumping);
		Assert.True(g.Player.transform.position.y > y + 0.8f);
		Engine.Step(45);
		Assert.False(g.Controller.isJumping);
		Assert.Equal(y, g.Player.transform.position.y);
	}

	[Fact]
	public void ASpecialDonutIsThrownFirstThenGlazedAfterTheCooldown()
	{
		// Owning the alien skater and starting the run with index 3 puts the rainbow pony donut in
		// the donut UI.
		Save("AlienSelect", "Yes");
		var g = new Game();
		g.StartRun(3);
		Assert.Same(g.donutUI.RainbowPony, g.donutUI.GetComponent<SpriteRenderer>().sprite);
		// The first toss throws the special donut. donutType falls to 0, the glazed number, and
		// the UI switches to the glazed sprite.
		Press("Toss");
		Assert.True(GameObject.Find("RainbowPonyDonut(Clone)"));
		Assert.Equal(0, DonutManager.donutType);
		Assert.Same(g.donutUI.Glazed, g.donutUI.GetComponent<SpriteRenderer>().sprite);
		// An immediate second toss throws nothing, so the glazed count stays 3 during the
		// cooldown.
		Press("Toss");
		Assert.Equal(3, DonutManager.glazed);
		Engine.Step(20);
		// After 20 steps a touch on the toss button throws one glazed donut. That leaves 2 glazed
		// and 2 thrown in all.
		Finger(ScreenOf(g.toss.gameObject), TouchPhase.Began);
		Engine.Step();
		Assert.Equal(2, DonutManager.glazed);
		Assert.Equal(2, DonutManager.thrownDonuts);
		Assert.True(GameObject.Find("GlazedDonut(Clone)"));
	}

	[Fact]
	public void APowerUpSpawnsAndGivesItsDonut()
	{
		var g = new Game(w =>
		{
			// Narrowing the spawn range to 0.7..1 pins the power-up's height for the InRange
			// check.
			w.powerUps.minSpawnPos = 0.7f;
			w.powerUps.maxSpawnPos = 1;
		});
		g.StartRun();
		GameObject powerUp = GameObject.Find("GooeyButterPowerUp(Clone)");
		Assert.InRange(powerUp.transform.position.y, 0.7f, 1);
		// Moving the power-up onto the player makes them touch on the next step.
		powerUp.transform.position = g.Player.transform.position;
		Engine.Step();
		// Pickup gives one gooey donut and sets donutType 1 and the current donut. It also swaps
		// the UI sprite, spawns the gooey effect and destroys the power-up.
		Assert.Equal(1, DonutManager.gooey);
		Assert.Equal(1, DonutManager.donutType);
		Assert.Same(g.gooey, g.Controller.currentDonut);
		Assert.Same(g.donutUI.GooeyButter, g.donutUI.GetComponent<SpriteRenderer>().sprite);
		Assert.True(GameObject.Find("GooeyButter(Clone)"));
		Assert.False(powerUp);
	}

	[Fact]
	public void CoinsArePlacedAndPickedUpWithOneChime()
	{
		var g = new Game();
		g.StartRun();
		// A straight line of three coins; the third coin sits at (3.6, 0.8).
		g.coins.SpawnCoinsStraight(3);
		GameObject[] line = GameObject.FindGameObjectsWithTag("Coin");
		Assert.Equal(3, line.Length);
		Near(3.6f, 0.8f, line[2].transform.position);
		// A pattern adds one Coin-tagged object, making four.
		g.coins.SpawnCoinsPattern();
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Coin").Length);
		// Two coins are moved onto the player, so both are collected in the same step.
		line[0].transform.position = line[1].transform.position = g.Player.transform.position;
		Engine.Step();
		AudioSource chime = g.gameCont.audio;
		// Two coins in one step count 2 but play the source once at pitch 1.05. The HUD's stored
		// pitch has already moved on to 1.1.
		Assert.Equal(2, ScoreManager.coins);
		Assert.Equal(1, chime.playCount);
		Assert.Equal(1.05f, chime.pitch, 4);
		Assert.Equal(1.1f, g.hud.coinPitch, 4);
		// After 61 steps with no pickup the stored pitch is back to 1.
		Engine.Step(61);
		Assert.Equal(1, g.hud.coinPitch);
	}

	[Fact]
	public void AHazardKillsThePlayerAndTheGameOverScreenFollows()
	{
		// Both spawn bounds at 1 fix the hazard timing, so a hazard already exists, at height
		// 0.83, when the run starts.
		var g = new Game(w => w.hazards.spawnMin = w.hazards.spawnMax = 1);
		g.StartRun();
		Assert.Equal(0.83f, GameObject.FindGameObjectWithTag("Hazards").transform.position.y);
		// 130 steps carry the player into it: the player is dead and the speed is 0, but the
		// game-over screen waits. It shows after 120 more steps.
		Engine.Step(130);
		Assert.True(g.Controller.isDead && g.gameCont.playerDead);
		Assert.Equal(0, g.gameCont.levelSpeed);
		Assert.False(g.gameOver.displaying);
		Engine.Step(120);
		Assert.True(g.gameOver.displaying);
	}

	[Fact]
	public void ACopIsWarnedOfThenChasesAndCatchesThePlayer()
	{
		// Fixed enemy spawn bounds of 2.5 make the warning and chase timings below repeatable.
		var g = new Game(w => w.enemies.spawnMin = w.enemies.spawnMax = 2.5f);
		g.StartRun();
		// The enemy spawner sits 1.5 behind the player on x.
		Assert.Equal(g.Player.transform.position.x - 1.5f, g.enemies.transform.position.x, 4);
		// At step 30 the warning is on with its siren and there is no cop. At step 90 the cop
		// exists and the warning is off. At step 130 the player is dead.
		Engine.Step(30);
		Assert.True(g.copWarning.renderer.enabled);
		Assert.Same(g.copWarning.siren, g.copWarning.audio.lastPlayed);
		Assert.False(GameObject.Find("Cop(Clone)"));
		Engine.Step(60);
		Assert.True(GameObject.Find("Cop(Clone)"));
		Assert.False(g.copWarning.renderer.enabled);
		Engine.Step(40);
		Assert.True(g.Controller.isDead);
	}

	[Fact]
	public void DeathSavesTheCoinsAndTheBestScore()
	{
		Save("coins", "10");
		var g = new Game(w =>
		{
			// An extra spawner making Trash every 0.5 lets the test check that spawning stops once
			// the player dies.
			SpawnScript trash = Make("TrashSpawner").AddComponent<SpawnScript>();
			trash.gameContScript = w.gameCont;
			trash.obj = new[] { Engine.Template(Make("Trash", 0, 0, "Trash")) };
			trash.spawnMin = trash.spawnMax = 0.5f;
		});
		g.StartRun();
		Engine.Step(60);
		// Five run coins on top of the saved 10 make the save 15 after death.
		ScoreManager.coins = 5;
		g.Die();
		Assert.Equal("15", Saved("coins"));
		Assert.InRange(ScoreManager.score, 2, 4);
		// The Trash count taken right after death must not grow over 60 more steps.
		int spawned = GameObject.FindGameObjectsWithTag("Trash").Length;
		Engine.Step(60);
		Assert.Equal(spawned, GameObject.FindGameObjectsWithTag("Trash").Length);
		// The best score is this run's score, the jump and toss buttons are hidden, and nothing is
		// reported to Social.
		Assert.Equal(ScoreManager.score.ToString(), Saved("bestscore"));
		Assert.False(g.jump.gameObject.activeSelf || g.toss.gameObject.activeSelf);
		Assert.Empty(Social.reported);
	}

	[Fact]
	public void TheGameOverScreenShowsTheRunAndTheTotals()
	{
		Save("coins", "40");
		Save("bestscore", "900");
		var g = new Game();
		g.StartRun();
		ScoreManager.coins = 2;
		g.Die();
		// The four labels are: best from the save (900), total as saved 40 plus run 2 = 42, this
		// run's score, and the run's coins.
		Assert.Equal(new[] { "Best:900ft.", "Total:42", "Score:" + ScoreManager.score + "ft.", "Coins:2" }, GUI.drawn);
		// Game over plays its own clip and shows its sprite and the continue and tweet buttons.
		Assert.Same(g.gameOver.gameOverClip, g.gameOver.audio.lastPlayed);
		Assert.True(g.gameOver.transform.GetComponentInChildren<SpriteRenderer>().enabled);
		Assert.True(g.continueButton.gameObject.activeSelf && g.tweet.gameObject.activeSelf);
	}

	[Fact]
	public void AContinueSpendsCoinsAndRevivesThePlayer()
	{
		// 3000 saved coins cover the 2500 continue.
		Save("coins", "3000");
		var g = new Game();
		g.StartRun();
		DonutManager.glazed = 1;
		ScoreManager.coins = 5;
		// Dying adds the 5 run coins to the save, 3000 + 5 = 3005. A hold right after death
		// changes nothing.
		g.Die();
		Hold(g.continueButton.gameObject);
		Assert.Equal("3005", Saved("coins"));
		// After 180 steps the hold spends 2500, leaving 505.
		Engine.Step(180);
		Hold(g.continueButton.gameObject);
		Assert.Equal("505", Saved("coins"));
		// The revived run has a living player, speed 0.05, glazed refilled to 3 and no hazards.
		// The game-over objects are hidden, jump shows, usedContinue is set and power-ups spawn.
		Assert.False(g.gameCont.playerDead || g.Controller.isDead);
		Assert.Equal(0.05f, g.gameCont.levelSpeed);
		Assert.Equal(3, DonutManager.glazed);
		Assert.False(GameObject.FindGameObjectWithTag("Hazards"));
		Assert.False(g.continueButton.gameObject.activeSelf || g.tweet.gameObject.activeSelf || g.gameOver.gameObject.activeSelf);
		Assert.True(g.jump.gameObject.activeSelf && GameSettings.usedContinue && g.powerUps.shouldSpawn);
		// Ten steps at 0.05 move the player 0.5, so the speed is added once per step.
		float x = g.Player.transform.position.x;
		Engine.Step(10);
		Assert.Equal(x + 0.5f, g.Player.transform.position.x, 3);
		// The second death raises the save by only the 14 new coins, 505 + 14 = 519, not by the 5
		// already banked.
		ScoreManager.coins += 14;
		g.Die();
		Assert.Equal("519", Saved("coins"));
	}

	[Fact]
	public void HomeKeepsToTheLowerRightAndLoadsTheTitle()
	{
		HomeButton home = null;
		var g = new Game(w =>
		{
			// Home is a child of the game-over transform, with x 80 and y 300 feeding its
			// placement through the HUD camera.
			home = Box("Home", 0, 0, 1, "Untagged", w.gameOver.transform).AddComponent<HomeButton>();
			home.hudCam = w.hudCam;
			home.gameOver = w.gameOver;
			home.x = 80;
			home.y = 300;
		});
		Engine.Step();
		// Once the game-over screen is shown and a step runs, Home sits at (104.88, -0.2). Holding
		// it then asks for level 2.
		g.gameOver.ShowSelf();
		Engine.Step();
		Near(104.88f, -0.2f, home.transform.position);
		Hold(home.gameObject);
		Assert.Equal(2, Application.requestedLevel);
	}

	[Fact]
	public void TheTweetOpensTheAppAndTheBrowserWhenTheAppDidNotTakeOver()
	{
		var g = new Game();
		Engine.Step();
		// The score 42 ends up inside the URL-encoded message.
		ScoreManager.score = 42;
		g.tweet.showSelf();
		// The first hold opens the app URL. Eighteen steps later, with the app not taking over,
		// the web URL is opened second.
		Hold(g.tweet.gameObject);
		Assert.Equal(new[] { "twitter://post?message=I%20just%20got%20a%20score%20of%2042ft%20on%20%23strangevideogame!" }, Application.openedURLs);
		Engine.Step(18);
		Assert.Equal("https://twitter.com/intent/tweet?text=I%20just%20got%20a%20score%20of%2042ft%20on%20%23strangevideogame!", Application.openedURLs[1]);
		// Pausing the engine before the 18 steps run stops that fallback. Only the app URL is
		// added, so the list ends at 3.
		Hold(g.tweet.gameObject);
		Engine.Pause(true);
		Engine.Step(18);
		Assert.Equal(3, Application.openedURLs.Count);
	}

	[Fact]
	public void CreditsTapsLoadLevelsAndOpenTheProfile()
	{
		GameObject credits = null, back = null, profile = null;
		Engine.LoadScene(() =>
		{
			MainCamera();
			credits = Box("Credits", -2, 0);
			credits.AddComponent<CreditsScreen>();
			back = Box("Back", 0, 0);
			back.AddComponent<CreditsBack>();
			profile = Box("someskater", 2, 0);
			profile.AddComponent<OpenTwitterHandle>();
		});
		// Holding credits asks for level 3; a click on back asks for level 2.
		Hold(credits);
		Assert.Equal(3, Application.requestedLevel);
		Engine.click = ScreenOf(back);
		Engine.Step();
		Assert.Equal(2, Application.requestedLevel);
		// A hold on the profile before 120 steps opens nothing. After that, a three-step hold
		// opens one app URL built from the object's name.
		Hold(profile);
		Assert.Empty(Application.openedURLs);
		Engine.Step(120);
		Hold(profile, 3);
		Assert.Equal(new[] { "twitter://user?screen_name=someskater" }, Application.openedURLs);
	}

	[Fact]
	public void GameCenterGetsTheRunAddedToTheStoredTotals()
	{
		// The stored cumulative distance of 100 is the base the run is added to.
		PlayerPrefs.SetInt("cumulativeDistance", 100);
		var g = new Game(w => Make("GameCenter").AddComponent<StartGameCenterAuth>());
		// Adding the auth script during setup leaves AchievementManager authenticated before the
		// run starts.
		Assert.True(AchievementManager.authenticated);
		g.StartRun();
		Engine.Step(60);
		Press("Toss");
		g.Die();
		int score = ScoreManager.score;
		// One death reports three boards: this run's distance, 100 plus it as the cumulative
		// total, and one donut. The new cumulative is written back, and the manager's counters
		// read 0 afterwards.
		Assert.Equal(new[] { Report("distance", score), Report("cumulativeDistance", 100 + score), Report("totalDonuts", 1) }, Social.reported);
		Assert.Equal(100 + score, PlayerPrefs.GetInt("cumulativeDistance"));
		Assert.Equal(0, AchievementManager.cumulativeDistance + AchievementManager.totalDonuts);
		// a continued run adds only what came after its first death
		Save("coins", "2500");
		// After 180 steps the continue spends the 2500, then 60 steps and a toss extend the same
		// run.
		Engine.Step(180);
		Hold(g.continueButton.gameObject);
		Engine.Step(60);
		Press("Toss");
		g.Die();
		Assert.True(ScoreManager.score > score);
		// With score s1 at the first death and s2 at the second, the stored total goes 100 + s1
		// and then 100 + s2, not 100 + s1 + s2. Total donuts reaches 2.
		Assert.Equal(100 + ScoreManager.score, PlayerPrefs.GetInt("cumulativeDistance"));
		Assert.Equal(2, PlayerPrefs.GetInt("totalDonuts"));
	}

	/// <summary>
	/// Pairs a board name with a score in the shape Social.reported holds, so whole report lists
	/// can be compared in order.
	/// </summary>
	static KeyValuePair<string, long> Report(string board, long score) { return new KeyValuePair<string, long>(board, score); }

	[Fact]
	public void MusicPlaysAndItsVolumeFollowsThePause()
	{
		LoadAndPlayBGMusic music = null;
		LowerVolumeOnPause volume = null;
		Engine.LoadScene(() =>
		{
			GameObject go = Make("Music");
			// The source starts at 0.5, so the music script's own volume of 1 is visible after the
			// first step.
			go.AddComponent<AudioSource>().volume = 0.5f;
			music = go.AddComponent<LoadAndPlayBGMusic>();
			music.bgMusic = new AudioClip();
			volume = go.AddComponent<LowerVolumeOnPause>();
		});
		Engine.Step();
		Assert.True(music.audio.isPlaying);
		Assert.Same(music.bgMusic, music.audio.clip);
		Assert.Equal(1, music.audio.volume);
		// LowerVolume drops the volume to 0.3, and RaiseVolume brings it back to 1.
		volume.LowerVolume();
		Assert.Equal(0.3f, music.audio.volume);
		volume.RaiseVolume();
		Assert.Equal(1, music.audio.volume);
	}

	[Fact]
	public void LayoutPlacesTheInterfaceOnScreen()
	{
		Application.platform = RuntimePlatform.OSXPlayer;
		Camera camera = null, ortho = null;
		GameObject placed = null, layout = null, bar = null, tint = null, particles = null, show = null;
		GameController gameCont = null;
		LockSpecific lockIcon = null;
		Engine.LoadScene(() =>
		{
			camera = MainCamera();
			placed = Make("Placed");
			ScreenPlacement placement = placed.AddComponent<ScreenPlacement>();
			placement.position = ScreenPosition.UpperLeft;
			placement.pixelOffset = new Vector2(10, 20);
			ortho = Make("Ortho").AddComponent<Camera>();
			ortho.gameObject.AddComponent<OrthographicSetup>();
			layout = Make("Layout");
			UILayoutHelper helper = layout.AddComponent<UILayoutHelper>();
			helper.hudCam = camera;
			helper.xMultiplier = 0.75f;
			helper.yMultiplier = 0.5f;
			lockIcon = Make("Lock").AddComponent<LockSpecific>();
			lockIcon.iphone5Aspect = true;
			lockIcon.iphone5Xmult = 0.25f;
			lockIcon.gameObject.AddComponent<UILayoutHelper>().hudCam = camera;
			bar = Make("Bar");
			bar.transform.localScale = new Vector3(3, 1, 1);
			bar.AddComponent<GameOverBar>();
			tint = Make("Tint");
			tint.AddComponent<TintBG>();
			particles = Make("Particles");
			particles.AddComponent<ParticleSystem>();
			particles.AddComponent<UIParticles>();
			gameCont = Make("GameController").AddComponent<GameController>();
			gameCont.enabled = false;
			show = Make("Show");
			show.AddComponent<ShowOnGameStart>().gameCont = gameCont;
		});
		Engine.Step();
		// UpperLeft with a (10, 20) pixel offset lands at (-5.58, 3). LowerRight mirrors it to
		// (5.58, -3). Middle maps only the offset, 10 and 20 pixels to 0.1 and 0.2, so 100 pixels
		// make one unit.
		Near(-5.58f, 3, placed.transform.position);
		placed.transform.ScreenPlacement(ScreenPosition.LowerRight, new Vector2(10, 20), camera);
		Near(5.58f, -3, placed.transform.position);
		placed.transform.ScreenPlacement(ScreenPosition.Middle, new Vector2(10, 20));
		Near(0.1f, 0.2f, placed.transform.position);
		// OrthographicSetup sets the ortho camera's size to 320, and the 0.75 x multiplier puts
		// the layout at (2.84, 0).
		Assert.Equal(320, ortho.orthographicSize);
		Near(2.84f, 0, layout.transform.localPosition);
		// The lock starts inactive. After SetPos and ShowSelf with the iPhone5 flag and 0.25
		// multiplier, it sits at (-2.84, -3.2).
		Assert.False(lockIcon.gameObject.activeSelf);
		lockIcon.SetPos();
		lockIcon.ShowSelf();
		Engine.Step();
		Near(-2.84f, -3.2f, lockIcon.transform.localPosition);
		// GameOverBar resets the x scale from 3 to 1, TintBG sets half-transparent black, and
		// UIParticles moves the particles to the UI sorting layer.
		Assert.Equal(1, bar.transform.localScale.x);
		Assert.Equal(new Color(0, 0, 0, 0.5f), tint.GetComponent<SpriteRenderer>().color);
		Assert.Equal("UI", particles.GetComponent<Renderer>().sortingLayerName);
		// With the title turned off and a selected character given, StartGame makes
		// ShowOnGameStart scale Show to 10 on x.
		gameCont.titleScreen = false;
		gameCont.selectedCharacter = gameCont.corey = new GameObject("CoreySelect");
		gameCont.StartGame();
		Assert.Equal(10, show.transform.localScale.x);
	}

	[Fact]
	public void SceneryIsPlacedAndMoves()
	{
		BuildingSpawner street = null;
		CloudSpawner clouds = null;
		GameObject grass = null, ufo = null, bobbing = null, skateBy = null, message = null;
		Engine.LoadScene(() =>
		{
			GameController gameCont = Make("GameController").AddComponent<GameController>();
			gameCont.enabled = false;
			// The controller is disabled and its speed set to 0.1, the factor used in the movement
			// checks below.
			gameCont.levelSpeed = 0.1f;
			street = Make("Street").AddComponent<BuildingSpawner>();
			street.gameCont = gameCont;
			street.noSkating = Scenery("noSkating");
			// Two small buildings with maxBuildings 2, width 1 and margin 0.5.
			street.buildingList = new List<GameObject> { Scenery("small1"), Scenery("small2") };
			street.parkList = new List<GameObject>();
			street.maxBuildings = 2;
			street.smallBuildingWidth = 1;
			street.tallBuildingWidth = 2;
			street.buildingMargin = 0.5f;
			clouds = Make("Clouds").AddComponent<CloudSpawner>();
			clouds.gameContScript = gameCont;
			clouds.obj = new[] { Engine.Template(Make("Cloud")) };
			clouds.heightMin = 2;
			clouds.heightMax = 3;
			grass = Make("Grass");
			grass.AddComponent<BackgroundMovement>().speedFactor = 0.5f;
			grass.AddComponent<GrassGetGameCont>().gameCont = gameCont;
			ufo = Make("Ufo", 0, 1);
			ufo.AddComponent<UfoFloat>();
			bobbing = Make("Bobbing", 0, 1);
			bobbing.AddComponent<UpAndDown>();
			skateBy = Make("CoreyParent");
			GameObject corey = Make("Corey", 0, 0, "Untagged", skateBy.transform);
			corey.AddComponent<Animator>();
			corey.AddComponent<CoreySkateBy>().parent = skateBy.transform;
			message = Make("Message");
			message.AddComponent<UICleanUp>().displayTime = 1;
		});
		// After one step the ufo is at 1.01 and the bobbing object at 0.8.
		Engine.Step();
		Assert.Equal(1.01f, ufo.transform.position.y, 4);
		Assert.Equal(0.8f, bobbing.transform.position.y, 4);
		// After 60 more steps the sign is spawned and both buildings are placed and taken from the
		// list. currentX 3 matches two buildings of width 1 plus margin 0.5 each, 2 × 1.5 = 3.
		Engine.Step(60);
		Assert.True(GameObject.Find("noSkating(Clone)"));
		Assert.Equal(2, street.currentBuildingCount);
		Assert.Equal(3, street.currentX);
		Assert.Empty(street.buildingList);
		// The first children of the two placed buildings have sorting orders that sum to 1.
		Assert.Equal(1, Order("small1(Clone)") + Order("small2(Clone)"));
		// Grass moves speedFactor × levelSpeed per step: 0.5 × 0.1 × 61 = 3.05.
		Assert.Equal(0.5f * 0.1f * 61, grass.transform.position.x, 3);
		Assert.InRange(ufo.transform.position.y, 1.3f, 1.52f);
		Assert.InRange(bobbing.transform.position.y, 0.6f, 1.4f);
		// The skate-by parent moves 0.05 per step, 3.05 after 61 steps, and its animator has Leave
		// set. The message with display time 1 is gone.
		Assert.Equal(0.05f * 61, skateBy.transform.position.x, 3);
		Assert.True(skateBy.GetComponentInChildren<Animator>().GetBool("Leave"));
		Assert.False(message);
		// SendMessage calls Spawn directly, and the cloud appears between heightMin 2 and
		// heightMax 3.
		clouds.gameObject.SendMessage("Spawn");
		Assert.InRange(GameObject.Find("Cloud(Clone)").transform.position.y, 2, 3);
	}

	static int Order(string name)
	{
		// The loop returns on the first child, so this is the sorting order of the first child, or
		// -1 when there is none.
		foreach (Transform child in GameObject.Find(name).transform) return child.renderer.sortingOrder;
		return -1;
	}

	static GameObject Scenery(string name)
	{
		// The Front child gives each placed building a child for Order to read.
		GameObject scenery = Engine.Template(Make(name));
		scenery.AddComponent<BackgroundMovement>();
		Make("Front", 0, 0, "Untagged", scenery.transform);
		return scenery;
	}
}
