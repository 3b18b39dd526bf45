/*
 * Bobs the object to one side of its starting local position. Each axis adds |sin(gradi)| times x,
 * y or z, so the offset climbs from zero to full and falls back again.
 */
using UnityEngine;


[System.Serializable]
public class Muovi : MonoBehaviour {
	
	
public float x;
public float y;
public float z;	


public float velocita;

public float gradi;
public Vector3 iniz;

// Use this for initialization
public virtual void  Start (){
iniz = transform.localPosition;
}

// Update is called once per frame
public virtual void  Update (){

// The absolute sine repeats every 180 degrees, so resetting gradi here causes no jump.
if(gradi >=180){gradi = 0;}
	
gradi += Time.deltaTime * velocita;

transform.localPosition = new Vector3(iniz.x + (Mathf.Abs( Mathf.Sin(gradi*(Mathf.PI/180)))*x),transform.localPosition.y,transform.localPosition.z);

transform.localPosition = new Vector3(transform.localPosition.x, iniz.y +(Mathf.Abs( Mathf.Sin(gradi*(Mathf.PI/180)))*y),transform.localPosition.z);

transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y,iniz.z+ (Mathf.Abs( Mathf.Sin(gradi*(Mathf.PI/180)))*z));


}

}
