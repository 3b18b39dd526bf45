/*
 * Ties a block's material alpha to its horizontal distance from the "Razzo" object. With appari
 * set, the block grows opaque as that object nears; with scompari set, it fades and its collider
 * is off from Start.
 */
using UnityEngine;

[System.Serializable]
public class BloccoMagico : MonoBehaviour {
	public float ratio;
	public float distanza;
	public GameObject razzo;

	public bool appari;
	public bool scompari;
	
	public virtual void Start () {		
		razzo=GameObject.Find("Razzo");
		if(scompari)gameObject.collider.enabled=false;
		
	}
	public virtual void Update () {
		distanza=Mathf.Abs(transform.position.x-razzo.transform.position.x);
		
		Color c;
		
		if(appari){
			c=gameObject.renderer.material.color;
			// With ratio 10 and distanza 4, alpha is 0.6, and the scompari branch gives 0.4.
			c.a=1-distanza/ratio;
			gameObject.renderer.material.color=c;
		}		
		if(scompari){
			c=gameObject.renderer.material.color;
			c.a=distanza/ratio;
			gameObject.renderer.material.color=c;
		}
		
		
	}
}
