/*
 * Runs one level from countdown to end screen. Awake hides the end widgets, makes the overlay
 * transparent and finds the rocket and the shared Controller. Start plays a three-step countdown,
 * chooses music by mondo and releases the rocket. Update advances the time pointer or, in infinity
 * mode, shows a distance score, and after Perso or Vinto it fades the overlay in. Once the
 * overlay's alpha passes 1, it runs the end logic a single time, updating lives, completion and
 * saved data. Stella, Cuore and Stella2 record pickups and the star and time goals.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ControllerLivello : MonoBehaviour {
	public int livello;
	public string mondo;
	
	public Razzo player;
	
	public bool infinity;
	
	public int punteggio;
	
	public bool perso;
	public bool vinto;
	
	public AudioClip[] suoni;
	
	public GameObject overlay;
	public GameObject youLose;
	public GameObject youWin;
	public GameObject ripeti;
	public GameObject next;
	public GameObject esci;
	public GameObject pulsanteChiave;
	
	public GameObject stellaTexture;
	public GameObject cronoTexture;
	public GameObject traguardoTexture;
	
	public TextMesh score;
	public TextMesh scoreMini;
	
	public GameObject stella;
	public GameObject stellaFX;
	
	public bool stellaPresa;
	public GameObject puntatore;
	public float tempoPuntatore;
	public GameObject traguardoFine;
	public float lunghezza;
	
	public UnityScript.Lang.Array copiaArray;
	
	public Transform ripetiPos;
	public Transform nextPos;
	public Transform esciPos;
	public Transform scrittaPos;
	public Transform scorePos;
	public Transform cronoPos;
	public Transform traguardoPos;
	public Transform stellaPos;
	
	public GameObject controllerPrefab;
	public GameObject[] numeri;
	
	public Controller controller;
	
	public bool flag;
	
	public virtual void Awake(){
		
		// The Controller is looked up only when an object named after controllerPrefab exists, so
		// a level can run without it; most later uses test controller first.
		if(GameObject.Find(controllerPrefab.name) != null)
			
			controller=GameObject.Find("111_Controller").GetComponent<Controller>();
		
		// On Android, a Controller with no lives left sends the player to the "Sorry" scene
		// instead of the level.
		if(controller && controller.vite==0 && Application.platform==RuntimePlatform.Android)
			Application.LoadLevel("Sorry");
		
		// The end widgets start hidden, and Attiva shows them again once the overlay has covered
		// the screen.
		Disattiva();
		if(!infinity){
		puntatore=GameObject.Find("Puntatore");
		traguardoFine=GameObject.Find("TraguardoFine");
		}
		
		// The overlay starts fully transparent, and Update raises its alpha only after a win or a
		// loss.
		Color c=overlay.renderer.material.color;
		c.a=0;
		overlay.renderer.material.color=c;
		player=GameObject.Find("Razzo").GetComponent<Razzo>();
		
		
	}
	/// <summary>
	/// Runs after Awake, so controller and player are already set. Each countdown step waits 0.7 s,
	/// so the rocket is released about 2.1 s after the level starts.
	/// </summary>
	public virtual IEnumerator Start () {
		
		if(controller){
			controller.livelloAttuale=livello;
			StartCoroutine(controller.FadeOut(0.07f));
			controller.SetVite();	}
		
		if(infinity){
			score.gameObject.SetActive(true);
			scoreMini.gameObject.SetActive(true);
		}
		
		if(!infinity){
		stella=GameObject.Find("Stella");
		// A star already marked earned for this level in saved data is removed from the scene.
		if(controller)if(controller.livelliStella[livello])
			stella.SetActive(false);		
		// lunghezza is the x distance the pointer has to cover to reach the finish marker.
		lunghezza=traguardoFine.transform.position.x-puntatore.transform.position.x;
		}

		audio.clip=suoni[0];
		audio.Play();
		iTween.MoveTo(numeri[0],new Vector3(numeri[0].transform.position.x,-14,numeri[0].transform.position.z),1.5f);
		yield return new WaitForSeconds(0.7f);
		numeri[0].SetActive(false);
		
		audio.Play();
		iTween.MoveTo(numeri[1],new Vector3(numeri[1].transform.position.x,-14,numeri[1].transform.position.z),1.5f);
		yield return new WaitForSeconds(0.7f);
		numeri[1].SetActive(false);
		
		audio.Play();
		iTween.MoveTo(numeri[2],new Vector3(numeri[2].transform.position.x,-14,numeri[2].transform.position.z),1.5f);
		yield return new WaitForSeconds(0.7f);
		numeri[2].SetActive(false);
		
		audio.clip=suoni[1];
		audio.Play();
		
		if(controller){
			if(mondo=="Clouds")
				controller.SetMusica(1);
			if(mondo=="Carnival")
				controller.SetMusica(2);
			if(mondo=="Space")
				controller.SetMusica(3);
			if(infinity)
				controller.SetMusica(4);
		}
		// The rocket is released only here, so it stays still for the whole countdown.
		player.fermo=false;	
		
		
	}
	public virtual void Update () {
		// The pointer moves at lunghezza/tempoPuntatore units per second and so reaches the finish
		// marker after tempoPuntatore seconds of play; lunghezza 200 and tempoPuntatore 40 give 5
		// units per second. It halts while the rocket is stopped.
		if(!infinity)
			if(!player.fermo)
				puntatore.transform.Translate(new Vector3(Time.deltaTime*lunghezza/tempoPuntatore, 0, 0));
		if(infinity){
			// The cast applies to x before the division, so the division is integer: x 100.7
			// becomes 100, giving a score of 12.
			punteggio=((int)player.gameObject.transform.position.x/8);
			score.text=""+punteggio;
			scoreMini.text=""+punteggio;}
		
		
		// Alpha rises by 2 per second, so the overlay covers the screen a little over 0.5 s after
		// Perso or Vinto.
		if(vinto || perso)
			if(!(overlay.renderer.material.color.a>1)){
				overlay.SetActive(true);
				Color c=overlay.renderer.material.color;
				c.a+=Time.deltaTime*2;
				overlay.renderer.material.color=c;
			}
		
		
		// flag makes this block run once; without it, lives, saves and menus would repeat on every
		// frame after the fade.
		if(overlay.renderer.material.color.a>1 && !flag){
		
		if(controller)
			StartCoroutine(controller.FadeOut(0.07f));

		Attiva();
		
		// A loss adds a death and removes a life. Infinity mode shows the score menu instead of
		// the loss menu.
		if(perso){
			if(controller){
				controller.morti=controller.morti+1;
				controller.vite=controller.vite-1;
				controller.SetVite();
			}
			if(infinity)
				MenuInfinity();
			else
			MenuPerso();}
		
		// The level is marked completed before the Salva call below persists it.
		if(vinto){
			if(controller)
				controller.livelliNormale[livello]=true;
			StartCoroutine(MenuVinto());}
		
		if(controller)
			controller.Salva();
		
		flag=true;
		}
		
	}
	
	/// <summary>
	/// Only sets the flag; Update carries out the rest once the overlay fade ends.
	/// </summary>
	public virtual void Perso() {
		if(!perso)
		perso=true;
		
	}
	public virtual void Vinto() {
		if(!vinto)
		vinto=true;
	}
	
	/// <summary>
	/// Records the score in the best list when a Controller exists, then slides the end widgets,
	/// including the score, to their menu positions.
	/// </summary>
	public virtual void MenuInfinity() {
		
		if(controller)
			Punteggio();
		if(controller)
			controller.Salva();
		iTween.MoveTo(next,nextPos.position,0.8f);
		iTween.MoveTo(score.gameObject,scorePos.position,0.3f);
		iTween.MoveTo(ripeti, ripetiPos.position, 0.8f);
		iTween.MoveTo(esci, esciPos.position, 0.8f);
		iTween.MoveTo(youLose, scrittaPos.position, 0.8f);
		
	}
	public virtual void MenuPerso() {
		iTween.MoveTo(ripeti, ripetiPos.position, 0.8f);
		iTween.MoveTo(esci, esciPos.position, 0.8f);
		iTween.MoveTo(youLose, scrittaPos.position, 0.8f);
		// The key button appears, in the next button's slot, only for a level not yet completed.
		if(controller)if(!controller.livelliNormale[livello])
		iTween.MoveTo(pulsanteChiave, nextPos.position, 0.8f);
		
	}
	/// <summary>
	/// Each badge follows the previous one after 0.3 s. The star and time badges slide in only if
	/// saved data marks them earned, while the finish badge always does.
	/// </summary>
	public virtual IEnumerator MenuVinto() {
		iTween.MoveTo(next,nextPos.position,0.8f);
		iTween.MoveTo(ripeti, ripetiPos.position, 0.8f);
		iTween.MoveTo(esci, esciPos.position, 0.8f);
		iTween.MoveTo(youWin, scrittaPos.position, 0.8f);
		if(controller)if(controller.livelliStella[livello]){
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(stellaTexture, stellaPos.position, 0.8f);
		}
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(traguardoTexture, traguardoPos.position, 0.8f);
		if(controller)if(controller.livelliTempo[livello]){
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(cronoTexture, cronoPos.position, 0.8f);
		}
	}
	
	/// <summary>
	/// Shows the end widgets, but leaves next hidden on the scenes named "30" and "60".
	/// </summary>
	public virtual void Attiva() {
		if(!infinity)
		pulsanteChiave.SetActive(true);
		
		traguardoTexture.SetActive(true);
		stellaTexture.SetActive(true);
		cronoTexture.SetActive(true);
		
		ripeti.SetActive(true);
		esci.SetActive(true);
		
		youWin.SetActive(true);
		youLose.SetActive(true);
		if(Application.loadedLevelName!="30" && Application.loadedLevelName!="60")
		next.SetActive(true);
	}
	public virtual void Disattiva() {
		if(!infinity)
		pulsanteChiave.SetActive(false);
		
		traguardoTexture.SetActive(false);
		stellaTexture.SetActive(false);
		cronoTexture.SetActive(false);
		
		ripeti.SetActive(false);
		esci.SetActive(false);
		
		youWin.SetActive(false);
		youLose.SetActive(false);
		next.SetActive(false);
		
	}
	
	public virtual void Stella() {
		
		audio.clip=suoni[3];
		audio.Play();
		stellaPresa=true;
		stella.SetActive(false);
		stellaFX.transform.position=stella.transform.position;
		stellaFX.SetActive(true);
		
	}
	
	/// <summary>
	/// Gives one life, shows stellaFX at the heart's position for 2 seconds and then hides it
	/// again.
	/// </summary>
	public virtual IEnumerator Cuore(GameObject cuore) {
		
		audio.clip=suoni[3];
		audio.Play();
		cuore.SetActive(false);
		if(controller){
			controller.vite=controller.vite+1;
			controller.SetVite();}
		stellaFX.transform.position=cuore.transform.position;
		stellaFX.SetActive(true);	
		
		yield return new WaitForSeconds(2);
		
		stellaFX.SetActive(false);	
		
	}
	
	/// <summary>
	/// Commits the star and time goals to saved data. The star counts if it was picked up during
	/// this run; the time goal counts if the rocket's x is at or past the pointer's. puntatore is
	/// set only outside infinity mode, so this relies on a normal level.
	/// </summary>
	public virtual void Stella2() {
		
		if(controller)if(stellaPresa)
			controller.livelliStella[livello]=true;	

		if(controller)if(player.gameObject.transform.position.x >= puntatore.transform.position.x)
			controller.livelliTempo[livello]=true;
		
	}
	
	public virtual void Fanfara() {
		
		audio.clip=suoni[2];
		audio.Play();
		
	}
	
	public virtual void PersoSound() {
		
		audio.clip=suoni[4];
		audio.Play();
		
	}
	
	/// <summary>
	/// Toggles between paused (time and sound stopped) and running; the buttons that leave a scene
	/// undo the pause.
	/// </summary>
	public virtual void Pausa() {
		
		if(Time.timeScale==0){
			Time.timeScale=1;
			AudioListener.pause=false;
		}
		else{
			Time.timeScale=0;
			AudioListener.pause=true;
		}
		
	}
	
	public virtual void Suono(AudioClip suono) {
		
		audio.clip=suono;
		audio.Play();
		
	}
	
	/// <summary>
	/// Puts punteggio into the first of the five bestScores slots it exceeds, so a tie never
	/// displaces an entry. The entries below that slot are written one place later from values read
	/// through copiaArray, and the last entry drops off. It then stores lastScore and saves; it
	/// assumes a Controller is present.
	/// </summary>
	public virtual void Punteggio() {
		
		copiaArray=new int[5];	
		
		if(punteggio>controller.bestScores[0]){
			copiaArray=controller.bestScores;
			controller.bestScores[1]=(int)copiaArray[0];
			controller.bestScores[2]=(int)copiaArray[1];
			controller.bestScores[3]=(int)copiaArray[2];
			controller.bestScores[4]=(int)copiaArray[3];
			controller.bestScores[0]=punteggio;
			Debug.Log("New Record");}
		
		else if(punteggio>controller.bestScores[1]){
			copiaArray=controller.bestScores;
			controller.bestScores[2]=(int)copiaArray[1];
			controller.bestScores[3]=(int)copiaArray[2];
			controller.bestScores[4]=(int)copiaArray[3];
			controller.bestScores[1]=punteggio;}
		
		else if (punteggio>controller.bestScores[2]){
			copiaArray=controller.bestScores;
			controller.bestScores[3]=(int)copiaArray[2];
			controller.bestScores[4]=(int)copiaArray[3];
			controller.bestScores[2]=punteggio;}
		
		else if (punteggio>controller.bestScores[3]){
			copiaArray=controller.bestScores;
			controller.bestScores[4]=(int)copiaArray[3];
			controller.bestScores[3]=punteggio;}
		
		else if (punteggio>controller.bestScores[4])
			controller.bestScores[4]=punteggio;

		controller.lastScore=punteggio;
		controller.Salva();
		
		
	}
}
