/*
 * Sets the level-select badges in one world's menu scene from the Controller's saved flags. Each
 * of the 30 slots gets a grey cover unless the level before it is completed, and gets coloured or
 * grey finish, star and time icons. The index offset is 0, 30 or 60 for MenuCloud, MenuCarnival
 * and MenuSpace; any other scene is left unchanged.
 */
using UnityEngine;

[System.Serializable]
public class CreaStelle : MonoBehaviour {
	public GameObject[] crono;
	public GameObject[] traguardo;
	public GameObject[] stella;
	public GameObject[] cronoG;
	public GameObject[] traguardoG;
	public GameObject[] stellaG;
	public GameObject[] grigio;
	
	public Controller controller;
	
	public virtual void Start () {
		int i;		
		// Unlike ControllerLivello, this makes no check for the controller object's absence.
		controller=GameObject.Find("111_Controller").GetComponent<Controller>();
		if(Application.loadedLevelName=="MenuCloud"){
			for(i=1;i<=30;i++){
				// Slot 5 reads livelliNormale[4] for its cover and index 5 for its icons; slot 5
				// of MenuCarnival reads 34 and 35.
				if(controller.livelliNormale[i-1])
					grigio[i-1].SetActive(false);
				else
					grigio[i-1].SetActive(true);
				
				if(controller.livelliNormale[i]){
					// The else branches only turn the grey icon on, and the coloured icon keeps
					// whatever state the scene gives it.
					traguardo[i-1].SetActive(true);
					traguardoG[i-1].SetActive(false);}
				else
					traguardoG[i-1].SetActive(true);
					
				if(controller.livelliStella[i]){
					stella[i-1].SetActive(true);
					stellaG[i-1].SetActive(false);}
				else
					stellaG[i-1].SetActive(true);
				
				if(controller.livelliTempo[i]){
					crono[i-1].SetActive(true);
					cronoG[i-1].SetActive(false);}
				else
					cronoG[i-1].SetActive(true);
			}
		}
		if(Application.loadedLevelName=="MenuCarnival"){
			for(i=1;i<=30;i++){
				if(controller.livelliNormale[i-1+30])
					grigio[i-1].SetActive(false);
				else
					grigio[i-1].SetActive(true);
				
				if(controller.livelliNormale[i+30]){
					traguardo[i-1].SetActive(true);
					traguardoG[i-1].SetActive(false);}
				else
					traguardoG[i-1].SetActive(true);
				
				if(controller.livelliStella[i+30]){
					stella[i-1].SetActive(true);
					stellaG[i-1].SetActive(false);}
				else
					stellaG[i-1].SetActive(true);
				
				if(controller.livelliTempo[i+30]){
					crono[i-1].SetActive(true);
					cronoG[i-1].SetActive(false);}
				else
					cronoG[i-1].SetActive(true);
			}
		}
		if(Application.loadedLevelName=="MenuSpace"){
			for(i=1;i<=30;i++){
				if(controller.livelliNormale[i-1+60])
					grigio[i-1].SetActive(false);
				else
					grigio[i-1].SetActive(true);
				
				if(controller.livelliNormale[i+60]){
					traguardo[i-1].SetActive(true);
					traguardoG[i-1].SetActive(false);}
				else
					traguardoG[i-1].SetActive(true);
				
				if(controller.livelliStella[i+60]){
					stella[i-1].SetActive(true);
					stellaG[i-1].SetActive(false);}
				else
					stellaG[i-1].SetActive(true);
				
				if(controller.livelliTempo[i+60]){
					crono[i-1].SetActive(true);
					cronoG[i-1].SetActive(false);}
				else
					cronoG[i-1].SetActive(true);
			}
		}
	}
}
