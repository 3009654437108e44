// The start: the host's part of Unity for this game. It builds the first scene and the title scene,
// runs the player loop and feeds it the input lines; level scenes are not written.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	static bool ended;

	public static void Main()
	{
		Host.Reset();
		Host.SceneBuilder = BuildScene;
		BuildFirstScene();
		Host.Frame();
		Look();
		for (float t = 0; t < 30 && Application.loadedLevelName == ""; t += 1 / 60f)
		{
			Host.Frame();
		}
		Host.Frame();
		string line;
		while (!ended && (line = Console.ReadLine()) != null)
		{
			Command(line.Trim());
		}
	}

	public static void Command(string line)
	{
		string[] words = line.Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "tap":
				GameObject target = GameObject.Find(arg);
				if (target == null)
				{
					Host.Print("nothing named " + arg + " on screen");
					return;
				}
				Host.Tap(target);
				Run(0.5f);
				break;
			case "key":
				Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				Run(0.5f);
				break;
			case "wait":
				Run(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "look":
				Look();
				break;
			case "":
				break;
			default:
				Host.Print("unknown line: " + line);
				break;
		}
	}

	// Frames for that long, or until the game asks for a level that is not written.
	static void Run(float seconds)
	{
		for (float t = 0; t < seconds - 1e-4f && !ended; t += 1 / 60f)
		{
			Host.Frame();
		}
	}

	// The first scene: what Unity loads first.
	public static void BuildFirstScene()
	{
		ended = false;
		new GameObject("General").AddComponent<CustomTween>();
		AddCamera();
		GameObject music = new GameObject("Music");
		AudioSource track = music.AddComponent<AudioSource>();
		track.clip = new AudioClip { name = "music", length = 60 };
		track.loop = true;
		music.AddComponent<MusicScript>();
		new GameObject("Loader").AddComponent<LoaderScreen>();
	}

	public static void BuildScene(string level)
	{
		if (level != "TitleScreen")
		{
			Host.Print(level + " is not part of this build: level scenes are not written");
			ended = true;
			return;
		}
		AddCamera();
		GameObject title = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Interfaces/TitlePrefab"));
		title.transform.position = new Vector3(0, 0, 1);
	}

	static void AddCamera()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
	}

	// What the screen shows: the active objects before the camera, with their sprite or text.
	public static void Look()
	{
		Camera cam = Camera.main;
		foreach (GameObject go in Host.Active())
		{
			Vector3 p = cam.WorldToScreenPoint(go.transform.position);
			if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height)
			{
				continue;
			}
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			TextMesh text = go.GetComponent<TextMesh>();
			string shown = sprite != null && sprite.sprite != null ? " " + sprite.sprite.name : text != null ? " \"" + text.text + "\"" : "";
			Host.Print("  " + go.name + shown);
		}
	}
}
