using UnityEngine;

[System.Serializable]
public class Shop : MonoBehaviour {
	
	/// <summary>
	/// Asks the app store for the product; only a paid purchase gives "Chiave" a key and "Cuori" 60
	/// lives, and then the progress is saved.
	/// </summary>
	public virtual void CompraOggetti(string prodotto) {
		if(!Store.Buy(prodotto))
			return;
		Controller controller=GameObject.Find("111_Controller").GetComponent<Controller>();
		if(prodotto=="Chiave")
			controller.CompraChiave();
		if(prodotto=="Cuori")
			controller.RicaricaCuori();
		controller.Salva();
	}
}
