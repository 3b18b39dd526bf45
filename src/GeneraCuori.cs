/*
 * Keeps one randomly picked entry of oggetti active on a segment that jumps ahead of the object
 * named "Razzo". Start and Spawna each turn all four entries off through Disattiva and then turn
 * one on from a roll of 0 to 9. Update calls Spawna once the player is more than 30 units past
 * this object on x.
 */
using UnityEngine;


[System.Serializable]
public class GeneraCuori : MonoBehaviour {
	
	
public GameObject player;
public float distanza;

public GameObject[] oggetti;

public int random;
public int i;

// Use this for initialization
public virtual void  Start (){
player = GameObject.Find("Razzo");

Disattiva();

// The integer Random.Range leaves out its upper bound, so the roll is 0 to 9. Entries 0 and 1 each
// get 30% and entries 2 and 3 each get 20%.
random = Random.Range (0,10);

if(random == 0 || random == 1 || random == 2)oggetti[0].SetActive(true);
else if(random == 3 || random == 4 || random == 5)oggetti[1].SetActive(true);
else if(random == 6 || random == 7)oggetti[2].SetActive(true);
else if(random == 8 || random == 9)oggetti[3].SetActive(true);
}

// Update is called once per frame
public virtual void  Update (){

distanza = player.transform.position.x - transform.position.x;

if(distanza <= 30){}
else{Spawna ();}
}


public virtual void  Spawna (){
// Moving 56 units ahead turns a 31-unit lead into 25 units short, so Update waits until the player
// passes again.
transform.position = new Vector3(transform.position.x +56,transform.position.y,transform.position.z);
Disattiva();

random = Random.Range (0,10);

if(random == 0 || random == 1 || random == 2)oggetti[0].SetActive(true);
else if(random == 3 || random == 4 || random == 5)oggetti[1].SetActive(true);
else if(random == 6 || random == 7)oggetti[2].SetActive(true);
else if(random == 8 || random == 9)oggetti[3].SetActive(true);

}

/// <summary>
/// Touches indexes 0 to 3, so oggetti needs at least four entries.
/// </summary>
public virtual void  Disattiva (){

oggetti[0].SetActive(false);
oggetti[1].SetActive(false);
oggetti[2].SetActive(false);
oggetti[3].SetActive(false);



}





}
