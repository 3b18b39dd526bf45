/*
 * Drives the main Controller through whole frames of the simulated engine and checks what it
 * saves, restores and shows. Each test starts from Engine.Reset and every scene, mostly through
 * Host.Avvia, which can preload saved prefs so that the startup ends in the Menu. Tests then
 * change the Controller's public fields or press buttons and keys, and read back scene names,
 * prefs, texts and audio levels. The engine is one shared static world, so each test depends on
 * its own reset and not on the test before it.
 */
using System;
using UnityEngine;
using Xunit;

public class ControllerTests
{
	[Fact]
	public void FirstInstallSavesDefaultsThenOpensNameEntryWithTheMusicFadingIn()
	{
		// With no prefs saved, the startup is a first install. After 45 frames it is still in
		// "Avvio" but has already written its defaults.
		Engine.Reset();
		Scene.AddAll();
		Scene.Run(45);
		Controller c = Host.Get<Controller>("111_Controller");
		Assert.Equal("Avvio", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("PrimaVolta"));
		Assert.Equal(30, PlayerPrefs.GetInt("Vite"));
		Assert.True(c.livelliNormale[0]);
		// Each of the three level arrays is saved with 91 entries.
		Assert.All(new[] { "LivelliNormale", "LivelliStella", "LivelliTempo" }, k => Assert.Equal(91, PlayerPrefsX.GetBoolArray(k).Length));
		// Eight more frames move on to name entry. Assert.Same shows that the same Controller
		// survives the scene load, with its music partway into a fade-in.
		Scene.Run(8);
		Assert.Equal("MettiNome", Application.loadedLevelName);
		Assert.Same(c, Host.Get<Controller>("111_Controller"));
		Assert.InRange(c.audio.volume, 0.1f, 0.9f);
		Scene.Run(40);
		Assert.Equal(1f, c.audio.volume);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void SavedNameRestoresProgressAndMuteAndOpensMenu()
	{
		bool[] livelli = new bool[91];
		livelli[0] = livelli[1] = livelli[2] = true;
		// The callback runs after Host.Avvia's default prefs are written and before any frame. Its
		// values therefore override those defaults and are what the Controller loads.
		Controller c = Host.Avvia("Eva", () =>
		{
			PlayerPrefs.SetInt("Vite", 44);
			PlayerPrefsX.SetBool("Muto", true);
			PlayerPrefsX.SetBoolArray("LivelliNormale", livelli);
		});
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(44, c.vite);
		// Entries 0, 1 and 2 are true, but the expected total is 2: entry 0, which every saved
		// game has, is not counted as a goal.
		Assert.Equal(2, c.traguardi);
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void QuitSavesAndCaricaBringsProgressBackWithTotalsRecounted()
	{
		Controller c = Host.Avvia("Eva");
		c.livelliNormale[1] = c.livelliNormale[2] = c.livelliStella[2] = c.livelliTempo[1] = true;
		c.vite = 12;
		c.chiavi = 2;
		c.morti = 7;
		c.muto = true;
		c.bestScores = new[] { 9, 7, 5, 3, 1 };
		// PrendiOra sets the refill deadline. It is kept here so that the reload can be compared
		// against it.
		c.PrendiOra();
		DateTime scadenza = c.oraRefill;
		// Quit has to save by itself, because nothing else writes the prefs before Carica reads
		// them back.
		Application.Quit();
		Assert.True(Engine.quit);
		// Every field is wiped so that each value checked after Carica can only have come from the
		// prefs.
		c.livelliNormale = new bool[0];
		c.vite = c.chiavi = c.morti = c.traguardi = 0;
		c.nome = "";
		c.muto = c.ricarica = false;
		c.bestScores = new int[5];
		c.Carica();
		// The totals are recounted from the restored arrays: goals 2 (entries 1 and 2), stars 1
		// (entry 2), timers 1 (entry 1).
		Assert.Equal(new[] { 12, 2, 7, 2, 1, 1 }, new[] { c.vite, c.chiavi, c.morti, c.traguardi, c.stelle, c.cronometri });
		Assert.Equal("Eva", c.nome);
		Assert.True(c.muto && c.ricarica && c.livelliNormale[2]);
		Assert.Equal(new[] { 9, 7, 5, 3, 1 }, c.bestScores);
		Assert.InRange((scadenza - c.oraRefill).TotalSeconds, 0, 1);
	}

	[Fact]
	public void NameEntryAppendsUpToTwentyLettersAndGreyOverlayBlocksAnEmptyName()
	{
		Controller c = Host.Avvia();
		// The reference is taken while the name is empty, so its state can be checked as letters
		// are added and removed.
		GameObject grigio = GameObject.Find("PulsanteOKGrey");
		// With an empty name, OK leaves the scene unchanged.
		Scene.Click("OK");
		Assert.Equal("MettiNome", Application.loadedLevelName);
		Scene.Click("TastoB");
		Scene.Click("TastoO");
		Assert.Equal("BO", Host.Text("Nome2"));
		Assert.False(grigio.activeSelf);
		// Three deletes on the two letters "BO" show that a delete on an empty name leaves it at
		// "".
		Scene.Click("TastoDel");
		Scene.Click("TastoDel");
		Scene.Click("TastoDel");
		Assert.Equal("", c.nome);
		Assert.True(grigio.activeSelf);
		// Of the 25 appends, only 20 are kept.
		for (int i = 0; i < 25; i++) c.AggiungiLettera("Z");
		Assert.Equal(20, c.nome.Length);
		Scene.Click("OK");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void LivesRefillAfterTheCountdownAndShowWhereListed()
	{
		Controller c = Host.Avvia("Eva");
		Assert.Equal("30/30", c.scritteVite[1].text);
		Assert.True(c.scritteTimer[4].gameObject.activeSelf);
		c.vite = 29;
		// With 29 of 30 lives, 60 frames start the countdown and show the timer, but no life is
		// added before the deadline.
		Scene.Run(60);
		Assert.True(c.ricarica && c.timer.activeSelf);
		Assert.Equal(29, c.vite);
		Assert.Equal("29", c.scritteTimer[0].text);
		// Moving the deadline one second into the past lets the next frames finish the refill,
		// back to 30/30.
		c.oraRefill = DateTime.Now.AddSeconds(-1);
		Scene.Run(60);
		Assert.Equal("30/30", c.scritteVite[0].text);
		Assert.False(c.ricarica || c.timer.activeSelf);
		// 99 lives are brought down to 60 within a single frame.
		c.vite = 99;
		Engine.Frame();
		Assert.Equal(60, c.vite);
		// The timer text at index 4 is hidden again outside the scenes where it is listed.
		Host.Apri("MettiNome");
		Assert.False(c.scritteTimer[4].gameObject.activeSelf);
	}

	[Fact]
	public void RefillRules()
	{
		Controller c = Host.Avvia("Eva");
		c.vite = 45;
		// At 45 lives, above the 30 refill target, no countdown starts.
		c.GuardaSeFinito();
		Assert.False(c.ricarica);
		c.vite = 10;
		c.GuardaSeFinito();
		// A second check with the refill already running leaves the lives unchanged.
		c.GuardaSeFinito();
		Assert.Equal(10, c.vite);
		// Each DaiCuori adds 10 lives, capped at 30: 10 → 20 → 30 → 30.
		c.DaiCuori();
		Assert.Equal(20, c.vite);
		c.DaiCuori();
		c.DaiCuori();
		Assert.Equal(30, c.vite);
	}

	[Fact]
	public void ShopGivesNothingUnpaidAndAKeyOrSixtyLivesPaid()
	{
		Controller c = Host.Avvia("Eva");
		c.vite = 10;
		Host.Apri("Shop");
		// While the store answers that nothing was paid, both purchases change nothing and the
		// bought overlay stays hidden.
		Scene.Click("CompraChiave");
		Scene.Click("CompraCuori");
		Assert.Equal(0, c.chiavi);
		Assert.Equal(10, c.vite);
		Assert.False(Host.Get<PulsanteNONgui>("CompraChiave").overlay.activeSelf);
		Store.answerPaid = true;
		Scene.Click("CompraChiave");
		Scene.Click("CompraCuori");
		Assert.Equal(1, c.chiavi);
		// The paid life purchase ends at 60 and is saved at once. After one frame, both buttons
		// show their overlay.
		Assert.Equal(60, c.vite);
		Assert.Equal(60, PlayerPrefs.GetInt("Vite"));
		Engine.Frame();
		Assert.True(Host.Get<PulsanteNONgui>("CompraChiave").overlay.activeSelf);
		Assert.True(Host.Get<PulsanteNONgui>("CompraCuori").overlay.activeSelf);
	}

	[Fact]
	public void DesktopKeysOpenTheShopAndWipeThePrefs()
	{
		Controller c = Host.Avvia("Eva");
		c.chiavi = 3;
		// Left Shift with L opens the Shop within two frames.
		Input.SetKey(KeyCode.LeftShift, true);
		Input.SetKey(KeyCode.L, true);
		Scene.Run(2);
		Assert.Equal("Shop", Application.loadedLevelName);
		Input.SetKey(KeyCode.L, false);
		// Releasing L before pressing Delete keeps the Shop shortcut from firing again during the
		// wipe.
		Input.SetKey(KeyCode.Delete, true);
		Engine.Frame();
		Assert.Equal("", c.nome);
		Assert.Equal(0, c.chiavi);
		// After the wipe, name and keys are empty, while PrimaVolta still reads 1.
		Assert.Equal(1, PlayerPrefs.GetInt("PrimaVolta"));
		Assert.Equal("", PlayerPrefs.GetString("Nome"));
	}

	[Fact]
	public void MenuShowsStatisticsTrophiesScoresDeathsAndOpensWorlds()
	{
		Controller c = Host.Avvia("Eva");
		// i runs from 1 to 30. That sets 30 normal levels, star indices (i+1)/2 = 1..15 (15 of
		// them) and time indices (i+2)*2/3 = 2..21 (20 of them, with no gaps).
		for (int i = 1; i <= 30; i++) c.livelliNormale[i] = c.livelliStella[(i + 1) / 2] = c.livelliTempo[(i + 2) * 2 / 3] = true;
		// Conta recomputes the totals from the arrays that were just set.
		c.Conta();
		c.bestScores[0] = 50;
		c.morti = 500;
		Host.Apri("Menu");
		Assert.Equal("30 15 20", Host.Text("ContaTraguardi1") + " " + Host.Text("ContaStelle") + " " + Host.Text("ContaCrono1"));
		Assert.Null(GameObject.Find("BarrieraCarnival"));
		Assert.NotNull(GameObject.Find("BarrieraSpace"));
		string shown = "";
		// Each badge name is looked up, and only those found in the scene are recorded, in the
		// listed order.
		foreach (string t in "BrTr ArTr OrTr BrSt ArSt OrSt BrCr ArCr OrCr BrPo ArPo OrPo Teschio".Split(' '))
			if (GameObject.Find(t) != null) shown += t + " ";
		// With 30 goals, 15 stars, 20 timers, a best score of 50 and 500 deaths, only these badges
		// are expected.
		Assert.Equal("BrTr BrPo ArPo Teschio ", shown);
		Assert.Equal("50", Host.Text("Puntini1"));
		Assert.Equal("500", Host.Text("ScrittaMorti2"));
	}

	[Fact]
	public void MusicFadesAndMuteButtonTogglesAndSwapsItsIcon()
	{
		Controller c = Host.Avvia("Eva");
		// SetMusica switches the clip to musiche[2] at once, and 40 frames bring the fade-in to
		// full volume.
		c.SetMusica(2);
		Assert.Same(c.musiche[2], c.audio.clip);
		Scene.Run(40);
		Assert.Equal(1f, c.audio.volume);
		c.StartCoroutine(c.FadeOut(0.07f));
		Scene.Run(40);
		Assert.Equal(0f, c.audio.volume);
		c.audio.clip = c.musiche[0];
		// SetMusicaMenu leaves musiche[0] playing when it is already the clip.
		c.SetMusicaMenu(3);
		Assert.Same(c.musiche[0], c.audio.clip);
		GUITextureCustom muto = Host.Get<GUITextureCustom>("Muto");
		Assert.Equal("Muto", muto.gui.texture.name);
		// The point (920, 700) is where the mute button lies on screen. Each press-and-release
		// toggles mute, the listener volume, the saved flag and the icon texture.
		Host.Premi(920, 700);
		Assert.True(c.muto);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("MutoNon", muto.gui.texture.name);
		Assert.True(PlayerPrefsX.GetBool("Muto"));
		Host.Premi(920, 700);
		Assert.False(c.muto);
		Assert.Equal("Muto", muto.gui.texture.name);
	}
}
