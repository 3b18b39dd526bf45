// The start: Unity's part played with the Engine of stubs/. It adds the scenes, runs frames, types a
// name, opens level 1 from the menu and flies the rocket through Input as a player would; all that
// it prints is read back from the game's scripts.
using UnityEngine;

Scene.AddAll();
Scene.Run(60);
Report();
foreach (string tasto in new[] { "TastoA", "TastoS", "TastoI", "TastoA", "OK" }) Scene.Click(tasto);
Report();
Scene.Click("Livello1");
// Thrust held for 5 frames in every 15: the rocket climbs while held and falls back while released.
Scene.Fly(5, 15);
Scene.Run(60);
Report();

static void Report()
{
	Controller c = GameObject.Find("111_Controller").GetComponent<Controller>();
	ControllerLivello l = GameObject.Find("111_ControllerLivello")?.GetComponent<ControllerLivello>();
	System.Console.WriteLine("> scene " + Application.loadedLevelName + ", name '" + c.nome + "', lives " + c.vite + ", deaths " + c.morti
		+ (l == null ? "" : ", level " + l.livello + (l.vinto ? " won" : l.perso ? " lost" : " running") + ": finished " + c.livelliNormale[l.livello]
		+ ", star " + c.livelliStella[l.livello] + ", time " + c.livelliTempo[l.livello]));
}
