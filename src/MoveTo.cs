/*
 * Starts an iTween move to (x, y, z) over tempo seconds. If distruggi is set, the object is
 * deactivated three seconds later, whatever tempo is.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class MoveTo : MonoBehaviour {
	
	
public float x;
public float y;
public float z;

public float tempo;
public bool distruggi;

// Use this for initialization
public virtual IEnumerator  Start (){

iTween.MoveTo(gameObject ,new Vector3(x,y,z),tempo);

if(distruggi){
yield return new WaitForSeconds(3f);
gameObject.SetActive(false);
}
}


}
