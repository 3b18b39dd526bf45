/*
 * A turret that turns toward a point 3 units ahead of the rocket in x. Whenever its countdown runs
 * out, it launches the next ammo object from its own position with a velocity change of potenza
 * along its forward axis; the ammo objects are reused in turn.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Cannone : MonoBehaviour {
	public GameObject[] munizioni;
	public float potenza;
	public float timer;
	public float ricarica;
	public float damping;
	public int i;
	public bool fermo;
	public Razzo razzo;
	public virtual void Start () {
		
		razzo=GameObject.Find("Razzo").GetComponent<Razzo>();
		
		// A nonzero timer set in the inspector sets the delay before the first shot, while zero
		// makes it wait one full ricarica.
		if(timer==0)
			timer=ricarica;
	}
	public virtual void Update () {
		
		timer -= Time.deltaTime;
		
		if(timer <= 0) {
			StartCoroutine(Spara());
		}
		
		transform.LookAt(new Vector3(razzo.gameObject.transform.position.x+3, razzo.gameObject.transform.position.y, transform.position.z));		
	}
	
	public virtual IEnumerator Spara() {
		fermo=true;
		munizioni[i].SetActive(true);
		// Clearing velocity before AddForce makes a reused object's speed independent of its
		// previous flight.
		munizioni[i].rigidbody.velocity=new Vector3(0,0,0);
		munizioni[i].transform.position=new Vector3(transform.position.x,transform.position.y,-0.4f);
		munizioni[i].rigidbody.AddForce(transform.forward*potenza,ForceMode.VelocityChange);
		// The next shot takes the next ammo object, in turn.
		i=(i+1)%munizioni.Length;
		// The timer is reset before the first yield, which runs inside StartCoroutine, so Update
		// does not start a second shot on the next frame.
		timer = ricarica;
		yield return new WaitForSeconds(0.25f);
		fermo=false;
		
	}
}
