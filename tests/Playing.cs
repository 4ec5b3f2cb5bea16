using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts and the engine share static state, so the tests play one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts at the main menu of the example's game with empty PlayerPrefs and plays it
/// with the player's actions; what the game prints is read back.
/// </summary>
public abstract class Playing : IDisposable
{
	static bool registered;
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();

	protected Playing ()
	{
		if (!registered)
			Scenes.Register ();
		registered = true;
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		mainmenu.isBackToMainMenu = false;
		Application.platform = RuntimePlatform.WindowsEditor;
		Player.Start ();
	}

	public void Dispose ()
	{
		Console.SetOut (console);
	}

	/// <summary>Plays the actions and returns what they printed.</summary>
	protected string Play (params string[] actions)
	{
		int from = output.GetStringBuilder ().Length;
		foreach (string action in actions)
			Player.Act (action);
		return output.ToString ().Substring (from);
	}

	/// <summary>Through the menu and the shop to the level, unlocked up to it.</summary>
	protected void ToLevel (int level)
	{
		PlayerPrefs.SetInt ("LevelOpen", level);
		Play ("click play", "click select", "click level" + level);
	}

	/// <summary>Holds the pointer on the object for a frame, and keeps holding.</summary>
	protected static void Down (string name)
	{
		Input.Press (Player.ScreenPoint (name));
		Engine.Frame ();
	}

	protected static void Up ()
	{
		Input.Release ();
		Engine.Frame ();
	}

	protected static GameObject Obj (string name)
	{
		return Scenes.objects [name];
	}

	protected static bool Shown (string name)
	{
		return Obj (name).activeInHierarchy;
	}

	protected static string Text (string name)
	{
		return Obj (name).GetComponent<TextMesh> ().text;
	}

	protected static WheelCollider Wheel (string car, int i)
	{
		return Obj (car + "wheel" + i).GetComponent<WheelCollider> ();
	}
}
