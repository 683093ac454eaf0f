using System;
using System.IO;
using System.Linq;
using SIS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one process-wide world, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes as the example host does, from a fresh install.</summary>
public static class Play
{
	public static StringWriter Log;

	static Play() { Scenes.Register(); }

	/// <summary>Builds the scene; its Start runs at the first frame. setup runs on the fresh install first.</summary>
	public static void Load(string scene, Action setup = null)
	{
		Engine.Reset();
		Log = new StringWriter();
		Console.SetOut(Log);
		Console.SetError(Log);
		PlayerPrefs.DeleteAll();
		DBManager.Clear();
		UnityEngine.Random.InitState(1);
		BirdMovement.paused = false;
		BirdMovement.gameOver = false;
		BirdMovement.tutorialCanvas_on = false;
		MainMenuScript.infoShown = false;
		ObstacleScript.firstBrick = true;
		ObstacleDoorButtonScript.tutorialShown = false;
		TurnOnGameObjectRandomly.levelPieceNumber = 0;
		if (setup != null) setup();
		Engine.LoadScene(scene);
	}

	/// <summary>A round past the first, so no tutorial.</summary>
	public static void Round(Action setup = null)
	{
		Load("GamePlayScene", () => { PlayerPrefs.SetInt("ShowTutorial", 0); if (setup != null) setup(); });
		Engine.Frame();
	}

	/// <summary>A tap flips the flipper, and left to turn it crashes within four seconds: a test of
	/// another job that runs longer after a tap hangs it in the air.</summary>
	public static void Hang() { Find("Global_CTRL").GetComponent<Rigidbody2D>().gravityScale = 0; }

	public static void Wait(float seconds)
	{
		int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
		for (int i = 0; i < Math.Round(seconds * fps); i++) Engine.Frame();
	}

	/// <summary>Runs frames until the condition holds, ten seconds at most.</summary>
	public static void Until(Func<bool> condition)
	{
		for (int i = 0; i < 600 && !condition(); i++) Engine.Frame();
		Assert.True(condition());
	}

	/// <summary>Touches the screen point over the world point (x, y).</summary>
	public static void Press(float x, float y)
	{
		Input.SetPointer(new Vector2((x + 0.625f) * 96, (y + 5) * 96), true);
		Engine.Frame();
	}

	public static void Release()
	{
		Input.SetPointer(Input.mousePosition, false);
		Engine.Frame();
	}

	public static void Tap(float x, float y)
	{
		Press(x, y);
		Release();
	}

	public static void Escape()
	{
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
	}

	public static void Click(string name)
	{
		GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
		Engine.Frame();
	}

	/// <summary>The first object of that name, inactive ones too.</summary>
	public static GameObject Find(string name) { return Engine.SceneObjects().FirstOrDefault(o => o.name == name); }

	public static int Count(string name) { return Engine.SceneObjects().Count(o => o.name == name && o.activeInHierarchy); }

	public static string State(string name) { return Find(name).GetComponent<Animator>().state; }

	public static string Text(string name)
	{
		GameObject go = Find(name);
		return go.GetComponent<TextMesh>() != null ? go.GetComponent<TextMesh>().text : go.GetComponent<Text>().text;
	}
}
