// Shared test helpers: a fresh scene with a top-down main camera, objects, boxes, and input fed through the frame loop.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
	// Host.Reset plus a main camera at (0, 20, 0) looking straight down (screen right = +x, screen up = +z).
	public static Camera Reset()
	{
		Host.Reset();
		GameObject cam = Obj("Main Camera", new Vector3(0, 20, 0), "MainCamera");
		cam.transform.rotation = Quaternion.LookRotation(-Vector3.up, Vector3.forward);
		return cam.AddComponent<Camera>();
	}

	public static GameObject Obj(string name, Vector3 pos, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = pos;
		return go;
	}

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	// The pixel of Camera.main that sees this world point.
	public static Vector3 ScreenOf(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	public static void Hover(Vector3 world) { Host.mousePosition = ScreenOf(world); Host.Frame(); }

	public static void Click(Vector3 world, int button = 0)
	{
		Host.mousePosition = ScreenOf(world);
		Host.MouseDown(button);
		Host.Frame();
	}

	public static void Key(KeyCode k) { Host.KeyDown(k); Host.Frame(); }

	// What print / Debug.Log wrote to standard output while a ran.
	public static string Output(Action a)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { a(); }
		finally { Console.SetOut(old); }
		return w.ToString();
	}
}
