// Plain stand-in of the online score leaderboard behind "dreamloPrefab": it keeps the entries it
// gets, in memory, and reaches no network.
using System.Collections.Generic;
using UnityEngine;

public class dreamloLeaderBoard : MonoBehaviour
{
	public readonly List<KeyValuePair<string, int>> entries = new List<KeyValuePair<string, int>>();

	public void AddScore(string playerName, int totalScore) { entries.Add(new KeyValuePair<string, int>(playerName, totalScore)); }
}
