/*
 * Drags the object along x with the mouse or a single touch, moving opposite to the drag. When no
 * input holds it and it sits outside limiteMin to limiteMax, it eases back at 80 units per second.
 */
using UnityEngine;


[System.Serializable]
public class Scroll : MonoBehaviour {
public float speed;
public float x;
public bool android;
public float limiteMin;
public float limiteMax;
// Use this for initialization
public virtual void  Start (){
if(Application.platform == RuntimePlatform.Android){android = true;}
// Touch speed is raised by 1.75 once at start. Touch deltas are in pixels, while the mouse axis is
// scaled by 50 below.
if(android ==true){speed *= 1.75f;}
}

// Update is called once per frame
public virtual void  Update (){
// The mouse axis is read only off Android; on Android x is never updated.
if(android == false){x = Input.GetAxis ("Mouse X");}

if(android){
if (Input.touchCount > 0){

if(Input.GetTouch(0).phase == TouchPhase.Moved)	{
Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
transform.Translate( -deltaPos.x * speed * Time.deltaTime,0,0);



        } 
    }

// The return runs only with no touch down, so a finger can pull past a limit. At 60 frames per
// second each frame moves back about 1.33 units.
if(Input.touchCount == 0){
	if(transform.position.x < limiteMin){
	transform.position = new Vector3((transform.position.x + (Time.deltaTime*80)), transform.position.y, transform.position.z);
	}
	if(transform.position.x > limiteMax){
	transform.position = new Vector3((transform.position.x - (Time.deltaTime*80)), transform.position.y, transform.position.z);
	
	}
}


}
if(android == false){
// Mouse X is a per-frame delta. A delta of 0.2 with speed 1 at 60 frames per second moves about
// 0.17 units.
if(Input.GetMouseButton(0) && android == false){transform.Translate( -x * speed * Time.deltaTime * 50,0,0);}

if(android == false && (Input.GetMouseButton(0) == false)){
if(transform.position.x < limiteMin){
transform.position = new Vector3((transform.position.x + (Time.deltaTime*80)), transform.position.y, transform.position.z);
}
if(transform.position.x > limiteMax){
transform.position = new Vector3((transform.position.x - (Time.deltaTime*80)), transform.position.y, transform.position.z);

}
}
}

}}
