/*
 * Drives an object that moves along its local x while tilting between -90 and 90 degrees. Holding
 * any key raises the angle by potenza per second, releasing lets gravita pull it down, and
 * invertito swaps both directions. Trigger contacts are sorted by tag and reported to
 * ControllerLivello as loss, win, stars or hearts. Nothing moves while fermo is set, and Accendi
 * clears it.
 */
using UnityEngine;

[System.Serializable]
public class Razzo : MonoBehaviour {
public bool android;
public bool fermo;
public bool invertito;
public float velocita;
public int velMax;
public float rotazione;
public float gravita;
public bool motore;
public float potenza;
public GameObject fumo;
public GameObject esplosione;
public bool perso;

public ControllerLivello controllerLivello;
// Use this for initialization
public virtual void  Start (){
if(Application.platform == RuntimePlatform.Android){android = true;}

controllerLivello = GameObject.Find("111_ControllerLivello").GetComponent<ControllerLivello>();

}

// Update is called once per frame
public virtual void  Update (){
if(fermo == false){
// The forward step is applied only while the rigidbody's speed is below velMax.
if(rigidbody.velocity.magnitude < velMax){transform.Translate(new Vector3( 1 * velocita * Time.deltaTime,0,0));}

if(rotazione < -360){rotazione = 0;}


	if(invertito == false){
		if(motore == false){rotazione -= Time.deltaTime*gravita;}
		else{rotazione += Time.deltaTime*potenza;}
	}
	if(invertito == true){
		if(motore == false){rotazione += Time.deltaTime*gravita;}
		else{rotazione -= Time.deltaTime*potenza;}
	}


// Clamping keeps the angle within ±90. With gravita 60 and the engine off, the angle goes from 0
// to -90 in 1.5 seconds.
if(rotazione < -90 ){rotazione = -90;}
if(rotazione > 90 ){rotazione = 90;}
transform.eulerAngles = new Vector3(0,0, rotazione);





}

// anyKeyDown turns the engine on in the frame a key is pressed. It stays on until no key at all is
// held.
if(Input.anyKeyDown){
motore = true;
}
if(!Input.anyKey){motore = false;}




}

public virtual void  OnTriggerEnter ( Collider other   ){

if(other.gameObject.tag == "Mortale"){
esplosione.transform.position = transform.position;
esplosione.SetActive(true);
// Win and loss both move esplosione here and deactivate this object, so this Update stops running.
controllerLivello.perso = true;
controllerLivello.PersoSound();
gameObject.SetActive(false);
}

if(other.gameObject.tag == "Traguardo"){
esplosione.transform.position = transform.position;
esplosione.SetActive(true);
controllerLivello.vinto = true;
controllerLivello.Fanfara();
controllerLivello.Stella2();
gameObject.SetActive(false);
}




if(other.gameObject.tag == "Stella"){
controllerLivello.Stella();
}

if(other.gameObject.tag == "Cuore"){
// Cuore runs as a coroutine on this component and receives the touched object.
StartCoroutine(controllerLivello.Cuore(other.gameObject));
}

// Adding 180 flips the heading, and the next frame clamps it back: -30 becomes 150, then 90.
if(other.gameObject.tag == "Rimbalzo"){rotazione += 180;}

}

public virtual void  Flash (){
}

public virtual void  Accendi (){
fermo = false;
}
}
