/*
 * Pulses the scale upward from its starting size. Each axis adds |sin(gradi)| times x, y or z, and
 * gradi rises by velocita degrees per second.
 */
using UnityEngine;


[System.Serializable]
public class Ingrandisci : MonoBehaviour {
	
	public float x;
public float y;
public float z;	


public float velocita;

public float gradi;
public Vector3 iniz;

// Use this for initialization
public virtual void  Start (){
iniz = transform.localScale;
}

// Update is called once per frame
public virtual void  Update (){

if(gradi >=360){gradi = 0;}
	
gradi += Time.deltaTime * velocita;

// The absolute sine never goes negative, so scale stays at or above iniz. At gradi 90 with x 0.5,
// scale x is iniz.x + 0.5.
transform.localScale = new Vector3(iniz.x + (Mathf.Abs( Mathf.Sin(gradi*(Mathf.PI/180))) * x),transform.localScale.y,transform.localScale.z);

transform.localScale = new Vector3(transform.localScale.x, iniz.y + (Mathf.Abs( Mathf.Sin(gradi*(Mathf.PI/180))) * y),transform.localScale.z);

transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y,iniz.z+ (Mathf.Abs( Mathf.Sin(gradi*(Mathf.PI/180)))* z));


}

}
