/*
 * Runs the game end to end through the stubs. A test may first seed PlayerPrefs or start in a
 * level with ToLevel. It then calls Play with scripted steps such as "click name", "press object
 * method [arg]", "wait seconds", "hold name seconds", "turn name degrees" and "key name", or holds
 * a pad between Down and Up. The assertions read the text Play returns, which holds the MoPub
 * stub's "ad:" lines, scene loads, animations and sounds, along with Shown, Text, Obj, Wheel,
 * PlayerPrefs and the game's static flags.
 */
using UnityEngine;
using Xunit;

/// <summary>One short test for each job of the game, played as the player plays it.</summary>
public class JobTests : Playing
{
	[Fact]
	public void Menu_OpensStoreMailAndExitDialog ()
	{
		string log = Play ("click moreapps", "click feedback", "click exit");
		Assert.Contains ("open https://play.google.com/store/apps/developer", log);
		Assert.Contains ("open mailto:?subject=Feedback", log);
		// The MoPub stub prints this line only when loadAd ran earlier for the same id, so it also
		// proves the exit interstitial was loaded before it was shown.
		Assert.Contains ("ad: interstitial interstitial-exit shown", log);
		Assert.True (Shown ("dialogexit"));
		Assert.False (Shown ("play"));
		Play ("click no");
		Assert.False (Shown ("dialogexit"));
		Assert.True (Shown ("play"));
		// After "no", the Escape key reopens the dialog, and while it is up the exit button is
		// hidden as well as play.
		Play ("key Escape");
		Assert.True (Shown ("dialogexit"));
		Assert.False (Shown ("exit"));
		Play ("click yes");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void Menu_BackAfterPlayShowsTheAds ()
	{
		ToLevel (1);
		string log = Play ("press MainCamera Btn_Main", "wait 0.1");
		Assert.Contains ("scene 0", log);
		Assert.Contains ("ad: banner", log);
		// The banner and the gameplay-end interstitial must both appear on the way back to scene
		// 0, within the 0.1 s wait.
		Assert.Contains ("ad: interstitial interstitial-gameplay-end shown", log);
		// The menu's own music object gives way to the one kept since the first load.
		Assert.False ((bool)Obj ("music"));
		Assert.True ((bool)Forever.newf);
	}

	[Fact]
	public void Shop_BuysAnExcavatorAndGoesOn ()
	{
		// Worked numbers: 6000 cash minus the 5000 price of the item one click to the left leaves
		// 1000, shown as "1000$" and stored under Cash. Once bought, the buy button hides, and
		// selecting loads scene 2 and stores choice 1.
		PlayerPrefs.SetInt ("Cash", 6000);
		Play ("click play");
		Assert.Equal ("6000$", Text ("cash"));
		Play ("click left");
		Assert.Equal ("5000$", Text ("price"));
		Assert.True (Shown ("buy"));
		Play ("click buy");
		Assert.Equal ("1000$", Text ("cash"));
		Assert.Equal (1000, PlayerPrefs.GetInt ("Cash"));
		Assert.False (Shown ("buy"));
		Assert.Contains ("scene 2", Play ("click select"));
		Assert.Equal (1, PlayerPrefs.GetInt ("choice"));
	}

	[Fact]
	public void LevelSelection_LoadsOnlyUnlockedLevels ()
	{
		// With LevelOpen at 2, level2's SpriteRenderer is off and level3's is on. Clicking level3
		// leaves scene 2, which "select" loaded, in place, while clicking level2 loads scene 4.
		PlayerPrefs.SetInt ("LevelOpen", 2);
		Assert.Contains ("ad: interstitial interstitial-selection shown", Play ("click play", "click select"));
		Assert.False (Obj ("level2").GetComponent<SpriteRenderer> ().enabled);
		Assert.True (Obj ("level3").GetComponent<SpriteRenderer> ().enabled);
		Play ("click level3");
		Assert.Equal (2, Application.loadedLevel);
		Play ("click level2");
		Assert.Equal ("level2", Application.loadedLevelName);
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void Digging_HandsControlToTheDumper ()
	{
		ToLevel (1);
		// Splitting on a text that occurs once gives two pieces, so the swing animation must be
		// logged exactly once across both presses and the wait between them.
		string log = Play ("click joystick", "wait 1", "click joystick");
		// The second press waits for the first swing's animation to end.
		Assert.Equal (2, log.Split ("plays Take 001").Length);
		// Right after digging, the dumper cannot yet be driven. Two more seconds complete the
		// hand-over: the arrow is tilted (any nonzero x angle passes), the joystick is gone, the
		// camera follows the dumper, and its controls are on with a dynamic body.
		Assert.False (Obj ("dumper").GetComponent<CarController> ().enabled);
		Play ("wait 2");
		Assert.True (Shown ("arrow"));
		Assert.True (Obj ("arrow").transform.eulerAngles.x > 0);
		Assert.False (Shown ("joystick"));
		Assert.Same (Obj ("dumper").transform, Obj ("MainCamera").GetComponent<SmoothFollow> ().target);
		Assert.True (Obj ("dumper").GetComponent<CarController> ().enabled);
		Assert.True (Obj ("dumper").GetComponent<Rotation> ().enabled);
		Assert.False (Obj ("dumper").rigidbody.isKinematic);
	}

	[Fact]
	public void Vehicles_OnlyTheChosenExcavatorShowsAndBrakesReachBoth ()
	{
		// The test seeds backtruckstatus 1 and LevelOpen 3. Two left clicks pick exc3, the only
		// excavator shown, and the test expects the dumper's material to be black with these
		// settings.
		PlayerPrefs.SetInt ("backtruckstatus", 1);
		PlayerPrefs.SetInt ("LevelOpen", 3);
		Play ("click play", "click left", "click left", "click select", "click level3");
		Assert.True (Shown ("exc3"));
		Assert.False (Shown ("exc1") || Shown ("exc2") || Shown ("exc4"));
		Assert.Equal (Color.black, Obj ("dumper").GetComponent<MeshRenderer> ().material.color);
		// Sent to the camera with the argument true, ApplyBreaks must reach both vehicles, and
		// each logs "breaks".
		string log = Play ("press MainCamera ApplyBreaks true");
		Assert.Contains ("excavator1 breaks", log);
		Assert.Contains ("dumper breaks", log);
	}

	[Fact]
	public void Driving_GasDrivesTheRearWheelsAndTheWheelSteers ()
	{
		ToLevel (3);
		CarController car = Obj ("excavator1").GetComponent<CarController> ();
		Down ("GasPad");
		Play ("wait 1");
		// One second of gas gives 60 torque on wheels 2 and 3 and none on wheel 0. Releasing the
		// gas lowers the idle pitch from above 1.3, and by then the body has passed z 1.
		Assert.Equal (60, Wheel ("excavator1", 2).motorTorque, 3);
		Assert.Equal (60, Wheel ("excavator1", 3).motorTorque, 3);
		Assert.Equal (0, Wheel ("excavator1", 0).motorTorque);
		float pitch = car.carIdle_audio.pitch;
		Assert.True (pitch > 1.3f);
		Up ();
		Play ("wait 0.5");
		Assert.True (car.carIdle_audio.pitch < pitch);
		Transform body = car.transform;
		Assert.True (body.position.z > 1);

		// Turning the steering wheel 270 degrees sets 15 on both front wheels, and the stub's
		// rigidbody yaws the moving car to a small positive y angle. Turning it -270 gives -15 and
		// turns the car back, and the BreakPad click returns the steering to 0.
		Play ("turn SteeringWheel 270", "wait 0.5");
		Assert.Equal (15, Wheel ("excavator1", 0).steerAngle, 3);
		Assert.Equal (15, Wheel ("excavator1", 1).steerAngle, 3);
		float right = body.eulerAngles.y;
		Assert.InRange (right, 1, 90);
		Play ("turn SteeringWheel -270", "wait 1");
		Assert.Equal (-15, Wheel ("excavator1", 0).steerAngle, 3);
		Assert.True (body.eulerAngles.y < right);
		Play ("click BreakPad");
		Assert.Equal (0, Wheel ("excavator1", 0).steerAngle);
	}

	[Fact]
	public void Parking_TheDumperParksInItsBayAndSucceeds ()
	{
		ToLevel (1);
		// After the dig and a 3 s wait, 3 s of gas and 1 s more must leave the dumper at z 15 to
		// three places, kinematic, with the camera behind it. The physics stub zeroes a kinematic
		// body's speed, so it stays there.
		Play ("click joystick", "wait 3", "hold GasPad 3", "wait 1");
		Transform dumper = Obj ("dumper").transform;
		Assert.True (Shown ("parkingsign"));
		Assert.Equal (15, dumper.position.z, 3);
		Assert.True (dumper.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (Obj ("MainCamera").transform.position.z < dumper.position.z);
		Assert.False (Shown ("success"));
		// Success comes two seconds later, with the complete sound, LevelOpen raised to 2 and Cash
		// at 1000.
		string log = Play ("wait 2");
		Assert.True (Shown ("success"));
		Assert.Contains ("sound complete", log);
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.Equal (1000, PlayerPrefs.GetInt ("Cash"));
	}

	[Fact]
	public void Parking_TheCarParksInTheFirstBayThenTheDumperInTheSecond ()
	{
		// The car must stop in the first bay at z 20, with Barrier hidden and greenparking shown.
		// Three seconds later its rear wheel holds 900 brake and the camera has moved to the
		// dumper, which then parks at z 20 as well.
		ToLevel (3);
		Play ("hold GasPad 3", "wait 3");
		Transform car = Obj ("excavator1").transform;
		Assert.Equal (20, car.position.z, 3);
		Assert.False (Shown ("Barrier"));
		Assert.True (Shown ("greenparking"));
		Play ("wait 3");
		Assert.Equal (900, Wheel ("excavator1", 3).brakeTorque);
		Assert.Same (Obj ("dumper").transform, Obj ("MainCamera").GetComponent<SmoothFollow> ().target);
		Play ("hold GasPad 3", "wait 4");
		Assert.Equal (20, Obj ("dumper").transform.position.z, 3);
		Play ("wait 3");
		Assert.True (Shown ("success"));
		// Ground and bay contacts cost no life.
		Assert.True (Shown ("life1") && Shown ("life2") && Shown ("life3"));
	}

	[Fact]
	public void Dialogs_ButtonsPauseResumeRestartAndMoveOn ()
	{
		ToLevel (1);
		Assert.Contains ("ad: banner", Play ("press MainCamera Dia_Paused true"));
		Assert.True (Shown ("paused"));
		Assert.False (Shown ("GasPad"));
		Assert.Contains ("ad: banner hidden", Play ("press MainCamera Btn_Resume"));
		Assert.False (Shown ("paused"));
		Assert.True (Shown ("GasPad"));
		Play ("press MainCamera Dia_GameOver");
		Assert.True (Shown ("gameover"));
		// Game over pauses the game. Restarting from level 1 reloads scene 3 and clears the pause,
		// Next goes to scene 4, and Main goes to scene 0.
		Assert.True (TimeController.isGamePaused);
		Play ("press MainCamera Btn_Restart");
		Assert.Equal (3, Application.loadedLevel);
		Assert.False (TimeController.isGamePaused);
		Play ("press MainCamera Btn_Next");
		Assert.Equal (4, Application.loadedLevel);
		Play ("press MainCamera Btn_Main");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void Timer_RunningOutEndsTheLevel ()
	{
		ToLevel (3);
		Play ("wait 1");
		// One second into the level the timer reads 118. The next 120 seconds must bring time up
		// with the fail sound, and after that a second of gas leaves the car at z 0.
		Assert.Equal ("118", Text ("timetext"));
		string log = Play ("wait 120");
		Assert.True (Shown ("timesup"));
		Assert.True (TimeController.isTimeOver);
		Assert.Contains ("sound fail", log);
		Play ("hold GasPad 1");
		Assert.Equal (0, Obj ("excavator1").transform.position.z, 3);
		// Gas held as the time runs out no longer drives the wheels.
		Play ("press MainCamera Btn_Restart", "wait 119");
		Down ("GasPad");
		Play ("wait 1.5");
		Assert.True (Shown ("timesup"));
		Assert.Equal (0, Wheel ("excavator1", 2).motorTorque);
		Up ();
	}

	[Fact]
	public void Camera_SwitchesToCockpitAndLightsToggle ()
	{
		ToLevel (1);
		Play ("press MainCamera SwitchCamera");
		Assert.False (Obj ("dumper").GetComponent<MeshRenderer> ().enabled);
		Assert.True (Shown ("dashboard"));
		Play ("press MainCamera LightSwitch");
		Assert.False (Shown ("headlights"));
		// Game over hides the dashboard and the camera switch, yet switching back and toggling the
		// lights still take effect while the dialog is up.
		Play ("press MainCamera Dia_GameOver");
		Assert.False (Shown ("dashboard") || Shown ("cameraswitch"));
		Play ("press MainCamera SwitchCamera", "press MainCamera LightSwitch");
		Assert.True (Obj ("dumper").GetComponent<MeshRenderer> ().enabled);
		Assert.True (Shown ("headlights"));
		// Resumed in the chase view, the switch button comes back and the dashboard stays hidden.
		Play ("press MainCamera Btn_Resume");
		Assert.True (Shown ("cameraswitch"));
		Assert.False (Shown ("dashboard"));
	}

	[Fact]
	public void Ramp_OpensForTheCarOnTheLevelBeforeItEnters ()
	{
		ToLevel (3);
		// Sending OpenRamp to the ramp trigger plays the open animation and freezes the car,
		// kinematic with its controller off. After 2.1 s the long ramp has replaced the short one
		// and control has returned.
		Assert.Contains ("ramp plays open_ramp", Play ("press ramptrigger OpenRamp"));
		GameObject car = Obj ("excavator1");
		Assert.True (car.rigidbody.isKinematic);
		Assert.False (car.GetComponent<CarController> ().enabled);
		Play ("wait 2.1");
		Assert.False (Shown ("ramp"));
		Assert.True (Shown ("longramp"));
		Assert.False (car.rigidbody.isKinematic);
		Assert.True (car.GetComponent<CarController> ().enabled && car.GetComponent<Rotation> ().enabled);
	}
}
