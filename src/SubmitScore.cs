using UnityEngine;

[System.Serializable]
public class SubmitScore : MonoBehaviour {
	
	/// <summary>
	/// Sends the player's name and last infinity score to the leaderboard on this object.
	/// </summary>
	public virtual void Submit() {
		Controller controller=GameObject.Find("111_Controller").GetComponent<Controller>();
		GetComponent<dreamloLeaderBoard>().AddScore(controller.nome, controller.lastScore);
	}
}
