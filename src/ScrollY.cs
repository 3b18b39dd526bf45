/*
 * Drags the object along y with the mouse or a single touch, moving opposite to the drag. When no
 * input holds it and it sits outside limiteMin to limiteMax, it eases back at 80 units per second.
 */
using UnityEngine;


[System.Serializable]
public class ScrollY : MonoBehaviour {
public float speed;
public float y;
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
// The mouse axis is read only off Android; on Android y is never updated.
if(android == false){y = Input.GetAxis ("Mouse Y");}

if(android){
if (Input.touchCount > 0){

if(Input.GetTouch(0).phase == TouchPhase.Moved)	{
Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
transform.Translate( 0,-deltaPos.y * speed * Time.deltaTime,0);



        } 
    }

// The return runs only with no touch down, so a finger can pull past a limit. At 60 frames per
// second each frame moves back about 1.33 units.
if(Input.touchCount == 0){
	if(transform.position.y < limiteMin){
	transform.position = new Vector3( transform.position.x, (transform.position.y + (Time.deltaTime*80)), transform.position.z);
	}
	if(transform.position.y > limiteMax){
	transform.position = new Vector3(transform.position.x, (transform.position.y - (Time.deltaTime*80)), transform.position.z);
	
	}
}


}
if(android == false){
// Mouse Y is a per-frame delta. A delta of 0.2 with speed 1 at 60 frames per second moves about
// 0.17 units.
if(Input.GetMouseButton(0) && android == false){transform.Translate(0, -y * speed * Time.deltaTime * 50,0);}

if(android == false && (Input.GetMouseButton(0) == false)){
if(transform.position.y < limiteMin){
transform.position = new Vector3(transform.position.x, (transform.position.y + (Time.deltaTime*80)), transform.position.z);
}
if(transform.position.y > limiteMax){
transform.position = new Vector3(transform.position.x, (transform.position.y - (Time.deltaTime*80)), transform.position.z);

}
}
}

}}
