/*
 * Moves an object along its local x axis at velocita. Outside y ±2 it nudges the rotation's z
 * component back toward that band, and past x 30 it jumps to x -30, so the motion loops.
 */
using UnityEngine;

[System.Serializable]
public class FakeRazzo : MonoBehaviour {
	public float rotazione;
	public float velocita;
	public virtual void Start () {
		
	}
	public virtual void Update () {
		transform.Translate(new Vector3(1*velocita*Time.deltaTime,0,0));
		if(transform.position.y > 2){
			Quaternion q=transform.rotation;
			q.z-=Time.deltaTime*rotazione;
			transform.rotation=q;}
		if(transform.position.y < -2){
			Quaternion q=transform.rotation;
			q.z+=Time.deltaTime*rotazione;
			transform.rotation=q;}
		if(transform.position.x > 30){
			Vector3 p=transform.position;
			p.x=-30;
			transform.position=p;}
	}
}
