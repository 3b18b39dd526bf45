// The host's part of the example: the game's scenes in build order, each built from the game's own
// classes with the fields that the inspector would give them. Clips and art are blank placeholders;
// one screen pixel is one world unit, and every scene has its main camera at z -10.
using UnityEngine;

/// <summary>
/// Each builder runs inside Engine.Load after the old scene's unkept objects are gone, so it makes
/// every object its scene needs, starting with the camera.
/// </summary>
public static class Scene
{
	/// <summary>The build order; the Controller shows the lives display in scene 1.</summary>
	public static void AddAll()
	{
		// Call order is the build index: Avvio is 0, the scene Engine.Frame loads by itself on the
		// first frame, and "2" is 12; LoadLevel by name searches this list.
		Engine.AddScene("Avvio", Avvio);
		Engine.AddScene("Menu", Menu);
		Engine.AddScene("MettiNome", MettiNome);
		Engine.AddScene("MenuCloud", MenuCloud);
		Engine.AddScene("MenuCarnival", MenuCloud);
		Engine.AddScene("MenuSpace", MenuCloud);
		Engine.AddScene("Shop", () => Shop(false));
		Engine.AddScene("ShopIndietro", () => Shop(true));
		Engine.AddScene("Skip", () => { Camera(); Button("Skip", 500, 300).skipper = true; });
		Engine.AddScene("Sorry", Camera);
		Engine.AddScene("Infinity", () => Level(0, true));
		Engine.AddScene("1", () => Level(1, false));
		Engine.AddScene("2", () => Level(2, false));
	}

	public static void Run(int frames)
	{
		// Engine.Frame steps 0.02 s by default, so at timeScale 1 Run(60) moves game time on by
		// 1.2 s.
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	/// <summary>The player points at the object, presses the mouse button and lets it go.</summary>
	public static void Click(string name)
	{
		// Find sees only active objects, so a name that is missing or inactive leaves it null and
		// this line throws.
		Vector3 p = GameObject.Find(name).transform.position;
		// The first frame only places the pointer, with the button up, so the object under it gets
		// OnMouseOver before the press.
		Input.SetMouse(p, false);
		Engine.Frame();
		// SetMouse stamps the press with Engine.frame + 1, the number the next Frame reaches after
		// its increment, so that frame sees GetMouseButtonDown and records the pressed object.
		Input.SetMouse(p, true);
		Engine.Frame();
		// The release frame sends OnMouseUp to the pressed object; a click costs three frames,
		// 0.06 s at the default step.
		Input.SetMouse(p, false);
		Engine.Frame();
	}

	/// <summary>The player flies the open level: thrust held for the first held frames of every cycle, until the level ends.</summary>
	public static void Fly(int held, int cycle)
	{
		ControllerLivello level = GameObject.Find("111_ControllerLivello").GetComponent<ControllerLivello>();
		// The cap of 3000 frames is 60 s of game time; the loop ends sooner once the level sets
		// flag.
		for (int i = 0; i < 3000 && !level.flag; i++)
		{
			// With held 5 and cycle 15, i % 15 from 0 to 4 means thrust and 5 to 14 means none, so
			// Space is down a third of the time.
			Input.SetKey(KeyCode.Space, i % cycle < held);
			Engine.Frame();
		}
		Input.SetKey(KeyCode.Space, false);
	}

	public static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		// The parent is set first, so the position below is taken as a world position and stored
		// relative to the parent.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	public static T Add<T>(string name, float x = 0, float y = 0, GameObject parent = null) where T : Component, new()
	{
		// AddComponent leaves public strings as "" and arrays empty, so builders set only the
		// fields a scene uses.
		return Make(name, x, y, parent).AddComponent<T>();
	}

	public static GameObject Solid(string name, string tag, float x, float y, float width, float height)
	{
		GameObject g = Make(name, x, y);
		g.tag = tag;
		g.AddComponent<Collider>().size = new Vector3(width, height, 1);
		return g;
	}

	public static PulsanteNONgui Button(string name, float x, float y)
	{
		return Solid(name, "Untagged", x, y, 30, 30).AddComponent<PulsanteNONgui>();
	}

	static AudioClip[] Clips(int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = new AudioClip();
		return clips;
	}

	static TextMesh[] Texts(GameObject parent, params string[] names)
	{
		TextMesh[] texts = new TextMesh[names.Length];
		for (int i = 0; i < names.Length; i++) texts[i] = Add<TextMesh>(names[i], 0, 0, parent);
		return texts;
	}

	static GameObject[] Hidden(params string[] names)
	{
		GameObject[] objects = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) objects[i] = Make(names[i]);
		return objects;
	}

	static GameObject[] Row(string name)
	{
		GameObject[] row = new GameObject[30];
		for (int i = 0; i < 30; i++)
		{
			// Names count from 1: Row("Stella") gives Stella1 to Stella30, all inactive, so Find
			// skips them and only the arrays reach them.
			row[i] = Make(name + (i + 1));
			row[i].SetActive(false);
		}
		return row;
	}

	public static void Camera()
	{
		GameObject camera = Make("Main Camera");
		// Camera.main finds the camera by this tag; without it Engine.Mouse casts no ray and no
		// click lands.
		camera.tag = "MainCamera";
		// From z -10 the ray runs along +z and reaches every box whose far face is at -10 or
		// beyond, such as the ones at z 0.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
	}

	static void Avvio()
	{
		Camera();
		Controller c = Add<Controller>("111_Controller");
		c.gameObject.AddComponent<AudioSource>();
		c.viteGUI = Make("ViteGUI", 0, 0, c.gameObject);
		c.scritteVite = Texts(c.viteGUI, "Vite1", "Vite2");
		c.timer = Make("Timer", 0, 0, c.gameObject);
		c.scritteTimer = Texts(c.timer, "Minuti1", "Minuti2", "Secondi1", "Secondi2", "ScrittaTimer");
		c.scritteNome = new TextMesh[2];
		c.scritteMorti = new TextMesh[2];
		c.musiche = Clips(6);
	}

	static void Menu()
	{
		Camera();
		SensoriGenerici s = Add<SensoriGenerici>("Sensori");
		s.musicaMenu = s.statistiche = s.trofei = s.sbloccaMondi = s.punti = s.numMorti = true;
		Texts(null, "ContaTraguardi", "ContaTraguardi1", "ContaStelle", "ContaStelle1", "ContaCrono", "ContaCrono1", "Punti1", "Punti2", "Punti3",
			"Punti4", "Punti5", "Puntini1", "Puntini2", "Puntini3", "Puntini4", "Puntini5", "ScrittaMorti1", "ScrittaMorti2");
		Hidden("BrTr", "ArTr", "OrTr", "BrSt", "ArSt", "OrSt", "BrCr", "ArCr", "OrCr", "BrPo", "ArPo", "OrPo", "Teschio", "BarrieraCarnival", "BarrieraSpace");
		Button("Livello1", 200, 400).livello = "1";
		Button("Infinito", 300, 400).livello = "Infinity";
		GUITextureCustom muto = Add<GUITextureCustom>("Muto", 0, 0);
		muto.gui = muto.gameObject.AddComponent<GUITexture>();
		muto.tipoPulsante = "Muto";
		muto.x = muto.y = 0.9f;
		muto.width = muto.height = 0.1f;
		muto.schiacciabile = muto.attivo = true;
	}

	static void MettiNome()
	{
		Camera();
		SensoriGenerici s = Add<SensoriGenerici>("Sensori");
		s.trovaNome = s.tastiera = true;
		Texts(null, "Nome1", "Nome2");
		string lettere = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		for (int i = 0; i < lettere.Length; i++)
		{
			PulsanteNONgui tasto = Button("Tasto" + lettere[i], 40 + 36 * i, 300);
			tasto.letteraPulsante = true;
			tasto.lettera = "" + lettere[i];
		}
		PulsanteNONgui del = Button("TastoDel", 980, 250);
		del.letteraPulsante = true;
		del.lettera = "del";
		// The grey overlay shares OK's x and y at z -1, spanning -1.5 to -0.5 against OK's -0.5 to
		// 0.5; Raycast takes the nearest front face, so the overlay is hit first.
		Button("OK", 500, 100).livello = "Menu";
		// The grey overlay lies in front of OK and catches the click while the name is empty.
		Solid("PulsanteOKGrey", "Untagged", 500, 100, 30, 30).transform.position = new Vector3(500, 100, -1);
	}

	static void MenuCloud()
	{
		Camera();
		CreaStelle c = Add<CreaStelle>("CreaStelle");
		c.grigio = Row("Grigio");
		c.traguardo = Row("Traguardo");
		c.traguardoG = Row("TraguardoG");
		c.stella = Row("Stella");
		c.stellaG = Row("StellaG");
		c.crono = Row("Crono");
		c.cronoG = Row("CronoG");
	}

	static void Shop(bool indietro)
	{
		Camera();
		Add<Shop>("ShopController");
		PulsanteNONgui chiave = Button("CompraChiave", 200, 300);
		// Chiave and Cuori are the two strings Shop.CompraOggetti acts on.
		chiave.prodotto = "Chiave";
		chiave.overlay = Make("OverlayChiave");
		PulsanteNONgui cuori = Button("CompraCuori", 400, 300);
		cuori.prodotto = "Cuori";
		cuori.overlay = Make("OverlayCuori");
		if (indietro) Button("Indietro", 100, 100).tornaIndietro = true;
	}

	/// <summary>A level of the Clouds world (numero from 1), or the infinity run: the rocket starts at x 0 between a deadly floor and ceiling.</summary>
	static void Level(int numero, bool infinity)
	{
		Camera();
		// Find skips inactive objects, so lookups of 111_Controller reach an active one, such as
		// Avvio's, and never this prefab.
		GameObject prefab = Make("111_Controller");
		prefab.SetActive(false);
		ControllerLivello l = Add<ControllerLivello>("111_ControllerLivello");
		l.gameObject.AddComponent<AudioSource>();
		l.livello = numero;
		l.mondo = "Clouds";
		l.infinity = infinity;
		l.controllerPrefab = prefab;
		l.tempoPuntatore = 5;
		l.suoni = Clips(5);
		l.overlay = Make("Overlay");
		l.overlay.AddComponent<Renderer>();
		l.youLose = Make("YouLose");
		l.youWin = Make("YouWin");
		l.stellaTexture = Make("StellaTexture");
		l.cronoTexture = Make("CronoTexture");
		l.traguardoTexture = Make("TraguardoTexture");
		l.stellaFX = Make("StellaFX");
		l.stellaFX.SetActive(false);
		l.score = Add<TextMesh>("Score");
		l.scoreMini = Add<TextMesh>("ScoreMini");
		l.numeri = Hidden("Tre", "Due", "Uno");
		l.ripeti = Button("Ripeti", 300, -200).gameObject;
		l.ripeti.GetComponent<PulsanteNONgui>().ripeti = true;
		l.esci = Button("Esci", 100, -200).gameObject;
		l.esci.GetComponent<PulsanteNONgui>().livello = "Menu";
		l.next = Button("Next", 500, -200).gameObject;
		if (infinity) l.next.GetComponent<PulsanteNONgui>().submit = true;
		else l.next.GetComponent<PulsanteNONgui>().next = true;
		PulsanteNONgui chiave = Button("PulsanteChiave", 500, -300);
		chiave.key = true;
		chiave.scritte = Texts(chiave.gameObject, "ScrittaChiave1", "ScrittaChiave2");
		l.pulsanteChiave = chiave.gameObject;
		l.ripetiPos = Make("RipetiPos", 300, 300).transform;
		l.esciPos = Make("EsciPos", 100, 300).transform;
		l.nextPos = Make("NextPos", 500, 300).transform;
		l.scrittaPos = Make("ScrittaPos", 300, 500).transform;
		l.scorePos = Make("ScorePos", 300, 400).transform;
		l.stellaPos = Make("StellaPos", 200, 400).transform;
		l.traguardoPos = Make("TraguardoPos", 300, 400).transform;
		l.cronoPos = Make("CronoPos", 400, 400).transform;
		GameObject pausa = Solid("Pausa", "Untagged", 900, 700, 30, 30);
		pausa.AddComponent<PulsanteNONgui>().spausa = true;
		GUITextureCustom g = pausa.AddComponent<GUITextureCustom>();
		g.gui = pausa.AddComponent<GUITexture>();
		g.tipoPulsante = "Pausa";
		Button("MenuPausa", 800, 700).livello = "Menu";

		Razzo r = Add<Razzo>("Razzo");
		// With the Rigidbody, Engine.Physics moves the rocket by its velocity each frame; the
		// default collider is a 1 by 1 by 1 box.
		r.gameObject.AddComponent<Rigidbody>();
		r.gameObject.AddComponent<Collider>();
		r.fermo = true;
		r.velocita = 5;
		r.velMax = 10;
		r.gravita = 60;
		r.potenza = 120;
		r.esplosione = Make("Esplosione");
		r.esplosione.SetActive(false);
		// Floor and ceiling span x -10 to 70 and are 1 thick at y -8 and 8; the rocket's 1-unit
		// box touches them once its centre reaches y -7 or 7.
		Solid("Pavimento", "Mortale", 30, -8, 80, 1);
		Solid("Soffitto", "Mortale", 30, 8, 80, 1);
		if (infinity)
		{
			// SubmitScore takes dreamloLeaderBoard from its own object, so both go on this one.
			GameObject dreamlo = Make("dreamloPrefab");
			dreamlo.AddComponent<dreamloLeaderBoard>();
			dreamlo.AddComponent<SubmitScore>();
			Add<GeneraCuori>("GeneraCuori", 28).oggetti = Hidden("Cuore", "Moneta", "Asteroide", "Vuoto");
			Add<RandomGeneratore>("RandomGeneratore", 56).oggetti = Hidden("Muro", "Nemico", "Cannone", "Blocco");
			return;
		}
		Make("Puntatore");
		Make("TraguardoFine", 20, 0);
		// The star is a 1-unit box on the start line: a rocket at y 0 touches it once its centre
		// reaches x 9.
		Solid("Stella", "Stella", 10, 0, 1, 1);
		// The goal spans y -10 to 10, more than the gap the rocket can fly in, so the rocket
		// touches it at x 20 at any height it can reach.
		Solid("Traguardo", "Traguardo", 21, 0, 1, 20);
	}
}
