using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene with a main camera at (0, 0, -10): 80 pixels a unit on the
/// 450 x 800 screen, world (0, 0) at pixel (225, 400).
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly StringWriter _log = new StringWriter();
	private readonly TextWriter _console = Console.Out;

	protected SceneTest()
	{
		Player.Reset();
		Console.SetOut(_log);
		ClickablePlaneScript.ClickAuthorized = true;
		MenuNavigationScript.LastMenu = string.Empty;
		LocalisationKit.Instance = null;
		new GameObject("Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
	}

	public void Dispose()
	{
		Console.SetOut(_console);
	}

	/// <summary>
	/// A 1 x 1 quad at (x, y).
	/// </summary>
	protected static GameObject Plane(string name, float x, float y)
	{
		var gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, y, 0);
		var mesh = new Mesh { vertices = new[] { new Vector3(-0.5f, -0.5f), new Vector3(0.5f, 0.5f) } };
		mesh.RecalculateBounds();
		gameObject.AddComponent<MeshFilter>().sharedMesh = mesh;
		gameObject.AddComponent<MeshRenderer>().material = new Material();
		return gameObject;
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Player.Frame();
	}

	/// <summary>
	/// Mouse press at world (x, y), and a frame.
	/// </summary>
	protected static void Down(float x, float y)
	{
		Player.MouseDown(225 + 80 * x, 400 + 80 * y);
		Player.Frame();
	}

	protected static void Up(float x, float y)
	{
		Player.MouseUp(225 + 80 * x, 400 + 80 * y);
		Player.Frame();
	}

	protected static void Click(float x, float y)
	{
		Down(x, y);
		Up(x, y);
	}

	protected static void Touch(int finger, TouchPhase phase, float x, float y)
	{
		Player.Touch(finger, phase, 225 + 80 * x, 400 + 80 * y);
		Player.Frame();
	}

	/// <summary>
	/// Counts the plane's events: D (down), U (up), C (clicked), X (external up).
	/// </summary>
	protected static Func<string> Record(ClickablePlaneScript plane)
	{
		string events = "";
		plane.ClickedDown += () => events += "D";
		plane.ClickedUp += () => events += "U";
		plane.Clicked += () => events += "C";
		plane.ExternalClickedUp += () => events += "X";
		return () => events;
	}
}
