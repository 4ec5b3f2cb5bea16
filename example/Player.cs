using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part for the game on the engine stand-in: starts the main menu, then reads
/// the player's actions from standard input, one a line, and runs frames for each. "phone" on the
/// command line plays on Android, with taps as touches; without it, in the editor with a mouse.
/// </summary>
public static class Player
{
	/// <summary>A turn keeps the wheel held until the next action that presses.</summary>
	static bool turning;

	public static void Main (string[] args)
	{
		if (args.Contains ("phone"))
			Application.platform = RuntimePlatform.Android;
		Scenes.Register ();
		Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Act (line);
	}

	/// <summary>Loads the main menu.</summary>
	public static void Start ()
	{
		LetGo ();
		Application.LoadLevel (0);
		Engine.Frame ();
	}

	public static void Act (string line)
	{
		string[] words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words.Length == 0 ? "" : words [0]) {
			case "click":
				Hold (words [1], 0);
				break;
			case "hold":
				Hold (words [1], Number (words [2]));
				break;
			case "turn":
				Turn (words [1], Number (words [2]));
				break;
			case "key":
				LetGo ();
				Input.PressKey ((KeyCode)Enum.Parse (typeof (KeyCode), words [1]));
				Engine.Frame ();
				break;
			case "wait":
				Frames (Number (words [1]));
				break;
			case "press":
				LetGo ();
				Scenes.objects [words [1]].SendMessage (words [2], words.Length > 3 ? (object)bool.Parse (words [3]) : null);
				Engine.Frame ();
				break;
			case "show":
				Show (Scenes.objects [words [1]]);
				break;
			case "":
				break;
			default:
				Console.WriteLine ("actions: click NAME, hold NAME SECONDS, turn NAME DEGREES, key Escape, wait SECONDS, press OBJECT METHOD [true|false], show NAME");
				break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidOperationException || e is System.Collections.Generic.KeyNotFoundException) {
			Console.WriteLine ("can't " + line + ": " + e.Message);
		}
	}

	static float Number (string word)
	{
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static void Frames (float seconds)
	{
		for (float t = 0; t < seconds - 0.001f; t += Time.deltaTime)
			Engine.Frame ();
	}

	/// <summary>Presses over the object, holds for the time given and lets go there.</summary>
	static void Hold (string name, float seconds)
	{
		LetGo ();
		Input.Press (ScreenPoint (name));
		Engine.Frame ();
		Frames (seconds);
		Input.Release ();
		Engine.Frame ();
	}

	/// <summary>Presses beside the wheel's centre and sweeps round it, 5 degrees a frame, clockwise
	/// for a positive turn.</summary>
	static void Turn (string name, float degrees)
	{
		LetGo ();
		Vector3 centre = ScreenPoint (name);
		Input.Press (Round (centre, 0));
		Engine.Frame ();
		for (float swept = 5; swept < Math.Abs (degrees) + 5; swept += 5) {
			Input.Move (Round (centre, -Math.Sign (degrees) * Math.Min (swept, Math.Abs (degrees))));
			Engine.Frame ();
		}
		turning = true;
	}

	static Vector3 Round (Vector3 centre, float degrees)
	{
		double angle = degrees / Mathf.Rad2Deg;
		return centre + new Vector3 (30 * (float)Math.Cos (angle), 30 * (float)Math.Sin (angle), 0);
	}

	static void LetGo ()
	{
		if (turning) {
			Input.Release ();
			Engine.Frame ();
			turning = false;
		}
	}

	/// <summary>Where the object lies on the screen, through the camera that shows it.</summary>
	public static Vector3 ScreenPoint (string name)
	{
		Vector3 at = Scenes.objects [name].transform.position;
		foreach (GameObject view in Scenes.objects.Values.Where (o => o.camera)) {
			Vector3 p = view.camera.WorldToScreenPoint (at);
			if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
				return new Vector3 (p.x, p.y, 0);
		}
		throw new InvalidOperationException (name + " is not on screen");
	}

	static void Show (GameObject o)
	{
		string text = o.name + (o.activeInHierarchy ? " shown" : " hidden") + " at " + o.transform.position + string.Format (CultureInfo.InvariantCulture, " heading {0:F0}", o.transform.eulerAngles.y);
		TextMesh mesh = o.GetComponent<TextMesh> ();
		if (mesh)
			text += " text " + mesh.text;
		SpriteRenderer sprite = o.GetComponent<SpriteRenderer> ();
		if (sprite)
			text += " sprite " + (sprite.sprite ? sprite.sprite.name : "none") + (sprite.enabled ? "" : " off");
		MeshRenderer body = o.GetComponent<MeshRenderer> ();
		if (body)
			text += (body.enabled ? " body shown " : " body hidden ") + body.material.color;
		Rigidbody rigidbody = o.rigidbody;
		if (rigidbody)
			text += string.Format (CultureInfo.InvariantCulture, " speed {0:F1}", rigidbody.velocity.magnitude);
		WheelCollider wheel = o.GetComponent<WheelCollider> ();
		if (wheel)
			text += string.Format (CultureInfo.InvariantCulture, " steer {0:F1} motor {1:F0} brake {2:F0}", wheel.steerAngle, wheel.motorTorque, wheel.brakeTorque);
		Console.WriteLine (text);
	}
}
