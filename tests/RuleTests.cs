// The rules, branches and error paths the jobs rest on, related cases grouped.
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	static GameObject Spawn(GameObject template, Vector3 at)
	{
		// Instantiate returns Object, so the clone is cast back; rotation is always identity.
		return (GameObject)Object.Instantiate(template, at, Quaternion.identity);
	}

	[Fact]
	public void SavesRoundTripAndAnUnreadableSaveCountsAsNothing()
	{
		// A value encrypted under one key decrypts only with that key. A wrong key or text that is
		// not a save gives null.
		string saved = DataSecurity.Encrypt("1200", "314159");
		Assert.Equal("1200", DataSecurity.Decrypt(saved, "314159"));
		Assert.Null(DataSecurity.Decrypt(saved, "271828"));
		Assert.Null(DataSecurity.Decrypt("not a save", "314159"));
		Assert.Equal("", DataSecurity.Decrypt("", "314159"));
		var g = new Game();
		// LoadAndReturnUserCoins reads 0 for the save made with the second key and 1200 for the
		// save made with the first.
		PlayerPrefs.SetString("coins", DataSecurity.Encrypt("1200", "271828"));
		Assert.Equal(0, g.gameCont.LoadAndReturnUserCoins());
		PlayerPrefs.SetString("coins", saved);
		Assert.Equal(1200, g.gameCont.LoadAndReturnUserCoins());
	}

	[Fact]
	public void TheBestScoreIsKeptUntilARunBeatsIt()
	{
		var g = new Game();
		// An empty handler is attached before PlayerDead is called directly, twice.
		g.gameCont.PlayerDied += () => { };
		Save("bestscore", "100");
		string best = PlayerPrefs.GetString("bestscore");
		// A tie with the saved 100 leaves the stored string untouched; 101 replaces it.
		ScoreManager.score = 100;
		g.gameCont.PlayerDead();
		Assert.Equal(best, PlayerPrefs.GetString("bestscore"));
		ScoreManager.score = 101;
		g.gameCont.PlayerDead();
		Assert.Equal("101", Saved("bestscore"));
	}

	[Fact]
	public void ASkaterCostsItsPriceExactlyAndTheMenuCloses()
	{
		// 499 is one short of the 500 price.
		Save("coins", "499");
		var g = new Game();
		Press("Start");
		Engine.Step(60);
		Hold(g.selects[1]);
		// The failed buy sets notEnoughCoins and draws the message. It spends nothing and leaves
		// the skater key unset; the flag clears after 60 steps.
		Hold(g.buyButton);
		Assert.True(g.hud.notEnoughCoins);
		Assert.Contains("Not enough coins!", GUI.drawn);
		Assert.Equal("499", Saved("coins"));
		Assert.Equal("", Saved("TinaSelect"));
		Engine.Step(60);
		Assert.False(g.hud.notEnoughCoins);
		Hold(g.buyButton, 90); // a held finger tries once
		Assert.False(g.hud.notEnoughCoins);
		// Exactly 500 buys the skater, leaving 0.
		Save("coins", "500");
		Hold(g.buyButton);
		Assert.Equal("0", Saved("coins"));
		Assert.Equal("Yes", Saved("TinaSelect"));
		// The third entry costs 2500, and the close button hides both the menu and itself.
		Hold(g.selects[2]);
		Assert.Contains("Cost: 2500", GUI.drawn);
		Hold(g.closeButton);
		Assert.False(g.hud.showingUnlockMenu || g.closeButton.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void AContinueCostsExactly2500AndComesOncePerSceneLoad()
	{
		// 2499 is one short of the 2500 continue.
		Save("coins", "2499");
		var g = new Game();
		g.StartRun();
		g.Die();
		Engine.Step(180);
		Hold(g.continueButton.gameObject);
		// Too few coins sets the flag, keeps the player dead and leaves the save alone. The flag
		// clears after 60 steps.
		Assert.True(g.hud.notEnoughCoinsContinue && g.gameCont.playerDead);
		Assert.Equal("2499", Saved("coins"));
		Engine.Step(60);
		Assert.False(g.hud.notEnoughCoinsContinue);
		// Exactly 2500 revives the player and leaves 0.
		Save("coins", "2500");
		Hold(g.continueButton.gameObject);
		Assert.Equal("0", Saved("coins"));
		Assert.False(g.gameCont.playerDead);
		// A second death in the same scene load cannot continue even with 5000 coins, and the
		// button's red channel drops to 0.5.
		g.Die();
		Engine.Step(180);
		Save("coins", "5000");
		Hold(g.continueButton.gameObject);
		Assert.True(g.gameCont.playerDead);
		Assert.Equal(0.5f, g.continueButton.GetComponent<SpriteRenderer>().color.r);
	}

	[Fact]
	public void TheSpeedRisesInSixStepsThenStopsAndSlowingUndoesAStep()
	{
		var g = new Game();
		g.StartRun();
		float spawnMin = g.hazards.spawnMin;
		// Each step with distance forced to 100 crosses the threshold. Eight tries give only six
		// rises: 0.05 + 6 × 0.01 = 0.11 and spawnMin - 6 × 0.08 = -0.48, with the threshold ending
		// at 65 and secondHazardMargin at 5.5.
		for (int i = 0; i < 8; i++)
		{
			g.gameCont.distance = 100;
			Engine.Step();
		}
		Assert.Equal(0.11f, g.gameCont.levelSpeed, 4);
		Assert.Equal(65, g.gameCont.difficultyDistance);
		Assert.Equal(spawnMin - 0.48f, g.hazards.spawnMin, 3);
		Assert.Equal(5.5f, g.hazards.secondHazardMargin);
		// SlowSpeed(0.01) undoes one step, giving speed 0.1 and spawnMin back by 0.08 to -0.4.
		g.gameCont.SlowSpeed(0.01f);
		Assert.Equal(0.1f, g.gameCont.levelSpeed, 4);
		Assert.Equal(spawnMin - 0.4f, g.hazards.spawnMin, 3);
	}

	[Fact]
	public void SpecialDonutsAreSpentRainbowElvisGooeyThenGlazed()
	{
		Save("AlienSelect", "Yes");
		var g = new Game();
		g.StartRun(3);
		DonutManager.elvis = DonutManager.gooey = 1;
		DonutManager.glazed = 1;
		// next holds the current donut after each toss. Throwing rainbow, elvis and gooey leaves
		// donutType 2, 1, then 0, and the fourth toss spends the last glazed.
		GameObject[] next = { g.elvis, g.gooey, g.glazed, g.glazed };
		for (int i = 0; i < 4; i++)
		{
			Press("Toss");
			Engine.Step(20);
			Assert.Same(next[i], g.Controller.currentDonut);
			Assert.Equal(i < 2 ? 2 - i : 0, DonutManager.donutType);
		}
		Assert.Same(g.donutUI.Glazed, g.donutUI.GetComponent<SpriteRenderer>().sprite);
		Assert.False(DonutManager.specialDonut);
		Assert.Equal(0, DonutManager.glazed);
		// With no glazed left, a fifth toss leaves the thrown count at 4.
		Press("Toss");
		Assert.Equal(4, DonutManager.thrownDonuts);
	}

	[Fact]
	public void HazardsAreSmallOrLargeAndOilAndPaintHaveNoHazardScript()
	{
		var g = new Game();
		g.StartRun();
		GameObject oil = Engine.Template(Box("SmallOil", 0, 0));
		GameObject dumpster = Template<HazardScript>("LargeDumpster").gameObject;
		GameObject paint = Engine.Template(Box("LargePaint", 0, 0));
		// Each template is spawned alone. Names starting with Small land at 0.83 and the rest at
		// 0.8, all at z -1. Oil and paint get no HazardScript; the other hazards get the run's
		// controller.
		foreach (GameObject template in new[] { g.hazard, oil, dumpster, paint })
		{
			g.hazards.obj = new[] { template };
			g.hazards.gameObject.SendMessage("Spawn");
			GameObject hazard = GameObject.Find(template.name + "(Clone)");
			Assert.Equal(template.name.StartsWith("Small") ? 0.83f : 0.8f, hazard.transform.position.y);
			Assert.Equal(-1, hazard.transform.position.z);
			HazardScript script = hazard.GetComponent<HazardScript>();
			Assert.Equal(template == oil || template == paint, script == null);
			Assert.True(script == null || script.gameCont == g.gameCont);
		}
		// With hazard spawning off, Spawn adds exactly one SmallTrash clone among the hazards.
		g.hazards.shouldSpawnHazard = false;
		g.hazards.gameObject.SendMessage("Spawn");
		Assert.Single(GameObject.FindGameObjectsWithTag("Hazards"), h => h.name == "SmallTrash(Clone)");
	}

	[Fact]
	public void ACopReactsToEachDonut()
	{
		var g = new Game();
		g.StartRun();
		GameObject[] donuts = { g.glazed, g.gooey, g.rainbow, g.elvis };
		EnemyScript[] cops = new EnemyScript[4];
		for (int i = 0; i < 4; i++)
		{
			// Cops stand 3 apart from x 20, each wired to the run with one donut spawned on it:
			// glazed, gooey, rainbow, elvis.
			cops[i] = Spawn(g.cop, new Vector3(20 + 3 * i, 0.59f, 0)).GetComponentInChildren<EnemyScript>();
			cops[i].SetGameObjects(g.Player, g.gameCont, g.gameOver, g.hud, g.hazards, g.enemies);
			Spawn(donuts[i], cops[i].transform.position);
		}
		// This hazard sits at x 27, between the cops at 26 and 29, and is gone ten steps later.
		GameObject hazard = Spawn(g.hazard, new Vector3(27, 0.8f, 0));
		Engine.Step();
		// After one step the glazed donut is used up and its cop is hit, flying off with flyAway x
		// of at least 7. The gooey cop spins and hazards pause. The rainbow cop plays its effect,
		// and one coin appears.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Glazed"));
		Assert.True(cops[0].enemyHit && cops[0].flyAway.x >= 7);
		Assert.Contains("Spinning", cops[1].GetComponent<Animator>().triggers);
		Assert.False(g.hazards.shouldSpawnHazard);
		Assert.True(cops[2].rainbow.isPlaying);
		Assert.Single(GameObject.FindGameObjectsWithTag("Coin"));
		float spinning = cops[1].transform.position.x, flying = cops[0].transform.position.y;
		// Over ten steps the spinning cop drops back on x and the hit cop rises.
		Engine.Step(10);
		Assert.True(cops[1].transform.position.x < spinning && cops[0].transform.position.y > flying);
		Assert.False(hazard);
		// After 300 steps hazards spawn again and no enemies remain.
		Engine.Step(300);
		Assert.True(g.hazards.shouldSpawnHazard);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
	}

	[Fact]
	public void TheCoinStreamChangesLaneAtSmallHazardsAndPlacesPatternsAtLargeOnes()
	{
		CoinSpawnerScript spawner = null;
		var g = new Game(w =>
		{
			// A second spawner at x 10 borrows the main one's coins and patterns; with both spawn
			// times at 1000, the test drives it by direct calls.
			spawner = Make("CoinStream", 10, 0).AddComponent<CoinSpawnerScript>();
			spawner.gameContScript = w.gameCont;
			spawner.gameCont = w.gameCont.gameObject;
			spawner.hudCam = w.hud;
			spawner.obj = w.coins.obj;
			spawner.patterns = w.coins.patterns;
			spawner.spawnMin = spawner.spawnMax = 1000;
			spawner.topPos = 1.08f;
			spawner.midPos = 0.91f;
		});
		g.StartRun();
		// Three mid-lane coins from x 12, the first at (11.5, 0.91).
		spawner.SpawnCoinsStraight(3, "mid", new Vector3(12, 0, 0));
		GameObject[] line = GameObject.FindGameObjectsWithTag("Coin");
		Assert.Equal(3, line.Length);
		Near(11.5f, 0.91f, line[0].transform.position);
		foreach (GameObject coin in line) Object.Destroy(coin);
		// A layer 11 body under a SmallTrash parent sits in the top lane at 10.5. With
		// streamChance 100 a top stream shifts to mid, its first coin at (10, 0.91).
		Box("Body", 10.5f, 1.08f, 0.2f, "Hazards", new GameObject("SmallTrash").transform).layer = 11;
		spawner.streamChance = 100;
		spawner.SpawnCoinsStraight(3, "top", spawner.transform.position);
		Engine.Step();
		Near(10, 0.91f, GameObject.FindGameObjectWithTag("Coin").transform.position);
		// A body under a LargeDumpster in the mid lane puts a pattern at (9.6, 0.64) within 12
		// steps.
		Box("Body", 10.5f, 0.91f, 0.2f, "Hazards", new GameObject("LargeDumpster").transform).layer = 11;
		Engine.Step(12);
		Near(9.6f, 0.64f, GameObject.Find("CoinPattern(Clone)").transform.position);
	}

	[Fact]
	public void TheSkaterKeepsToTheLanesAndKeyITogglesInvincibility()
	{
		var g = new Game();
		g.StartRun();
		// Thirty upward drags on the left and thirty downward drags on the right both leave the
		// player at 0.95.
		for (int i = 0; i < 30; i++) Finger(new Vector2(200, 320), TouchPhase.Moved, new Vector2(0, 2));
		Assert.Equal(0.95f, g.Player.transform.position.y, 4);
		for (int i = 0; i < 30; i++) Finger(new Vector2(800, 320), TouchPhase.Moved, new Vector2(0, -2));
		Assert.Equal(0.95f, g.Player.transform.position.y, 4);
		Input.keysDown.Add(KeyCode.I);
		Engine.Step();
		g.Die();
		Assert.False(g.Controller.isDead);
		Input.keysDown.Add(KeyCode.I);
		Engine.Step();
		Press("Jump");
		Assert.True(g.Controller.isJumping);
		Engine.Step(60);
		g.Die();
		Assert.True(g.Controller.isDead);
	}

	[Fact]
	public void PaintSpinsTheSkaterAndItsCanKills()
	{
		var g = new Game();
		g.StartRun();
		// The puddle is a Paint-tagged circle; the can is a Paint-tagged box.
		GameObject puddle = Engine.Template(new GameObject("LargePaint") { tag = "Paint" });
		puddle.AddComponent<CircleCollider2D>().radius = 0.2f;
		GameObject can = Engine.Template(Box("PaintCan", 0, 0, 0.2f, "Paint"));
		Spawn(puddle, g.Player.transform.position);
		// The puddle sets off Spinning and blocks jumping until 60 steps pass.
		Engine.Step();
		Assert.Contains("Spinning", g.Player.GetComponent<Animator>().triggers);
		Press("Jump");
		Assert.False(g.Controller.isJumping);
		Engine.Step(60);
		Press("Jump");
		Assert.True(g.Controller.isJumping);
		Engine.Step(60);
		// Touching the can kills the player, drops the speed to 0 and shows game over after 120
		// steps.
		Spawn(can, g.Player.transform.position);
		Engine.Step();
		Assert.True(g.Controller.isDead);
		Assert.Equal(0, g.gameCont.levelSpeed);
		Engine.Step(120);
		Assert.True(g.gameOver.displaying);
	}

	[Fact]
	public void TheAliensGameOverScreenUsesItsOwnFont()
	{
		Save("AlienSelect", "Yes");
		Save("bestscore", "900");
		var g = new Game();
		g.StartRun(3);
		g.Die();
		Assert.True(g.hud.playingAlien);
		// With the alien skater, each label and its number are drawn as separate entries.
		Assert.Equal(new[] { "Best:", "900", "ft.", "Total:", "0", "Score:", ScoreManager.score.ToString(), "ft.", "Coins:", "0" }, GUI.drawn);
	}
}
