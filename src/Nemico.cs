/*
 * While the Razzo is active and not fermo, moves forward along its local z and steers toward it
 * once within 15 units on x. Any trigger contact swaps this object for esplosione.
 */
using UnityEngine;


[System.Serializable]
public class Nemico : MonoBehaviour {
	
public float velocita;
public float damping;
public float distanza;


public GameObject esplosione;
public AudioClip suono;
public Vector3 posIniziale;

public Razzo player;

// Use this for initialization
public virtual void  Start (){
posIniziale = transform.position;
player = GameObject.Find("Razzo").GetComponent<Razzo>();
}

// Update is called once per frame
public virtual void  Update (){

distanza = Mathf.Abs((player.transform.position - transform.position).x);

if(player.fermo == false && player.gameObject.activeSelf == true){
transform.Translate(new Vector3(0,0,1*velocita * Time.deltaTime));
Vector3 target = player.gameObject.transform.position;
// Flattening the target's z keeps LookRotation aiming inside the object's own plane.
target.z = transform.position.z;
	if(distanza >= 15){}
	else{
	Quaternion rotation = Quaternion.LookRotation(target-transform.position);

	// Slerp by damping times deltaTime turns part of the way each frame, so a higher damping turns
	// faster.
	transform.rotation = Quaternion.Slerp(transform.rotation, rotation, damping * Time.deltaTime);
	}
}
	
	// Restoring posIniziale.z each frame cancels any z drift caused by moving along the rotated
	// forward axis.
	transform.position = new Vector3(transform.position.x, transform.position.y, posIniziale.z);

}

public virtual void  OnTriggerEnter ( Collider other   ){

esplosione.transform.position = transform.position;
// Asks 111_ControllerLivello to play suono before this object is deactivated.
GameObject.Find("111_ControllerLivello").SendMessage("Suono", suono);

esplosione.SetActive(true);
gameObject.SetActive(false);


}



}
