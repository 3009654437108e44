// Shared by the tests: a fresh engine with the game's scenes as the start builds them.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scenes
{
	// The first scene, as the start builds it, with the title scene built on load.
	public static void First()
	{
		Host.Reset();
		Host.SceneBuilder = Program.BuildScene;
		Program.BuildFirstScene();
	}

	// The title scene straight away, with the persistent General beside it.
	public static void Title()
	{
		Host.Reset();
		Host.SceneBuilder = Program.BuildScene;
		new GameObject("General").AddComponent<CustomTween>();
		Application.LoadLevel("TitleScreen");
		Host.Frame();
		Host.Frame();
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static string Sprite(string name) { return Find(name).GetComponent<SpriteRenderer>().sprite.name; }

	public static void Tap(string name)
	{
		Host.Tap(Find(name));
		Host.Frame();
	}
}
