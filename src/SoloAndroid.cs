/*
 * Deactivates its own object at start on every platform except Android.
 */
using UnityEngine;


[System.Serializable]
public class SoloAndroid : MonoBehaviour {
	

// Use this for initialization
public virtual void  Start (){
if(Application.platform != RuntimePlatform.Android){
gameObject.SetActive(false);
}
}


}
