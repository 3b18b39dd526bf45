using UnityEngine;
using Xunit;

// The Engine is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
	/// <summary>A fresh program with every scene, run for 60 frames: a first install ends in "MettiNome"; a saved name ends in "Menu".</summary>
	public static Controller Avvia(string nome = null, System.Action salvato = null)
	{
		Engine.Reset();
		Scene.AddAll();
		if (nome != null)
		{
			bool[] livelli = new bool[91];
			livelli[0] = true;
			PlayerPrefs.SetInt("PrimaVolta", 1);
			PlayerPrefs.SetInt("Vite", 30);
			PlayerPrefs.SetString("Nome", nome);
			PlayerPrefsX.SetBoolArray("LivelliNormale", livelli);
			PlayerPrefsX.SetBoolArray("LivelliStella", new bool[91]);
			PlayerPrefsX.SetBoolArray("LivelliTempo", new bool[91]);
			if (salvato != null) salvato();
		}
		Scene.Run(60);
		return Get<Controller>("111_Controller");
	}

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static string Text(string name) { return Get<TextMesh>(name).text; }

	public static void Apri(string scene)
	{
		Application.LoadLevel(scene);
		Scene.Run(2);
	}

	/// <summary>A mouse press and release at a screen point.</summary>
	public static void Premi(float x, float y)
	{
		Input.SetMouse(new Vector3(x, y, 0), true);
		Engine.Frame();
		Input.SetMouse(new Vector3(x, y, 0), false);
		Engine.Frame();
	}

	/// <summary>One frame with one finger on the screen.</summary>
	public static void Tocca(Vector3 p, TouchPhase phase, float dx = 0, float dy = 0)
	{
		Input.touches = new[] { new Touch { position = new Vector2(p.x, p.y), deltaPosition = new Vector2(dx, dy), phase = phase } };
		Engine.Frame();
		Input.touches = new Touch[0];
	}
}
