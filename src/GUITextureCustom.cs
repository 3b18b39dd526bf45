/*
 * A screen-relative GUITexture button. Start sizes and places the pixel inset from screen
 * fractions, hides the arrow and Controlli buttons when not on Android, and finds the objects its
 * type needs. Once delayCascata has run out, Update slides cascata buttons in, bounces movente
 * ones, and hides scomparsa ones while the main camera is at x 24 or more. It also acts on an
 * ending touch or a mouse press according to tipoPulsante: load a scene, toggle mute, or quit.
 */
using UnityEngine;

[System.Serializable]
public class GUITextureCustom : MonoBehaviour {
	public GUITexture gui;
	public float x;
	public float y;
	public float width;
	public float height;
	public bool attivo;
	public bool schiacciabile;
	public string tipoPulsante;
	public string livello;
	
	public bool cascata;
	public float velCascata;
	public float maxCascata;
	public float delayCascata;
	
	public bool movente;
	public float moventeDX;
	public float moventeSX;
	public float moventeVelocita;
	public bool direzione;
	
	public bool scomparsa;
	
	public ControllerLivello controllerLivello;
	
	public Controller controller;
	
	public bool android;
	
	public virtual void Start () {
		Rect r=gui.pixelInset;
		// x and y give the button's centre as fractions of the screen: x 0.5 and width 0.2 on a
		// 1000-pixel-wide screen give an inset x of 400 and a width of 200.
		r.x=x*Screen.width-width*Screen.width/2;
		r.y=y*Screen.height-height*Screen.height/2;
		r.width=width*Screen.width;
		r.height=height*Screen.height;
		gui.pixelInset=r;

		if(Application.platform==RuntimePlatform.Android)
			android=true;

		if(!android)
			if(tipoPulsante=="FrecciaDx" || tipoPulsante=="FrecciaSx" || tipoPulsante=="FrecciaSu")
				gameObject.SetActive(false);
		// Only Pausa buttons look up the level controller.
		if(tipoPulsante=="Pausa")
			controllerLivello=GameObject.Find("111_ControllerLivello").GetComponent<ControllerLivello>();
		
		// The icon starts from the Controller's current mute state, so the controller object has
		// to exist.
		if(tipoPulsante=="Muto"){
			controller=GameObject.Find("111_Controller").GetComponent<Controller>();
			if(controller.muto)
				gui.texture=(Texture)Resources.Load("MutoNon");
			else
				gui.texture=(Texture)Resources.Load("Muto");}
		
		if(tipoPulsante=="Controlli"){
			if(!android)
				gameObject.SetActive(false);
			controller=GameObject.Find("111_Controller").GetComponent<Controller>();}
		
		
	}
	public virtual void Update () {
		// Until delayCascata reaches zero, the button neither moves nor responds to input.
		if(delayCascata<=0){
		if(cascata){
			// A cascata button ignores input while it slides and becomes active once x reaches
			// maxCascata.
			if(transform.position.x<maxCascata){
				Vector3 p=transform.position;
				p.x+=velCascata*Time.deltaTime;
				transform.position=p;
				attivo=false;}
		}
		
		if(cascata)
			if(transform.position.x>=maxCascata)
				attivo=true;	
		
		if(scomparsa)
			if(Camera.main.transform.position.x>=24)
				gameObject.GetComponent<GUITexture>().enabled=false;
			else
				gameObject.GetComponent<GUITexture>().enabled=true;	
		
		
		// Bounces x between moventeSX and moventeDX and moves the inset with it.
		if(movente){
			// When direzione is true, x moves toward moventeSX; a flip happens only after x
			// reaches an edge, so x can pass it by one frame's step.
			if(x>moventeSX && direzione)
				x-=Time.deltaTime*moventeVelocita;
			if(x<moventeDX && !direzione)
				x+=Time.deltaTime*moventeVelocita;
			if(x>=moventeDX)
				direzione=true;
			if(x<=moventeSX)
				direzione=false;
			Rect r=gui.pixelInset;
			r.x=x*Screen.width-width*Screen.width/2;
			gui.pixelInset=r;
		}
	
		if(android)
			for(int i=0;i<Input.touchCount;i++){
				Touch touch=Input.GetTouch(i);
				// On Android the button fires when a touch ends over it. Muto flips
				// controller.muto, then sends Muto and Salva to the controller object and swaps
				// the icon.
				if(Input.touchCount>0 && attivo && gui.HitTest(touch.position) && touch.phase==TouchPhase.Ended){
					switch(tipoPulsante){
					case "Livello":
						Application.LoadLevel(livello);
						break;
					case "Muto":
						if(controller.muto){
							controller.muto=false;
							GameObject.Find("111_Controller").SendMessage("Muto");
							GameObject.Find("111_Controller").SendMessage("Salva");
							gui.texture=(Texture)Resources.Load("Muto");}
						else{
							controller.muto=true;
							GameObject.Find("111_Controller").SendMessage("Muto");
							GameObject.Find("111_Controller").SendMessage("Salva");
							gui.texture=(Texture)Resources.Load("MutoNon");}
						break;
					case "Esci":
						Time.timeScale=1;
						Application.Quit();
						break;}
				}
			}
		
		
		// On other platforms the button fires on mouse down. Here Muto does not set
		// controller.muto itself, and the icon is chosen from its value before the Muto message is
		// sent.
		if(!android && gui.HitTest(Input.mousePosition) && schiacciabile && attivo && Input.GetMouseButtonDown(0)){
			switch(tipoPulsante){
			case "Livello":
				Application.LoadLevel(livello);
				break;
			case "Muto":
				if(controller.muto){
					GameObject.Find("111_Controller").SendMessage("Muto");
					GameObject.Find("111_Controller").SendMessage("Salva");
					gui.texture=(Texture)Resources.Load("Muto");}
				else{
					GameObject.Find("111_Controller").SendMessage("Muto");
					GameObject.Find("111_Controller").SendMessage("Salva");
					gui.texture=(Texture)Resources.Load("MutoNon");}
				break;
			case "Esci":
				Time.timeScale=1;
				Application.Quit();
				break;}
		}
	}
	else
		delayCascata-=Time.deltaTime;
		
	}
}
