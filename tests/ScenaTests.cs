/*
 * Exercises the reusable scene behaviours one component at a time: buttons and touch,
 * screen-fraction GUI textures, world menus, scrolling lists, enemies, moving scenery, and
 * language- or platform-dependent objects. Several tests build objects directly with Scene.Add and
 * the Gui helper after Engine.Reset, instead of loading a whole scene, so only the component under
 * test runs. Positions and values are read after fixed counts of frames through the shared engine.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScenaTests
{
	/// <summary>
	/// The texture is 0.2 by 0.1 of the screen, centred on (x, y), and active and pressable from
	/// the start.
	/// </summary>
	static GUITextureCustom Gui(string tipo, float x, float y)
	{
		GUITextureCustom g = Scene.Add<GUITextureCustom>(tipo);
		g.gui = g.gameObject.AddComponent<GUITexture>();
		g.tipoPulsante = tipo;
		g.x = x;
		g.y = y;
		g.width = 0.2f;
		g.height = 0.1f;
		g.attivo = g.schiacciabile = true;
		return g;
	}

	[Fact]
	public void ButtonsActOnAMouseReleaseOrATapButNotAfterADrag()
	{
		Host.Avvia("Eva");
		// The new Quit button needs one frame to start before it can be clicked. Quitting keeps
		// the saved name.
		Scene.Button("Quit", 700, 100).quit = true;
		Engine.Frame();
		Scene.Click("Quit");
		Assert.True(Engine.quit);
		Assert.Equal("Eva", PlayerPrefs.GetString("Nome"));
		Application.platform = RuntimePlatform.Android;
		Host.Apri("Menu");
		Vector3 p = GameObject.Find("Livello1").transform.position;
		// A moved touch followed by its release counts as a drag and opens nothing. A later
		// release alone is a tap and opens level "1".
		Host.Tocca(p, TouchPhase.Moved, 20);
		Host.Tocca(p, TouchPhase.Ended);
		Assert.Equal("Menu", Application.loadedLevelName);
		Host.Tocca(p, TouchPhase.Ended);
		Assert.Equal("1", Application.loadedLevelName);
	}

	[Fact]
	public void GuiTextureLaysOutFromScreenFractionsCascadesBouncesAndHides()
	{
		Engine.Reset();
		Scene.Camera();
		GUITextureCustom g = Gui("Livello", 0.5f, 0.25f);
		g.cascata = true;
		g.velCascata = 10;
		g.maxCascata = 1;
		g.delayCascata = 0.1f;
		GUITextureCustom m = Gui("Movente", 0.25f, 0.5f);
		m.movente = true;
		m.moventeSX = 0.2f;
		m.moventeDX = 0.3f;
		m.moventeVelocita = 0.5f;
		GUITextureCustom h = Gui("Scompare", 0.5f, 0.5f);
		h.scomparsa = true;
		Scene.Run(5);
		// On a 1024×768 screen, 0.2 × 1024 = 204.8 and 0.1 × 768 = 76.8. The inset is centred, so
		// 0.5 × 1024 − 102.4 = 409.6 and 0.25 × 768 − 38.4 = 153.6.
		Assert.Equal(new[] { 409.6f, 153.6f, 204.8f, 76.8f }, new[] { g.gui.pixelInset.x, g.gui.pixelInset.y, g.gui.pixelInset.width, g.gui.pixelInset.height });
		Assert.Equal(0, g.transform.position.x);
		// The cascade begins after its delay, and the texture is inactive while its x moves
		// between 0.1 and 0.9. Five frames later it is active again.
		Scene.Run(3);
		Assert.False(g.attivo);
		Assert.InRange(g.transform.position.x, 0.1f, 0.9f);
		Scene.Run(5);
		// The moving texture has turned around and stays between its limits 0.2 and 0.3, with its
		// inset following the same centring formula.
		Assert.True(m.direzione);
		Assert.InRange(m.x, 0.2f, 0.3f);
		Assert.Equal(m.x * 1024 - 102.4f, m.gui.pixelInset.x, 3);
		Scene.Run(5);
		Assert.True(g.attivo);
		Assert.True(h.gui.enabled);
		// Moving the camera to x 24 disables the hiding texture within one frame.
		Camera.main.transform.position = new Vector3(24, 0, -10);
		Engine.Frame();
		Assert.False(h.gui.enabled);
	}

	[Fact]
	public void GuiButtonsOpenALevelOrQuitAndArrowsShowOnlyOnAndroid()
	{
		Host.Avvia("Eva");
		GameObject freccia = Gui("FrecciaDx", 0.1f, 0.1f).gameObject;
		GameObject controlli = Gui("Controlli", 0.2f, 0.1f).gameObject;
		Gui("Livello", 0.5f, 0.5f).livello = "1";
		Engine.Frame();
		// On desktop, arrow and control textures are hidden. A press at (512, 384), the screen
		// centre, opens the level button's scene.
		Assert.False(freccia.activeSelf || controlli.activeSelf);
		Host.Premi(512, 384);
		Assert.Equal("1", Application.loadedLevelName);
		Gui("Esci", 0.5f, 0.5f);
		Engine.Frame();
		Host.Premi(512, 384);
		Assert.True(Engine.quit);
		Application.platform = RuntimePlatform.Android;
		freccia = Gui("FrecciaSu", 0.1f, 0.1f).gameObject;
		controlli = Gui("Controlli", 0.2f, 0.1f).gameObject;
		Engine.Frame();
		Assert.True(freccia.activeSelf && controlli.activeSelf);
	}

	[Fact]
	public void WorldMenusCoverLockedLevelsAndShowEarnedBadges()
	{
		Controller c = Host.Avvia("Eva");
		// Level 1 gets its goal and star, level 2 its timer, and entry 31 is marked. Each menu
		// should then cover its locked tiles and show coloured or grey badges to match.
		c.livelliNormale[1] = c.livelliStella[1] = c.livelliTempo[2] = c.livelliNormale[31] = true;
		Host.Apri("MenuCloud");
		CreaStelle s = Host.Get<CreaStelle>("CreaStelle");
		Assert.Equal(new[] { false, false, true }, s.grigio.Take(3).Select(g => g.activeSelf));
		Assert.True(s.traguardo[0].activeSelf && s.stella[0].activeSelf && s.crono[1].activeSelf && s.traguardoG[1].activeSelf && s.cronoG[0].activeSelf);
		Assert.False(s.traguardoG[0].activeSelf || s.stellaG[0].activeSelf || s.traguardo[1].activeSelf);
		Host.Apri("MenuSpace");
		Assert.True(Host.Get<CreaStelle>("CreaStelle").grigio[0].activeSelf);
		Host.Apri("MenuCarnival");
		s = Host.Get<CreaStelle>("CreaStelle");
		// In MenuCarnival the second tile is uncovered, and the first level's goal badge shows.
		Assert.Equal(new[] { true, false, true }, s.grigio.Take(3).Select(g => g.activeSelf));
		Assert.True(s.traguardo[0].activeSelf);
	}

	[Fact]
	public void MenusScrollByMouseAndTouchAndSpringBackInsideTheLimits()
	{
		Engine.Reset();
		Scroll s = Scene.Add<Scroll>("Lista");
		s.speed = 1;
		s.limiteMin = -10;
		// With the mouse held and Mouse X at 1, 20 frames move the list to −20. After release it
		// springs back inside −10 to −8.3.
		Input.SetAxis("Mouse X", 1);
		Input.SetMouse(new Vector3(), true);
		Scene.Run(20);
		Assert.Equal(-20, s.transform.position.x, 3);
		Input.SetMouse(new Vector3(), false);
		Scene.Run(10);
		Assert.InRange(s.transform.position.x, -10, -8.3f);
		Application.platform = RuntimePlatform.Android;
		ScrollY y = Scene.Add<ScrollY>("ListaY");
		y.speed = 1;
		y.limiteMax = 1;
		Engine.Frame();
		// On Android, ten moved touches of −10 in y take the vertical list to 3.5. Five frames
		// then bring it back within 0 to 1.
		for (int i = 0; i < 10; i++) Host.Tocca(new Vector3(), TouchPhase.Moved, 0, -10);
		Assert.Equal(3.5f, y.transform.position.y, 3);
		Scene.Run(5);
		Assert.InRange(y.transform.position.y, 0, 1);
	}

	[Fact]
	public void CannonFiresAtTheRocketEnemyHomesInAndExplodesMagicBlockFades()
	{
		Host.Avvia("Eva");
		Scene.Click("Livello1");
		Engine.Frame();
		ControllerLivello l = Host.Get<ControllerLivello>("111_ControllerLivello");
		Scene.Run(110);
		Vector3 p = l.player.transform.position;
		// The shot starts inactive with a Rigidbody, so that firing can be seen as it becomes
		// active with a velocity.
		GameObject colpo = Scene.Make("Colpo");
		colpo.AddComponent<Rigidbody>();
		colpo.SetActive(false);
		// The cannon sits 10 right of and 5 below the rocket, so its shot of speed 10 leaves
		// leftward and upward.
		Cannone k = Scene.Add<Cannone>("Cannone", p.x + 10, p.y - 5);
		k.munizioni = new[] { colpo };
		k.potenza = 10;
		k.ricarica = 0.5f;
		Nemico n = Scene.Add<Nemico>("Nemico", p.x + 4, p.y + 1);
		n.gameObject.AddComponent<Collider>();
		// The enemy faces −x, away from the rocket 4 units to its left, and has to turn to home
		// in. After 30 frames it has exploded: hidden, with its explosion shown, its sound on the
		// level's audio, and the rocket still alive.
		n.transform.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 0));
		n.velocita = 5;
		n.damping = 10;
		n.suono = new AudioClip();
		n.esplosione = Scene.Make("Boom");
		BloccoMagico b = Scene.Add<BloccoMagico>("Blocco", p.x + 4, 30);
		b.gameObject.AddComponent<Renderer>();
		b.gameObject.AddComponent<Collider>();
		b.ratio = 10;
		b.scompari = true;
		Engine.Frame();
		// A fading magic block drops to alpha 0.35–0.4 and turns off its collider within one
		// frame.
		Assert.InRange(b.renderer.material.color.a, 0.35f, 0.4f);
		Assert.False(b.collider.enabled);
		Scene.Run(30);
		Assert.True(colpo.activeSelf);
		Assert.Equal(10, colpo.rigidbody.velocity.magnitude, 3);
		Assert.True(colpo.rigidbody.velocity.x < 0 && colpo.rigidbody.velocity.y > 0);
		Assert.False(n.gameObject.activeSelf);
		Assert.True(n.esplosione.activeSelf);
		Assert.Same(n.suono, l.audio.clip);
		Assert.True(l.player.gameObject.activeSelf);
	}

	[Fact]
	public void SceneryMoves()
	{
		Engine.Reset();
		Scene.Camera();
		Ingrandisci i = Scene.Add<Ingrandisci>("I");
		i.x = 1;
		i.velocita = 90;
		Muovi m = Scene.Add<Muovi>("M");
		m.y = 2;
		m.velocita = 90;
		MuoviSmooth s = Scene.Add<MuoviSmooth>("S");
		s.x = 3;
		s.velocita = 30;
		Rotazione r = Scene.Add<Rotazione>("R");
		r.z = 90;
		MuoviBackground b = Scene.Add<MuoviBackground>("B", 5);
		b.velocita = 0.5f;
		FakeRazzo f = Scene.Add<FakeRazzo>("F", 29.5f);
		f.velocita = 1;
		MoveTo t = Scene.Add<MoveTo>("T");
		t.x = 10;
		t.tempo = 1;
		t.distruggi = true;
		Engine.Frame();
		// The camera is moved after the first frame. After 50 frames, each mover has reached its
		// listed value, and the background ends at the camera's x of 10.
		Camera.main.transform.position = new Vector3(10, 0, -10);
		Scene.Run(49);
		Assert.Equal(2, i.transform.localScale.x, 3);
		Assert.Equal(2, m.transform.localPosition.y, 3);
		Assert.Equal(1.5f, s.transform.localPosition.x, 3);
		Assert.Equal(1, (r.transform.rotation * new Vector3(1, 0, 0)).y, 3);
		Assert.Equal(10, b.transform.position.x, 3);
		// The fake rocket, started at 29.5, ends between −30 and −29.
		Assert.InRange(f.transform.position.x, -30, -29);
		// MoveTo reaches x 10 after 50 more frames, and 60 frames after that its object is gone.
		Scene.Run(50);
		Assert.Equal(10, t.transform.position.x, 3);
		Scene.Run(60);
		Assert.False(t.gameObject.activeSelf);
	}

	[Fact]
	public void TextFollowsTheSystemLanguageAndAndroidOnlyObjectsHideOnDesktop()
	{
		Engine.Reset();
		// With an Italian system, the Italian text and the resize font size are used, and the
		// Android-only object hides on desktop. English on Android shows the English text and
		// keeps the object.
		Application.systemLanguage = SystemLanguage.Italian;
		LanguageText t = Scene.Add<LanguageText>("Testo");
		t.gameObject.AddComponent<TextMesh>();
		t.italiano = "Gioca";
		t.inglese = "Play";
		t.resize = 40;
		GameObject solo = Scene.Add<SoloAndroid>("Solo").gameObject;
		Engine.Frame();
		Assert.Equal("Gioca", t.GetComponent<TextMesh>().text);
		Assert.Equal(40, t.GetComponent<TextMesh>().fontSize);
		Assert.False(solo.activeSelf);
		Application.systemLanguage = SystemLanguage.English;
		Application.platform = RuntimePlatform.Android;
		t = Scene.Add<LanguageText>("Testo2");
		t.gameObject.AddComponent<TextMesh>();
		t.inglese = "Play";
		solo = Scene.Add<SoloAndroid>("Solo2").gameObject;
		Engine.Frame();
		Assert.Equal("Play", t.GetComponent<TextMesh>().text);
		Assert.True(solo.activeSelf);
	}
}
