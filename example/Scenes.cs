using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene in code, in the build order the scripts expect, as the engine would load it
/// from a scene file: only the objects that the scripts look up, reference or click. The menus
/// face a camera at z = -10; a level's pads and dialogs face a second camera far above its world.
/// </summary>
public static class Scenes
{
	/// <summary>The loaded scene's objects by name, active or not.</summary>
	public static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject> ();
	/// <summary>
	/// These assets are created once and shared by every scene, so a change to one, such as the
	/// truck material's colour, is still there after a later load.
	/// </summary>
	static readonly Material truck = new Material { name = "truck" };
	static readonly Sprite gearForward = new Sprite { name = "gearForward" }, gearReverse = new Sprite { name = "gearReverse" };
	static readonly Sprite lockSprite = new Sprite { name = "lock" };
	static readonly Sprite joyForward = new Sprite { name = "joyForward" }, joyReverse = new Sprite { name = "joyReverse" };

	public static void Register ()
	{
		Add ("mainmenu", MainMenu);
		Add ("excavatorselection", Shop);
		Add ("levelselection", LevelSelect);
		for (int level = 1; level <= 10; level++) {
			// A lambda that captured the loop variable would read its final value, 11, so each
			// level gets its own copy.
			int n = level;
			Add ("level" + n, () => Level (n));
		}
	}

	static void Add (string name, Action build)
	{
		Engine.AddScene (name, () => {
			// Clearing here drops the last scene's objects from the lookup, including any that
			// survive the load.
			objects.Clear ();
			Console.WriteLine ("scene " + Application.loadedLevel + " " + name);
			build ();
		});
	}

	static void MainMenu ()
	{
		mainmenu menu = View ("MainCamera", 0, "MainCamera").AddComponent<mainmenu> ();
		menu.play = Button ("play", null, -6, 0);
		menu.moreapps = Button ("moreapps", null, -2, 0);
		menu.fb = Button ("feedback", null, 2, 0);
		menu.exit = Button ("exit", null, 6, 0);
		// Children built under a hidden parent are inactive with it, and Engine.Awaken skips
		// inactive objects, so their scripts do not get Awake until they are shown.
		menu.dialogexit = Hidden (Obj ("dialogexit", null, 0, 0, -1));
		menu.yes = Button ("yes", menu.dialogexit, -2, -3);
		menu.no = Button ("no", menu.dialogexit, 2, -3);
		Obj ("music", null, 0, 0, 0).AddComponent<Forever> ();
	}

	static void Shop ()
	{
		excavatorselectionscript shop = View ("MainCamera", 0, "MainCamera").AddComponent<excavatorselectionscript> ();
		shop.leftSelectButton = Button ("left", null, -7, 0);
		shop.rightSelectButton = Button ("right", null, 7, 0);
		shop.buy = Button ("buy", null, 0, -2.5f);
		Button ("select", null, 0, -4);
		Button ("back", null, -7, 4);
		shop.cashdialog = Hidden (Obj ("cashdialog", null, 0, 0, -1));
		shop.Okbutton = Button ("okbutton", shop.cashdialog, 0, -1);
		shop.price = Text ("price", null, 0, 3);
		shop.cash = Text ("cash", null, 6, 4);
		shop.carMaterial = truck;
		GameObject turntable = Obj ("turntable", null, 0, 1, 5);
		turntable.AddComponent<rotationexcavator> ();
		shop.yellow = Obj ("yellow", turntable, 0, 0, 0);
		shop.red = Obj ("red", turntable, 0, 0, 0);
		shop.red.AddComponent<MeshRenderer> ().material = truck;
		shop.yelowbusbar = Obj ("yellowbusbar", null, 0, -1, 0);
		shop.whitebusbar = Obj ("whitebusbar", null, 0, -1, 0);
	}

	static void LevelSelect ()
	{
		GameObject view = View ("MainCamera", 0, "MainCamera");
		view.AddComponent<AudioSource> ();
		LevelSelection selection = view.AddComponent<LevelSelection> ();
		selection.levels = new GameObject [10];
		for (int i = 0; i < 10; i++) {
			// The ten buttons form two rows of five: x is -6, -3, 0, 3 or 6 from i % 5, and y is
			// 1.5 for levels 1 to 5 and -1.5 for levels 6 to 10; for example, i = 7 gives x 0, y
			// -1.5.
			selection.levels [i] = Button ("level" + (i + 1), null, -6 + i % 5 * 3, i < 5 ? 1.5f : -1.5f);
			// Each level button starts with its collider off and the lock sprite.
			selection.levels [i].GetComponent<BoxCollider> ().enabled = false;
			selection.levels [i].GetComponent<SpriteRenderer> ().sprite = lockSprite;
		}
		selection.backBtn = Button ("back", null, -7, 4);
		selection.loading = Hidden (Obj ("loading", null, 0, 0, -1));
	}

	/// <summary>
	/// Levels 3, 6 and 10 have two bays: excavator1 is a car that crosses a ramp to Parking2, which
	/// opens the Barrier for the dumper's way to Parking3; a cone stands behind the car and two
	/// beside its lane. The others dig: the excavator fills the dumper, which drives to Parking1.
	/// </summary>
	static void Level (int n)
	{
		// Level n sits at build index n + 2, so level 3 loads as index 5.
		bool twoBays = n == 3 || n == 6 || n == 10;
		// The HUD camera is untagged, so Camera.main and FindWithTag("MainCamera") resolve to the
		// view made below, which carries GameDialogs for TimeController.
		Camera hud = View ("hudcamera", 1000, "Untagged").camera;
		GameObject pads = Obj ("excavatorcontrollers", null, 0, 1000, 0);
		Box ("pause", pads, -8, 4.5f, 0, 1, 1, 0.2f);
		// The pads must exist before Car runs, since Car finds GasPad, BreakPad, GearPad and
		// joystick by name under pads.
		GameObject gas = Pad ("GasPad", pads, 7, -3, null), brake = Pad ("BreakPad", pads, 5, -3, null), gear = Pad ("GearPad", pads, 7, 0, gearForward);
		GameObject joystick = Pad ("joystick", pads, -7, 1, joyForward);
		GameObject wheel = Box ("SteeringWheel", pads, -7, -3, 0, 2, 2, 0.2f);
		GameObject parkingSign = Hidden (Obj ("parkingsign", pads, 0, 3, 0));
		// With height 1 at y -0.5, the ground's top face lies at y 0, where the thin parking boxes
		// below rest.
		Box ("ground", null, 0, -0.5f, 0, 200, 1, 200).tag = "ground";

		// Only in the two-bay levels is excavator1 a car; otherwise it is a bare object that gets
		// the digging script below.
		GameObject excavator = twoBays ? Car ("excavator1", 0, true, hud, pads, wheel) : Obj ("excavator1", null, 0, 0, 0);
		// The dumper's x lines up with its goal: 8 under Parking3 in two-bay levels, and 5 under
		// Parking1 otherwise.
		GameObject dumper = Car ("dumper", twoBays ? 8 : 5, false, hud, pads, wheel);
		dumper.AddComponent<MeshRenderer> ().material = truck;
		GameObject[] exc = new GameObject [4];
		for (int i = 0; i < 4; i++)
			exc [i] = Obj ("exc" + (i + 1), excavator, 0, 1, 0);

		GameObject camera = View ("MainCamera", 5, "MainCamera");
		GameDialogs dialogs = camera.AddComponent<GameDialogs> ();
		dialogs.success = Hidden (Obj ("success", pads, 0, 0, -1));
		dialogs.failed = Hidden (Obj ("failed", pads, 0, 0, -1));
		dialogs.timesup = Hidden (Obj ("timesup", pads, 0, 0, -1));
		dialogs.gameover = Hidden (Obj ("gameover", pads, 0, 0, -1));
		dialogs.paused = Hidden (Obj ("paused", pads, 0, 0, -1));
		dialogs.allBG = Hidden (Obj ("allBG", pads, 0, 0, -0.5f));
		dialogs.gearpad = gear;
		dialogs.breakpad = brake;
		dialogs.racepad = gas;
		dialogs.truckMaterial = truck;
		VehicleController vehicles = camera.AddComponent<VehicleController> ();
		vehicles.excavator1 = excavator;
		vehicles.dumper = dumper;
		vehicles.exc = exc;
		SmoothFollow follow = camera.AddComponent<SmoothFollow> ();
		follow.target = excavator.transform;
		follow.carBodyParts = new[] { dumper };
		follow.dashboard = Hidden (Obj ("dashboard", pads, 0, -4, 0));
		follow.headLights = Obj ("headlights", dumper, 0, 0, 2);
		follow.cameraSwitchButton = Box ("cameraswitch", pads, 8, 4.5f, 0, 1, 1, 0.2f);
		camera.AddComponent<AudioListener> ();
		camera.AddComponent<AudioSource> ();
		TimeController timer = Obj ("timer", null, 0, 0, 0).AddComponent<TimeController> ();
		timer.levelTime = 120;
		timer.timeText = Text ("timetext", pads, 0, 5);

		if (twoBays) {
			excavator.tag = "car";
			GameObject[] lives = { Obj ("life1", pads, 5, 5, 0), Obj ("life2", pads, 6, 5, 0), Obj ("life3", pads, 7, 5, 0) };
			GameObject barrier = Box ("Barrier", null, 8, 1, 10, 4, 2, 0.5f);
			Box ("Parking2", null, 0, 1, 20, 4, 2, 5).GetComponent<BoxCollider> ().isTrigger = true;
			Box ("Parking3", null, 8, 1, 20, 4, 2, 5).GetComponent<BoxCollider> ().isTrigger = true;
			GameObject bay2 = Box ("parkref2", null, 0, 0.05f, 20, 4, 0.1f, 5), bay3 = Box ("parkref3", null, 8, 0.05f, 20, 4, 0.1f, 5);
			bay2.tag = bay3.tag = "parkref";
			GameObject green = Hidden (Obj ("greenparking", null, 8, 0.2f, 20));
			// The two cars share one sign, one pair of bay references, one barrier and one life
			// array of three, so anything either car changes on them is seen by both.
			foreach (GameObject car in new[] { excavator, dumper }) {
				Detection2 bays = car.AddComponent<Detection2> ();
				bays.parking = parkingSign;
				bays.parkingRef = bay2;
				bays.greenparking = green;
				bays.greenparkingRef = bay3;
				bays.Barrier = barrier;
				bays.jalnotraLife = lives;
				bays.lifeCount = 3;
			}
			Box ("cone1", null, 0, 0.5f, -3.5f, 0.6f, 1, 0.6f);
			Box ("cone2", null, 2.6f, 0.5f, 13, 0.6f, 1, 0.6f);
			Box ("cone3", null, -2.6f, 0.5f, 13, 0.6f, 1, 0.6f);
			GameObject trigger = Box ("ramptrigger", null, 0, 1, 7, 4, 2, 2);
			trigger.GetComponent<BoxCollider> ().isTrigger = true;
			rampOpenScript ramp = trigger.AddComponent<rampOpenScript> ();
			ramp.ramp = Obj ("ramp", null, 0, 0, 9);
			ramp.ramp.AddComponent<Animation> ().AddClip ("open_ramp", 2);
			ramp.longRamp = Hidden (Obj ("longramp", null, 0, 0, 9));
			ramp.rampHandle = Hidden (Obj ("handle", pads, 0, -2, 0));
			ramp.firstCar = excavator;
		} else {
			excavatormovement digging = excavator.AddComponent<excavatormovement> ();
			// The length given here is what a script reads through the Animation indexer, and a
			// clip asked for by another name throws KeyNotFoundException.
			excavator.AddComponent<Animation> ().AddClip ("Take 001", 2.5f);
			digging.hcamera = hud;
			digging.joystick = joystick;
			digging.joyForward = joyForward;
			digging.joyReverse = joyReverse;
			digging.excavatorbody = Obj ("body", excavator, 0, 1, 0);
			digging.excavatorinsand = Hidden (Obj ("excavatorinsand", excavator, 0, 0, 3));
			digging.sandindumper = Hidden (Obj ("sand", dumper, 0, 1, -1));
			// DelItSelf is added to an object that is already hidden, so its Awake waits until the
			// text is shown.
			digging.fillAgainTextMesh = Hidden (Text ("fillagain", pads, 0, 2).gameObject);
			digging.fillAgainTextMesh.AddComponent<DelItSelf> ();
			digging.dumperArrow = Hidden (Obj ("arrow", dumper, 0, 3, 0));
			GameObject bay = Box ("Parking1", null, 5, 0.05f, 15, 4, 0.1f, 6);
			digging.dumperArrow.AddComponent<TargetPod> ().arrowTarget = bay;
			Detection detection = dumper.AddComponent<Detection> ();
			detection.parking = parkingSign;
			detection.parkingRef = Obj ("parkingref", null, 5, 1, 15);
		}
	}

	/// <summary>A car facing +z on the ground, with four wheels, driven by the pads and the wheel.</summary>
	static GameObject Car (string name, float x, bool driving, Camera hud, GameObject pads, GameObject wheel)
	{
		// The body is 2 wide, 2.1 high and 4 long, so it reaches from z -2 to 2 and holds the
		// wheels set at z ±1.5.
		GameObject car = Box (name, null, x, 1, 0, 2, 2.1f, 4);
		car.AddComponent<Rigidbody> ().mass = 1000;
		Transform[] wheels = new Transform [4];
		for (int i = 0; i < 4; i++)
			(wheels [i] = Obj (name + "wheel" + i, car, i % 2 * 2 - 1, -0.5f, i < 2 ? 1.5f : -1.5f).transform).gameObject.AddComponent<WheelCollider> ();
		CarController control = car.AddComponent<CarController> ();
		control.enabled = driving;
		control.enginePower = 100;
		control.wheels = wheels;
		control.frdisks = new[] { wheels [0], wheels [1] };
		control.tyre = new Transform [0];
		control.hcamera = hud;
		// Find searches only the pads' direct children, and if a pad is missing, .gameObject
		// throws on the null result.
		control.GasPad = pads.transform.Find ("GasPad").gameObject;
		control.BreakPad = pads.transform.Find ("BreakPad").gameObject;
		control.GearPad = pads.transform.Find ("GearPad").gameObject;
		control.joystick = pads.transform.Find ("joystick").gameObject;
		control.gearForward = gearForward;
		control.gearReverse = gearReverse;
		control.joyForward = joyForward;
		control.joyReverse = joyReverse;
		Rotation rotation = car.AddComponent<Rotation> ();
		rotation.enabled = driving;
		rotation.steeringWheel = wheel;
		return car;
	}

	static GameObject Obj (string name, GameObject parent, float x, float y, float z)
	{
		GameObject o = new GameObject (name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3 (x, y, z);
		// A second object with the same name replaces the first in the lookup, although both stay
		// in the scene.
		objects [name] = o;
		return o;
	}

	static GameObject Box (string name, GameObject parent, float x, float y, float z, float width, float height, float depth)
	{
		GameObject o = Obj (name, parent, x, y, z);
		// A box collider makes the object something a raycast or trigger can find, with its size
		// given in local units about its centre.
		o.AddComponent<BoxCollider> ().size = new Vector3 (width, height, depth);
		return o;
	}

	static GameObject Button (string name, GameObject parent, float x, float y)
	{
		// Buttons are 2 by 1 targets flat on z 0, facing a camera at z -10.
		GameObject button = Box (name, parent, x, y, 0, 2, 1, 0.2f);
		button.AddComponent<SpriteRenderer> ();
		return button;
	}

	static GameObject Pad (string name, GameObject pads, float x, float y, Sprite sprite)
	{
		GameObject pad = Box (name, pads, x, y, 0, 1.5f, 1.5f, 0.2f);
		pad.AddComponent<SpriteRenderer> ().sprite = sprite;
		return pad;
	}

	static GameObject View (string name, float height, string tag)
	{
		// Views stand at z -10 at the given height: the menus and the level camera look at the
		// scene from there, and the HUD camera at height 1000 looks at the pads from 10 units
		// away.
		GameObject view = Obj (name, null, 0, height, -10);
		view.AddComponent<Camera> ();
		view.tag = tag;
		return view;
	}

	static TextMesh Text (string name, GameObject parent, float x, float y)
	{
		return Obj (name, parent, x, y, 0).AddComponent<TextMesh> ();
	}

	static GameObject Hidden (GameObject o)
	{
		// Hiding at build time keeps the object out of the engine's update and wake loops until a
		// script activates it.
		o.SetActive (false);
		return o;
	}
}
