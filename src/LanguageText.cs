/*
 * Sets the attached TextMesh to italiano, with fontSize resize when that is nonzero, if the system
 * language is Italian; any other language gets inglese.
 */
using UnityEngine;

[System.Serializable]
public class LanguageText : MonoBehaviour {
	public string inglese;
	public string italiano;
	public int resize;
	public virtual void Start () {
		
		if(Application.systemLanguage.ToString()=="Italian"){
			gameObject.GetComponent<TextMesh>().text=italiano;
			if(resize!=0)gameObject.GetComponent<TextMesh>().fontSize=resize;
		}else
			gameObject.GetComponent<TextMesh>().text=inglese;
	}
}
