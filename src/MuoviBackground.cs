/*
 * Gives a parallax effect by setting x to the starting x plus the main camera's x times velocita.
 * With velocita 0.5, a camera move of 10 shifts this object by 5.
 */
using UnityEngine;


[System.Serializable]
public class MuoviBackground : MonoBehaviour {
	
public Transform cameraa;
public float velocita;
private float posIniziale;

// Use this for initialization
public virtual void  Start (){

cameraa = Camera.main.transform;
posIniziale = transform.position.x;

}


public virtual void  Update (){

transform.position = new Vector3(posIniziale + cameraa.position.x * velocita,transform.position.y,transform.position.z);

}





}
