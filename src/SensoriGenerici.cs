/*
 * When the scene starts, sends one-off requests to the object named 111_Controller, one
 * SendMessage per flag that is set, in the order written. Flags can be combined on one object, for
 * example saving and then fading in.
 */
using UnityEngine;


[System.Serializable]
public class SensoriGenerici : MonoBehaviour {
	
	public bool salvatore;
public bool punti;
public bool numMorti;
public bool trovaNome;
public bool trofei;
public bool fadeIn;
public bool fadeOut;
public bool tastiera;
public bool musicaMenu;
public bool statistiche;
public bool sbloccaMondi;

// Use this for initialization
public virtual void  Start (){

// Each set flag looks up 111_Controller again, so that object must be in the scene for any flag to
// work.
if(salvatore){GameObject.Find("111_Controller").SendMessage("Salva");}

if(punti){GameObject.Find("111_Controller").SendMessage("PrendiPunti");}

if(numMorti){GameObject.Find("111_Controller").SendMessage("PrendiMorti");}

if(trofei){GameObject.Find("111_Controller").SendMessage("Trofei");}

// FadeIn and FadeOut both pass 0.07, and SetMusicaMenu passes 0.
if(fadeIn){GameObject.Find("111_Controller").SendMessage("FadeIn",0.07f);}

if(fadeOut){GameObject.Find("111_Controller").SendMessage("FadeOut",0.07f);}

if(musicaMenu){GameObject.Find("111_Controller").SendMessage("SetMusicaMenu",0);}

if(trovaNome){GameObject.Find("111_Controller").SendMessage("TrovaNome");}

if(tastiera){GameObject.Find("111_Controller").SendMessage("Tastiera");}

if(statistiche){GameObject.Find("111_Controller").SendMessage("Statistiche");}

if(sbloccaMondi){GameObject.Find("111_Controller").SendMessage("SbloccaMondi");}


}

}
