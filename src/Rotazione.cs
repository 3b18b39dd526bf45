using UnityEngine;


[System.Serializable]
public class Rotazione : MonoBehaviour {
	
	public float x;
public float y;
public float z;	

// Use this for initialization
public virtual void  Start (){
}

// Update is called once per frame
public virtual void  Update (){

transform.Rotate(x * Time.deltaTime, y * Time.deltaTime, z * Time.deltaTime);
}

}
