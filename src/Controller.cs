/*
 * Keeps one game-state object alive across scenes, holding lives, keys, deaths, the player name,
 * per-level completion flags, best scores, mute state and background music. Start loads that state
 * from PlayerPrefs, or writes fresh defaults on first run, then fades the music in and opens
 * either the naming scene or the menu. Scene scripts call its methods to fill named text objects,
 * change lives, keys and music, and save; Salva also runs on quit. Once Main schedules
 * GuardaSeFinito every second, a 30-minute lives refill countdown runs, and it survives restarts
 * through ricarica and the saved refill time text.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Controller : MonoBehaviour
{
	/// <summary>
	/// Completion flags per level, indexed 0 to 90; Conta and CaricaInizio index up to 90, so each
	/// array needs at least 91 entries.
	/// </summary>
	public bool[] livelliNormale;

	public bool[] livelliStella;

	public bool[] livelliTempo;

	public bool android;

	/// <summary>
	/// Lives; Update caps this at 60, while the refill and the displayed "/30" use 30 as the normal
	/// full value.
	/// </summary>
	public int vite;

	public int chiavi;

	public int morti;

	public int traguardi;

	public int stelle;

	public int cronometri;

	public int[] bestScores;

	public bool muto;

	public TextMesh[] punti;

	public TextMesh[] puntini;

	public TextMesh[] scritteMorti;

	public TextMesh[] scritteNome;

	public TextMesh[] scritteVite;

	public GameObject viteGUI;

	public bool prima;

	public bool salvare;

	public GameObject salvatore;

	public int primaVolta;

	public GameObject puntone;

	public int lastScore;

	public GameObject[] trofei;

	public AudioClip[] musiche;

	public string nome;

	public GameObject pulsanteGreyed;

	public int livelloDaSkippare;

	public int livelloAttuale;

	public int livelloVecchio;

	[NonSerialized()]
	public DateTime oraVecchia;

	[NonSerialized()]
	public DateTime oraRefill;

	/// <summary>
	/// True while a refill countdown is running; it is saved with the refill time so Carica can
	/// resume the countdown.
	/// </summary>
	public bool ricarica;

	public TextMesh[] scritteTimer;

	public GameObject timer;

	private string testoOraRefill;

	private TimeSpan differenza;

	public void Awake()
	{
		// Without this, the first LoadLevel in Start would destroy the object and all the state it
		// holds.
		DontDestroyOnLoad(transform.gameObject);
	}

	public IEnumerator Start()
	{
		// The flag turns off the lives GUI (Update) and the desktop-only key shortcuts on other
		// platforms.
		if (Application.platform == RuntimePlatform.Android) android = true;
		livelliNormale = new bool[91];
		livelliStella = new bool[91];
		livelliTempo = new bool[91];
		livelliNormale[0] = true;
		trofei = new GameObject[13];
		bestScores = new int[5];
		punti = new TextMesh[5];
		puntini = new TextMesh[5];
		prima = true;
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run takes CaricaInizio, which
		// stores 1 and routes later runs to Carica.
		primaVolta = PlayerPrefs.GetInt("PrimaVolta");
		if (primaVolta == 0) CaricaInizio();
		else Carica();
		viteGUI.SetActive(false);
		yield return new WaitForSeconds(1f);
		prima = false;
		// Volume is set to 0 first because FadeIn only ramps up from exactly zero.
		audio.volume = 0;
		StartCoroutine(FadeIn(0.07f));
		if (string.IsNullOrEmpty(nome)) Application.LoadLevel("MettiNome");
		else Application.LoadLevel("Menu");
		if (muto) AudioListener.volume = 0; else AudioListener.volume = 1;
		audio.Play();
	}

	public void Update()
	{
		// In the shop, a full count of 30 or more has no countdown to show.
		if (Application.loadedLevelName == "Shop" || Application.loadedLevelName == "ShopIndietro")
			if (vite >= 30)
				timer.SetActive(false);

		if (!android) viteGUI.SetActive(false);
		if (vite > 60) vite = 60;
		// Shift+Delete wipes every saved key and rebuilds defaults; Shift+L jumps to the shop.
		// Both only work off Android.
		if (Input.GetKey(KeyCode.Delete) && Input.GetKey(KeyCode.LeftShift) && !android)
		{
			PlayerPrefs.DeleteAll();
			CaricaInizio();
			Debug.Log("Cancellato!");
		}
		if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.L) && !android) Application.LoadLevel("Shop");
		// Keeps the lives display at a fixed offset of (12, 9, 2) from the main camera each frame.
		viteGUI.transform.position = new Vector3(Camera.main.transform.position.x + 12, Camera.main.transform.position.y + 9, Camera.main.transform.position.z + 2);
		if (Application.loadedLevelName == "Shop") SetVite();
	}

	public void GuardaSeFinito()
	{
		// Per one-second tick below 30 lives: with no countdown, PrendiOra starts one 30 minutes
		// ahead; once the clock passes oraRefill, lives refill and the countdown ends; before
		// that, the remaining time is shown. After a restart, a countdown that expired while the
		// game was closed refills on the first tick.
		if (vite < 30)
		{
			if (!ricarica)
			{
				PrendiOra();
				timer.SetActive(true);
			}
			if (DateTime.Now > oraRefill && ricarica)
			{
				Refilla();
				timer.SetActive(false);
				ricarica = false;
			}
			if (DateTime.Now < oraRefill)
				MostraRimanente();
		}
	}

	public void MostraRimanente()
	{
		// Minutes and Seconds are TimeSpan components, not totals, and are not zero-padded: 12 min
		// 5 s left shows "12" and "5".
		differenza = oraRefill.Subtract(DateTime.Now);
		scritteTimer[0].text = differenza.Minutes.ToString();
		scritteTimer[1].text = differenza.Minutes.ToString();
		scritteTimer[2].text = differenza.Seconds.ToString();
		scritteTimer[3].text = differenza.Seconds.ToString();
	}

	public void PrendiOra()
	{
		oraRefill = DateTime.Now.AddMinutes(30);
		// testoOraRefill holds the text form that Salva writes to prefs. Carica parses it back with
		// DateTime.TryParse.
		testoOraRefill = oraRefill.ToString();
		Debug.Log(testoOraRefill);
		Debug.Log(oraRefill);
		ricarica = true;
	}

	public void Refilla()
	{
		// Only raises lives to 30, so a count above 30 is left as is.
		if (vite < 30) vite = 30;
		SetVite();
		Debug.Log("Refillato");
	}

	public void SbloccaMondi()
	{
		// Each barrier opens only when all three totals reach its thresholds, e.g. 30 finishes, 15
		// stars and 20 timed levels for the first.
		if (traguardi >= 30 && stelle >= 15 && cronometri >= 20) GameObject.Find("BarrieraCarnival").SetActive(false);
		if (traguardi >= 60 && stelle >= 40 && cronometri >= 45) GameObject.Find("BarrieraSpace").SetActive(false);
	}

	public void Statistiche()
	{
		// Each total is written to two text objects.
		GameObject.Find("ContaTraguardi").GetComponent<TextMesh>().text = traguardi.ToString();
		GameObject.Find("ContaTraguardi1").GetComponent<TextMesh>().text = traguardi.ToString();
		GameObject.Find("ContaStelle").GetComponent<TextMesh>().text = stelle.ToString();
		GameObject.Find("ContaStelle1").GetComponent<TextMesh>().text = stelle.ToString();
		GameObject.Find("ContaCrono").GetComponent<TextMesh>().text = cronometri.ToString();
		GameObject.Find("ContaCrono1").GetComponent<TextMesh>().text = cronometri.ToString();
	}

	public void NascondiTimer()
	{
		scritteTimer[4].gameObject.SetActive(false);
	}

	public void RicaricaCuori()
	{
		ricarica = false;
		// Sets 60, the Update cap, and drops any running countdown.
		vite = 60;
		SetVite();
	}

	public void DaiCuori()
	{
		// This gift is capped at 30 and never lowers a higher count, say 45, bought with
		// RicaricaCuori.
		if (vite >= 30) return;
		vite += 10;
		if (vite > 30) vite = 30;
	}

	public void CompraChiave()
	{
		chiavi++;
	}

	public void Tastiera()
	{
		// Must run before AggiungiLettera, which uses this button reference.
		pulsanteGreyed = GameObject.Find("PulsanteOKGrey");
		if (string.IsNullOrEmpty(nome)) pulsanteGreyed.SetActive(true);
		else pulsanteGreyed.SetActive(false);
	}

	public void AggiungiLettera(string lettera)
	{
		audio.PlayOneShot(musiche[5]);
		// "del" removes the last character and is never appended; other input is appended only
		// while the name is under 20 characters.
		if (nome.Length < 20 && lettera != "del") nome += lettera;
		if (lettera == "del" && nome.Length > 0)
			nome = nome.Remove(nome.Length - 1);
		scritteNome[0].text = nome;
		scritteNome[1].text = nome;
		// The OK button stays greyed while the name is empty.
		if (string.IsNullOrEmpty(nome)) pulsanteGreyed.SetActive(true);
		else pulsanteGreyed.SetActive(false);
	}

	public void OnLevelWasLoaded(int level)
	{
		// Level numbers are build indices. At index 1 the lives display is turned on and
		// refreshed.
		if (level == 1)
		{
			viteGUI.SetActive(true);
			SetVite();
			if (vite == 30) timer.SetActive(false);
		}
		// The listed indices show the timer text; every other scene hides it.
		switch (level)
		{
		case 16:
		case 17:
		case 19:
		case 1:
		case 4:
		case 5:
		case 10:
			scritteTimer[4].gameObject.SetActive(true);
			return;
		}
		scritteTimer[4].gameObject.SetActive(false);
	}

	public void SetVite()
	{
		scritteVite[0].text = vite + "/30";
		scritteVite[1].text = vite + "/30";
	}

	public void Muto()
	{
		// Toggles on the listener's actual volume and keeps muto in step, so Start can restore the
		// choice next launch.
		if (AudioListener.volume == 0)
		{
			muto = false;
			AudioListener.volume = 1;
		}
		else
		{
			muto = true;
			AudioListener.volume = 0;
		}
	}

	public IEnumerator FadeIn(float velocita)
	{
		// Ramps volume from 0 to 1 in ten 0.1 steps with nine waits: at 0.07 s each, about 0.63 s.
		// It does nothing if volume isn't exactly 0.
		if (audio.volume == 0)
		{
			audio.volume = 0.1f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.2f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.3f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.4f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.5f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.6f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.7f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.8f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.9f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 1;
		}
	}

	public IEnumerator FadeOut(float velocita)
	{
		// Mirror of FadeIn, down to 0; it does nothing when already silent.
		if (audio.volume != 0)
		{
			audio.volume = 0.9f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.8f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.7f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.6f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.5f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.4f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.3f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.2f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0.1f;
			yield return new WaitForSeconds(velocita);
			audio.volume = 0;
		}
	}

	public void SetMusica(int brano)
	{
		// Zeroing first lets FadeIn's guard pass for the new clip.
		audio.volume = 0;
		audio.clip = musiche[brano];
		audio.Play();
		StartCoroutine(FadeIn(0.07f));
	}

	public void SetMusicaMenu(int brano)
	{
		// While musiche[0] is the clip, calls leave it playing without a restart.
		if (audio.clip != musiche[0])
		{
			audio.clip = musiche[brano];
			audio.Play();
		}
	}

	public void Trofei()
	{
		// GameObject.Find returns only active objects, so all thirteen must be active when this
		// runs; every trophy is then hidden and only those whose thresholds are met are shown
		// again.
		trofei[0] = GameObject.Find("BrTr");
		trofei[1] = GameObject.Find("ArTr");
		trofei[2] = GameObject.Find("OrTr");
		trofei[3] = GameObject.Find("BrSt");
		trofei[4] = GameObject.Find("ArSt");
		trofei[5] = GameObject.Find("OrSt");
		trofei[6] = GameObject.Find("BrCr");
		trofei[7] = GameObject.Find("ArCr");
		trofei[8] = GameObject.Find("OrCr");
		trofei[9] = GameObject.Find("BrPo");
		trofei[10] = GameObject.Find("ArPo");
		trofei[11] = GameObject.Find("OrPo");
		trofei[12] = GameObject.Find("Teschio");
		for (int a = 0; a < trofei.Length; a++) trofei[a].SetActive(false);
		if (traguardi >= 30) trofei[0].SetActive(true);
		if (traguardi >= 60) trofei[1].SetActive(true);
		if (traguardi >= 90) trofei[2].SetActive(true);
		if (stelle >= 30) trofei[3].SetActive(true);
		if (stelle >= 60) trofei[4].SetActive(true);
		if (stelle >= 90) trofei[5].SetActive(true);
		if (cronometri >= 30) trofei[6].SetActive(true);
		if (cronometri >= 60) trofei[7].SetActive(true);
		if (cronometri >= 90) trofei[8].SetActive(true);
		// Score trophies use only the top best score, at 15, 50 and 90.
		if (bestScores[0] >= 15) trofei[9].SetActive(true);
		if (bestScores[0] >= 50) trofei[10].SetActive(true);
		if (bestScores[0] >= 90) trofei[11].SetActive(true);
		if (morti >= 500) trofei[12].SetActive(true);
	}

	public void Salva()
	{
		// Totals are refreshed but not stored here; Carica rebuilds them from the flag arrays
		// through Conta.
		if (livelliNormale.Length > 0) Conta();
		PlayerPrefsX.SetBool("Ricarica", ricarica);
		PlayerPrefs.SetString("OraRefill", testoOraRefill);
		PlayerPrefs.SetInt("Vite", vite);
		PlayerPrefs.SetInt("Chiavi", chiavi);
		PlayerPrefs.SetString("Nome", nome);
		PlayerPrefs.SetInt("Morti", morti);
		PlayerPrefsX.SetBool("Muto", muto);
		PlayerPrefsX.SetBoolArray("LivelliNormale", livelliNormale);
		PlayerPrefsX.SetBoolArray("LivelliTempo", livelliTempo);
		PlayerPrefsX.SetBoolArray("LivelliStella", livelliStella);
		PlayerPrefs.SetInt("PrimaVolta", primaVolta);
		PlayerPrefs.SetInt("BestScores0", bestScores[0]);
		PlayerPrefs.SetInt("BestScores1", bestScores[1]);
		PlayerPrefs.SetInt("BestScores2", bestScores[2]);
		PlayerPrefs.SetInt("BestScores3", bestScores[3]);
		PlayerPrefs.SetInt("BestScores4", bestScores[4]);
		PlayerPrefs.Save();
		Debug.Log("Salvato!");
	}

	public void Carica()
	{
		chiavi = PlayerPrefs.GetInt("Chiavi");
		vite = PlayerPrefs.GetInt("Vite");
		morti = PlayerPrefs.GetInt("Morti");
		nome = PlayerPrefs.GetString("Nome");
		ricarica = PlayerPrefsX.GetBool("Ricarica");
		testoOraRefill = PlayerPrefs.GetString("OraRefill");
		// If the text doesn't parse, TryParse leaves oraRefill at DateTime.MinValue, which
		// GuardaSeFinito treats as already expired.
		DateTime.TryParse(testoOraRefill, out oraRefill);
		// These replace the 91-entry arrays from Start with the stored ones, whose length Conta
		// relies on.
		livelliNormale = PlayerPrefsX.GetBoolArray("LivelliNormale");
		livelliTempo = PlayerPrefsX.GetBoolArray("LivelliTempo");
		livelliStella = PlayerPrefsX.GetBoolArray("LivelliStella");
		muto = PlayerPrefsX.GetBool("Muto");
		bestScores[0] = PlayerPrefs.GetInt("BestScores0");
		bestScores[1] = PlayerPrefs.GetInt("BestScores1");
		bestScores[2] = PlayerPrefs.GetInt("BestScores2");
		bestScores[3] = PlayerPrefs.GetInt("BestScores3");
		bestScores[4] = PlayerPrefs.GetInt("BestScores4");
		if (livelliNormale.Length > 0) Conta();
		Debug.Log("Caricato!");
	}

	/// <summary>
	/// Resets progress to a new game, totals and best scores included, and writes the defaults at once.
	/// </summary>
	public void CaricaInizio()
	{
		primaVolta = 1;
		traguardi = 0;
		stelle = 0;
		cronometri = 0;
		bestScores = new int[5];
		// Level 0 stays unlocked; the loop below clears only 1 to 90.
		livelliNormale[0] = true;
		nome = string.Empty;
		morti = 0;
		chiavi = 0;
		ricarica = false;
		for (int a = 1; a <= 90; a++)
		{
			livelliNormale[a] = false;
			livelliStella[a] = false;
			livelliTempo[a] = false;
		}
		vite = 30;
		PlayerPrefs.SetInt("Vite", vite);
		PlayerPrefs.SetInt("Chiavi", chiavi);
		PlayerPrefs.SetInt("Traguardi", traguardi);
		PlayerPrefs.SetInt("Stelle", stelle);
		PlayerPrefs.SetInt("Cronometri", cronometri);
		PlayerPrefs.SetInt("Morti", morti);
		PlayerPrefsX.SetBool("Muto", muto);
		PlayerPrefsX.SetBoolArray("LivelliNormale", livelliNormale);
		PlayerPrefsX.SetBoolArray("LivelliTempo", livelliTempo);
		PlayerPrefsX.SetBoolArray("LivelliStella", livelliStella);
		PlayerPrefs.SetInt("PrimaVolta", primaVolta);
		PlayerPrefs.SetInt("BestScores0", bestScores[0]);
		PlayerPrefs.SetInt("BestScores1", bestScores[1]);
		PlayerPrefs.SetInt("BestScores2", bestScores[2]);
		PlayerPrefs.SetInt("BestScores3", bestScores[3]);
		PlayerPrefs.SetInt("BestScores4", bestScores[4]);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Each best score slot fills two text objects, one from each named set.
	/// </summary>
	public void PrendiPunti()
	{
		punti[0] = GameObject.Find("Punti1").GetComponent<TextMesh>();
		punti[1] = GameObject.Find("Punti2").GetComponent<TextMesh>();
		punti[2] = GameObject.Find("Punti3").GetComponent<TextMesh>();
		punti[3] = GameObject.Find("Punti4").GetComponent<TextMesh>();
		punti[4] = GameObject.Find("Punti5").GetComponent<TextMesh>();
		puntini[0] = GameObject.Find("Puntini1").GetComponent<TextMesh>();
		puntini[1] = GameObject.Find("Puntini2").GetComponent<TextMesh>();
		puntini[2] = GameObject.Find("Puntini3").GetComponent<TextMesh>();
		puntini[3] = GameObject.Find("Puntini4").GetComponent<TextMesh>();
		puntini[4] = GameObject.Find("Puntini5").GetComponent<TextMesh>();
		punti[0].text = bestScores[0].ToString();
		puntini[0].text = bestScores[0].ToString();
		punti[1].text = bestScores[1].ToString();
		puntini[1].text = bestScores[1].ToString();
		punti[2].text = bestScores[2].ToString();
		puntini[2].text = bestScores[2].ToString();
		punti[3].text = bestScores[3].ToString();
		puntini[3].text = bestScores[3].ToString();
		punti[4].text = bestScores[4].ToString();
		puntini[4].text = bestScores[4].ToString();
	}

	public void Conta()
	{
		traguardi = 0;
		cronometri = 0;
		stelle = 0;
		for (int a = 0; a <= 90; a++)
		{
			// A level counts once per flag type it has set.
			if (livelliNormale[a]) traguardi++;
			if (livelliTempo[a]) cronometri++;
			if (livelliStella[a]) stelle++;
		}
		// Removes index 0, which Start and CaricaInizio set true: 31 set normal flags give 30
		// finishes.
		traguardi--;
	}

	public void PrendiMorti()
	{
		// Text objects are looked up by name on each call, so this must run in a scene that
		// contains them.
		scritteMorti[0] = GameObject.Find("ScrittaMorti1").GetComponent<TextMesh>();
		scritteMorti[1] = GameObject.Find("ScrittaMorti2").GetComponent<TextMesh>();
		scritteMorti[0].text = morti.ToString();
		scritteMorti[1].text = morti.ToString();
	}

	public void TrovaNome()
	{
		scritteNome[0] = GameObject.Find("Nome1").GetComponent<TextMesh>();
		scritteNome[1] = GameObject.Find("Nome2").GetComponent<TextMesh>();
		scritteNome[0].text = nome;
		scritteNome[1].text = nome;
	}

	public void OnApplicationQuit()
	{
		// Salva already calls PlayerPrefs.Save; the second call writes again.
		Salva();
		PlayerPrefs.Save();
	}

	public void Main()
	{
		// Starts the refill check immediately and repeats it every second; nothing else in this
		// class schedules it.
		InvokeRepeating("GuardaSeFinito", 0, 1f);
	}
}
