/*
 * Makes a 3D object work as a menu button, with its actions chosen by flags. On Android, a touch
 * that ends on a collider bearing this object's name fires every enabled action. On other
 * platforms, a mouse release while sopra is set does the same. The actions include loading a
 * level, retrying, skipping with a key, buying a product, adding a letter, pausing and quitting.
 * Start and Update also keep the labels and the overlay in step with the Controller's keys and
 * lives.
 */
using UnityEngine;


[System.Serializable]
public class PulsanteNONgui : MonoBehaviour {
	
public string livello;
public bool mosso;
public bool next;
public bool ripeti;
public bool spausa;
public bool quit;
public bool submit;
public bool key;
public bool skipper;
public string prodotto;
public bool tornaIndietro;

public Controller controller;

public Transform cameraa;
public bool sopra;
public bool android;
public bool letteraPulsante;
public string lettera;
public GameObject overlay;
public int numLivello;
public TextMesh[] scritte;
// Use this for initialization
public virtual void  Start (){

// Android is detected once here. OnMouseOver, OnMouseExit and OnMouseUp do nothing when it is set,
// which leaves touch handling to Update.
if(Application.platform == RuntimePlatform.Android){android = true;}




if(key && GameObject.Find("111_Controller")){
controller = GameObject.Find("111_Controller").GetComponent<Controller>();
numLivello = Application.loadedLevel;

// With at least one key the button shows SKIP, otherwise BUY KEY. Both entries of scritte get the
// text, so scritte needs two entries.
if(controller.chiavi > 0){
scritte[0].text = "SKIP";
scritte[1].text = "SKIP";
}
else {
scritte[0].text = "BUY KEY";
scritte[1].text = "BUY KEY";
}

}

if(skipper || tornaIndietro){
controller = GameObject.Find("111_Controller").GetComponent<Controller>();


}

// Product buttons must set controller here, because Update reads it every frame for them.
if(string.IsNullOrEmpty(prodotto) == false){
controller = GameObject.Find("111_Controller").GetComponent<Controller>();


// The overlay appears for Chiave once any key is owned and for Cuori once vite reaches 30. Update
// repeats this check, so the overlay also follows later changes.
switch(prodotto){

case "Chiave":
if(controller.chiavi > 0){overlay.SetActive(true);}

break;

case "Cuori":
if(controller.vite >= 30){overlay.SetActive(true);}
break;


}



}
}


public virtual void  Update (){


if(string.IsNullOrEmpty(prodotto) == false){
			
switch(prodotto){

case "Chiave":
if(controller.chiavi > 0){overlay.SetActive(true);}
else{overlay.SetActive(false);}
break;

case "Cuori":
if(controller.vite >= 30){overlay.SetActive(true);}
else{overlay.SetActive(false);}
break;


}
			

}



if(android && Input.touchCount > 0){
// A touch that moves more than 10 pixels on either axis within one frame counts as a drag, so its
// release triggers nothing.
if(Mathf.Abs(Input.touches[0].deltaPosition.x) > 10 || Mathf.Abs(Input.touches[0].deltaPosition.y) > 10){mosso = true;}
Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);

RaycastHit hit = new RaycastHit();
if (Physics.Raycast (ray, out hit)){

// Only the ending phase acts, and the end of a drag just clears mosso.
if(Input.GetTouch(0).phase == TouchPhase.Ended){if (mosso){mosso = false;}
	else{
// The match is made by name, not by reference, so any collider with the same name also fires this
// button.
if(hit.collider.name == gameObject.name){
if(livello != string.Empty){
// Unpausing audio and restoring timeScale before loading undoes a pause the button may have been
// pressed from.
AudioListener.pause = false;
Time.timeScale = 1;
Application.LoadLevel(livello);
}
}

if(hit.collider.name == gameObject.name){
if(lettera != string.Empty){
if(letteraPulsante){GameObject.Find("111_Controller").SendMessage("AggiungiLettera",lettera);}

}
}

if(hit.collider.name == gameObject.name){
if(ripeti){
AudioListener.pause = false;
Time.timeScale = 1;


Application.LoadLevel(Application.loadedLevel);

}
}

if(hit.collider.name == gameObject.name){
if(key){
if(controller.chiavi > 0){
// The skip target is the current level index plus one. With no key, the current index is kept in
// livelloVecchio so a tornaIndietro button can return to it.
controller.livelloDaSkippare = numLivello +1;
Application.LoadLevel("Skip");
}

else {
controller.livelloVecchio = Application.loadedLevel;
Application.LoadLevel("ShopIndietro");
}
}
}

if(hit.collider.name == gameObject.name){
if(tornaIndietro){
Application.LoadLevel(controller.livelloVecchio);
}
}

if(hit.collider.name == gameObject.name){
if(string.IsNullOrEmpty(prodotto) == false){
GameObject.Find("ShopController").GetComponent("Shop").SendMessage("CompraOggetti", prodotto);
}
}

if(hit.collider.name == gameObject.name){
if(submit){

GameObject.Find("dreamloPrefab").GetComponent("SubmitScore").SendMessage("Submit");
}
}

if(hit.collider.name == gameObject.name){
if(next){
Application.LoadLevel(Application.loadedLevel+1);

}
}

if(hit.collider.name == gameObject.name){
if(quit){

AudioListener.pause = false;
Time.timeScale = 1;
Application.Quit();
}
}

if(hit.collider.name == gameObject.name){
if(spausa){
GameObject.Find("111_ControllerLivello").SendMessage("Pausa");
sopra = false;
}
}
mosso = false;
}
}
}
}

}


/// <summary>
/// On the desktop path, sopra (set by OnMouseOver) confirms the pointer is still on the button at
/// release. Unlike the touch path, this path also handles skipper.
/// </summary>
public virtual void  OnMouseUp (){

if(android == false){
if(sopra){
if(livello != string.Empty){
AudioListener.pause = false;
Time.timeScale = 1;
Application.LoadLevel(livello);
}

if(tornaIndietro){
Application.LoadLevel(controller.livelloVecchio);
}

if(submit){

GameObject.Find("dreamloPrefab").GetComponent("SubmitScore").SendMessage("Submit");
}

if(lettera != string.Empty){
if(letteraPulsante){GameObject.Find("111_Controller").SendMessage("AggiungiLettera",lettera);}

}

if(ripeti){
AudioListener.pause = false;
Time.timeScale = 1;


Application.LoadLevel(Application.loadedLevel);
}

if(skipper){
// Spends one key, sets livelliNormale at livelloAttuale to true, saves, and then loads the level
// stored by the key button.
controller.chiavi = controller.chiavi -1;
controller.livelliNormale[controller.livelloAttuale] = true;
controller.Salva();

Application.LoadLevel(controller.livelloDaSkippare);

}

if(quit){
AudioListener.pause = false;
Time.timeScale = 1;
Application.Quit();
}
if(string.IsNullOrEmpty(prodotto) == false){
GameObject.Find("ShopController").GetComponent("Shop").SendMessage("CompraOggetti", prodotto);
}
if(next){
Application.LoadLevel(Application.loadedLevel+1);

}
if(key){
if(controller.chiavi > 0){
controller.livelloDaSkippare = numLivello +1;
Application.LoadLevel("Skip");
}

else {
controller.livelloVecchio = Application.loadedLevel;
Application.LoadLevel("ShopIndietro");
}
}

if(spausa){
GameObject.Find("111_ControllerLivello").SendMessage("Pausa");
sopra = false;
}

}
}
}


/// <summary>
/// OnMouseOver and OnMouseExit track whether the pointer rests on this collider, which OnMouseUp
/// needs before it acts.
/// </summary>
public virtual void  OnMouseOver (){
if(android == false){sopra = true;}
}

public virtual void  OnMouseExit (){
if(android == false){sopra = false;}
}


}
