/*
 * Plays the level scenes through the simulated engine: the countdown, winning, losing, pickups,
 * pausing, the key button and the Infinity mode's scoring. Most tests start from Host.Avvia with a
 * saved player, enter level 1 through Livello, then advance frames or place solid objects at the
 * rocket's position to trigger collisions. The results are read from the level controller, the
 * main Controller and the saved prefs. One test runs a level with no main Controller at all, to
 * show that a level works by itself.
 */
using UnityEngine;
using Xunit;

public class LivelloTests
{
	/// <summary>
	/// The click loads the level and one more frame lets its objects start, so the level controller
	/// can be found.
	/// </summary>
	static ControllerLivello Livello()
	{
		Scene.Click("Livello1");
		Engine.Frame();
		return Host.Get<ControllerLivello>("111_ControllerLivello");
	}

	[Fact]
	public void CountdownThenAFlightThatReachesTheFinishWinsWithStarAndTime()
	{
		Controller c = Host.Avvia("Eva");
		ControllerLivello l = Livello();
		Razzo r = l.player;
		// After 100 frames the countdown still holds the rocket; 10 more frames free it and switch
		// to the level music.
		Scene.Run(100);
		Assert.True(r.fermo);
		Scene.Run(10);
		Assert.False(r.fermo);
		Assert.Same(c.musiche[1], c.audio.clip);
		// This flight reaches the finish while collecting the star within the time limit, so all
		// three progress arrays mark level 1 and the time array is saved.
		Scene.Fly(5, 15);
		Assert.True(l.vinto && l.stellaPresa);
		Assert.False(r.gameObject.activeSelf);
		Assert.True(c.livelliNormale[1] && c.livelliStella[1] && c.livelliTempo[1]);
		Assert.True(PlayerPrefsX.GetBoolArray("LivelliTempo")[1]);
		Assert.True(l.youWin.activeSelf);
		// After 80 frames the finish texture has reached its target x.
		Scene.Run(80);
		Assert.Equal(l.traguardoPos.position.x, l.traguardoTexture.transform.position.x);
		Scene.Click("Next");
		Assert.Equal("2", Application.loadedLevelName);
	}

	[Fact]
	public void HittingTheFloorLosesALifeAndOffersTheKeyButton()
	{
		Controller c = Host.Avvia("Eva");
		ControllerLivello l = Livello();
		// This flight hits the floor: one life is lost and saved, one death is counted, and the
		// level stays unfinished.
		Scene.Fly(0, 1);
		Assert.True(l.perso);
		Assert.Equal(29, c.vite);
		Assert.Equal(1, c.morti);
		Assert.Equal(29, PlayerPrefs.GetInt("Vite"));
		Assert.False(c.livelliNormale[1]);
		Scene.Run(60);
		// With no keys, the key button slides to the Next position and reads BUY KEY.
		Assert.Equal(l.nextPos.position.x, l.pulsanteChiave.transform.position.x);
		Assert.Equal("BUY KEY", l.pulsanteChiave.GetComponent<PulsanteNONgui>().scritte[0].text);
		Scene.Click("Ripeti");
		Assert.Equal("1", Application.loadedLevelName);
	}

	[Fact]
	public void PickupsAndTurnRules()
	{
		Controller c = Host.Avvia("Eva");
		ControllerLivello l = Livello();
		Razzo r = l.player;
		// 110 frames pass the countdown before the turn is held.
		Scene.Run(110);
		Input.SetKey(KeyCode.Space, true);
		Scene.Run(40);
		// With Space held for 40 frames the rotation stops at 90. Ten inverted frames take it down
		// to 65–67.
		Assert.Equal(90, r.rotazione);
		r.invertito = true;
		Scene.Run(10);
		Assert.InRange(r.rotazione, 65, 67);
		r.invertito = false;
		Input.SetKey(KeyCode.Space, false);
		Engine.Frame();
		Vector3 p = r.transform.position;
		// A heart and a spring are placed on the rocket together. The heart adds one life (30 →
		// 31), hides itself and shows the star effect, and the rotation ends back at 90.
		GameObject cuore = Scene.Solid("Cuore", "Cuore", p.x, p.y, 1, 1);
		Scene.Solid("Molla", "Rimbalzo", p.x, p.y, 1, 1);
		Scene.Run(2);
		Assert.Equal(31, c.vite);
		Assert.False(cuore.activeSelf);
		Assert.True(l.stellaFX.activeSelf);
		Assert.Equal(90, r.rotazione);
	}

	[Fact]
	public void WithoutAControllerAWonLevelShowsItsMenuAndALostInfinityItsMenu()
	{
		// The level is loaded without Host.Avvia, so no main Controller exists. Winning must still
		// slide the finish texture in.
		Engine.Reset();
		Scene.AddAll();
		Application.LoadLevel("1");
		Engine.Frame();
		ControllerLivello l = Host.Get<ControllerLivello>("111_ControllerLivello");
		Scene.Fly(5, 15);
		Scene.Run(80);
		Assert.True(l.vinto);
		Assert.Equal(l.traguardoPos.position.x, l.traguardoTexture.transform.position.x);
		Host.Apri("Infinity");
		l = Host.Get<ControllerLivello>("111_ControllerLivello");
		Scene.Run(110);
		Vector3 p = l.player.transform.position;
		// The heart is picked up one frame before the deadly asteroid, and the rocket still dies;
		// the lose text slides to its position.
		Scene.Solid("Cuore", "Cuore", p.x, p.y, 1, 1);
		Engine.Frame();
		Scene.Solid("Asteroide", "Mortale", p.x, p.y, 1, 1);
		Scene.Run(80);
		Assert.Equal(l.scrittaPos.position.x, l.youLose.transform.position.x);
	}

	[Fact]
	public void AndroidWithNoLivesSendsTheLevelToSorry()
	{
		Controller c = Host.Avvia("Eva");
		// With zero lives on Android, opening a level sends it to "Sorry" one frame later.
		c.vite = 0;
		Application.platform = RuntimePlatform.Android;
		Host.Apri("1");
		Engine.Frame();
		Assert.Equal("Sorry", Application.loadedLevelName);
	}

	[Fact]
	public void InfinityScoresDistanceRollsSpawnersKeepsBestFiveAndSubmits()
	{
		Controller c = Host.Avvia("Eva");
		c.bestScores = new[] { 50, 40, 30, 20, 10 };
		Scene.Click("Infinito");
		Engine.Frame();
		ControllerLivello l = Host.Get<ControllerLivello>("111_ControllerLivello");
		GeneraCuori g = Host.Get<GeneraCuori>("GeneraCuori");
		Scene.Run(110);
		// Placing the rocket at x 360 shows a score of 45.
		l.player.transform.position = new Vector3(360, 0, 0);
		Engine.Frame();
		Assert.Equal("45", l.score.text);
		Scene.Run(10);
		// Ten frames later the heart spawner stands at x 364 with exactly one of its objects
		// active.
		Assert.Equal(364, g.transform.position.x);
		Assert.Single(g.oggetti, o => o.activeSelf);
		Vector3 p = l.player.transform.position;
		Scene.Solid("Asteroide", "Mortale", p.x, p.y, 1, 1);
		Scene.Run(80);
		// 45 goes in second and pushes 10 out. The pref written for index 1 holds 45.
		Assert.Equal(new[] { 50, 45, 40, 30, 20 }, c.bestScores);
		Assert.Equal(45, c.lastScore);
		Assert.Equal(45, PlayerPrefs.GetInt("BestScores1"));
		Scene.Click("Next");
		// Next sends one entry, name and score, to the leaderboard, which keeps it in memory.
		Assert.Equal(new[] { "Eva:45" }, System.Linq.Enumerable.Select(Host.Get<dreamloLeaderBoard>("dreamloPrefab").entries, e => e.Key + ":" + e.Value));
	}

	[Fact]
	public void BestScoresShiftDownAndATieStaysOut()
	{
		Controller c = Host.Avvia("Eva");
		ControllerLivello l = Livello();
		c.bestScores = new[] { 50, 40, 30, 20, 10 };
		// Punteggio inserts the score at its rank and shifts the lower ones down, dropping the
		// last.
		l.punteggio = 60;
		l.Punteggio();
		Assert.Equal(new[] { 60, 50, 40, 30, 20 }, c.bestScores);
		l.punteggio = 20;
		// 20 equals the lowest kept score, so it stays out. 25 then beats 20 and replaces it.
		l.Punteggio();
		l.punteggio = 25;
		l.Punteggio();
		Assert.Equal(new[] { 60, 50, 40, 30, 25 }, c.bestScores);
	}

	[Fact]
	public void PauseButtonStopsAndResumesAndLeavingByAButtonResumes()
	{
		Controller c = Host.Avvia("Eva");
		Livello();
		// Each Pausa click toggles both time scale and audio pause. Leaving through MenuPausa
		// while paused resumes both.
		Scene.Click("Pausa");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Scene.Click("Pausa");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Scene.Click("Pausa");
		Scene.Click("MenuPausa");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void OnAndroidOnlyATapOnThePauseButtonPauses()
	{
		Controller c = Host.Avvia("Eva");
		Application.platform = RuntimePlatform.Android;
		Livello();
		// A finished tap on the floor leaves time running. Only a tap at the Pausa button's
		// position pauses.
		Host.Tocca(GameObject.Find("Pavimento").transform.position, TouchPhase.Ended);
		Assert.Equal(1, Time.timeScale);
		Host.Tocca(GameObject.Find("Pausa").transform.position, TouchPhase.Ended);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void KeyButtonSkipsWithAKeyOrSendsToTheShopAndBack()
	{
		Controller c = Host.Avvia("Eva");
		Livello();
		Scene.Fly(0, 1);
		Scene.Run(60);
		// With no keys, the button leads to "ShopIndietro", and Indietro returns to level "1".
		Scene.Click("PulsanteChiave");
		Assert.Equal("ShopIndietro", Application.loadedLevelName);
		Scene.Click("Indietro");
		Assert.Equal("1", Application.loadedLevelName);
		c.chiavi = 1;
		Scene.Fly(0, 1);
		Scene.Run(60);
		// With one key, the button reads SKIP and opens "Skip". Skipping spends the key, marks
		// level 1 done and loads "2".
		Assert.Equal("SKIP", Host.Text("ScrittaChiave2"));
		Scene.Click("PulsanteChiave");
		Assert.Equal("Skip", Application.loadedLevelName);
		Scene.Click("Skip");
		Assert.Equal("2", Application.loadedLevelName);
		Assert.Equal(0, c.chiavi);
		Assert.True(c.livelliNormale[1]);
	}
}
