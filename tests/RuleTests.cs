/*
 * Checks the game's rules by playing it through the shared base class, which resets scenes,
 * PlayerPrefs and the platform before each test. A test seeds any PlayerPrefs the rule depends on,
 * drives input as named actions, pointer presses or releases and waits, then reads object
 * visibility, texts, components and prefs back. Tests run one at a time because they share static
 * state.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Playing
{
	[Fact]
	public void Shop_PricesColoursAndBrowsingLimits ()
	{
		Play ("click play");
		Material truck = Obj ("MainCamera").GetComponent<excavatorselectionscript> ().carMaterial;
		string[] prices = { "0$", "5000$", "8000$", "10000$" };
		Color[] colours = { Color.red, Color.blue, Color.black, Color.white };
		// Starting on the first truck, each pass checks one entry and then clicks left to the next
		// one; buy and right are hidden only on the first, free entry.
		for (int i = 0; i < 4; i++) {
			Assert.Equal (prices [i], Text ("price"));
			Assert.Equal (colours [i], truck.color);
			Assert.Equal (i > 0, Shown ("buy"));
			Assert.Equal (i > 0, Shown ("right"));
			Play ("click left");
		}
		// After the fourth click the left button is hidden, so browsing ends there.
		Assert.False (Shown ("left"));
		float heading = Obj ("turntable").transform.eulerAngles.y;
		Play ("wait 1");
		// One second of waiting turns the turntable by 18 degrees, compared to zero decimal
		// places.
		Assert.Equal (18, Obj ("turntable").transform.eulerAngles.y - heading, 0);
	}

	[Fact]
	public void Shop_TooLittleCashShowsTheDialogAndUnownedCannotBeSelected ()
	{
		// 7999 is one short of the 8000$ price of the entry reached by two clicks left.
		PlayerPrefs.SetInt ("Cash", 7999);
		Play ("click play", "click left", "click left", "click buy");
		Assert.True (Shown ("cashdialog"));
		Assert.Equal (0, PlayerPrefs.GetInt ("backtruckstatus"));
		Assert.Equal ("7999$", Text ("cash"));
		Play ("click okbutton");
		Assert.False (Shown ("cashdialog"));
		// Select on a truck that was not bought stays on scene 1.
		Play ("click select");
		Assert.Equal (1, Application.loadedLevel);
		Play ("key Escape");
		Assert.Equal (0, Application.loadedLevel);
		Play ("click play", "click back");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void LevelOpen_IsMadeOneToTen ()
	{
		// With no LevelOpen saved, opening level select stores 1.
		Play ("click play", "click select");
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelOpen"));
		// Only level1 is open here; its renderer is off while level2's is on.
		Assert.False (Obj ("level1").GetComponent<SpriteRenderer> ().enabled);
		Assert.True (Obj ("level2").GetComponent<SpriteRenderer> ().enabled);
		Play ("key Escape");
		Assert.Equal (1, Application.loadedLevel);
		// 15 is above the ten levels, so reopening select clamps it to 10.
		PlayerPrefs.SetInt ("LevelOpen", 15);
		Play ("click select");
		Assert.Equal (10, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.False (Obj ("level10").GetComponent<SpriteRenderer> ().enabled);
		Play ("click back");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void Success_OpensTheNextLevelNeverLowersCashAndShowsOneInterstitial ()
	{
		PlayerPrefs.SetInt ("Cash", 8000);
		ToLevel (5);
		// Success then failure prints the interstitial line once in all, so splitting the log
		// yields two pieces.
		string log = Play ("press MainCamera Dia_Success", "press MainCamera Dia_Failed");
		Assert.Equal (6, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.Equal (8000, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal (2, log.Split ("interstitial-gameplay-end shown").Length);
		Assert.True (Shown ("failed"));
		Assert.False (Shown ("pause"));
		// Replaying an earlier level keeps the later ones open.
		PlayerPrefs.SetInt ("LevelOpen", 9);
		Play ("press MainCamera Dia_Success");
		Assert.Equal (9, PlayerPrefs.GetInt ("LevelOpen"));
	}

	[Fact]
	public void Lives_ThreeSeparateHitsFailTheLevel ()
	{
		ToLevel (3);
		// hit counts down from 3 so each round checks its own life icon; each round plays the
		// gear, gas and brake sequence twice, checking after the first.
		for (int hit = 3; hit >= 1; hit--) {
			Assert.False (Shown ("failed"));
			Play ("click GearPad", "hold GasPad 1.2", "hold BreakPad 1");
			Assert.False (Shown ("life" + hit));
			Play ("click GearPad", "hold GasPad 1.2", "hold BreakPad 1");
		}
		Assert.True (Shown ("failed"));
		// Once failed, the excavator's rigidbody is kinematic.
		Assert.True (Obj ("excavator1").rigidbody.isKinematic);
	}

	[Fact]
	public void Driving_ReverseBrakeAndFourWheelDrive ()
	{
		PlayerPrefs.SetInt ("fourwheeldrive", 1);
		ToLevel (3);
		Down ("GasPad");
		Up ();
		// After the gas is released every wheel's motor torque is back to 0.
		for (int i = 0; i < 4; i++)
			Assert.Equal (0, Wheel ("excavator1", i).motorTorque);
		Down ("GasPad");
		// With fourwheeldrive set, all four wheels get 60 while the gas is held.
		for (int i = 0; i < 4; i++)
			Assert.Equal (60, Wheel ("excavator1", i).motorTorque, 3);
		Up ();
		Play ("click GearPad");
		Assert.Equal ("gearReverse", Obj ("GearPad").GetComponent<SpriteRenderer> ().sprite.name);
		Down ("GasPad");
		Play ("wait 0.5");
		// In reverse the same wheels get -60 and the truck ends behind its start on z.
		for (int i = 0; i < 4; i++)
			Assert.Equal (-60, Wheel ("excavator1", i).motorTorque, 3);
		Up ();
		Assert.True (Obj ("excavator1").transform.position.z < 0);
		Down ("BreakPad");
		// Holding the brake gives 50 brake torque and removes the motor torque.
		for (int i = 0; i < 4; i++) {
			Assert.Equal (50, Wheel ("excavator1", i).brakeTorque, 3);
			Assert.Equal (0, Wheel ("excavator1", i).motorTorque);
		}
		Up ();
	}

	[Fact]
	public void Driving_ByTouchTogglesTheJoystickAndDrives ()
	{
		// Android makes the controls go through the touch path.
		Application.platform = RuntimePlatform.Android;
		PlayerPrefs.SetInt ("fourwheeldrive", 1);
		ToLevel (3);
		Play ("click joystick");
		Assert.Equal ("joyReverse", Obj ("joystick").GetComponent<SpriteRenderer> ().sprite.name);
		Play ("hold GasPad 1");
		Assert.True (Obj ("excavator1").transform.position.z > 0.5f);
		// A second finger on the brake while the gas is held takes the drive off all four wheels.
		Down ("GasPad");
		Assert.Equal (60, Wheel ("excavator1", 0).motorTorque, 3);
		Down ("BreakPad");
		for (int i = 0; i < 4; i++)
			Assert.Equal (0, Wheel ("excavator1", i).motorTorque);
		Up ();
		Play ("turn SteeringWheel 270", "wait 0.1");
		// Turning the steering wheel by 270 gives wheel 1 a steer angle of 15.
		Assert.Equal (15, Wheel ("excavator1", 1).steerAngle, 3);
	}

	[Fact]
	public void Digging_FewerPressesThanNeededAskToFillAgain ()
	{
		ToLevel (2);
		// Two presses are now needed, so one press and three seconds show the fill-again prompt.
		Obj ("excavator1").GetComponent<excavatormovement> ().howManyTimesPick = 2;
		Play ("click joystick", "wait 3");
		Assert.True (Shown ("fillagain"));
		float y = Obj ("fillagain").transform.localPosition.y;
		Play ("wait 0.1");
		// The prompt rises while shown, and the dumper's controller stays off.
		Assert.True (Obj ("fillagain").transform.localPosition.y > y);
		Assert.False (Obj ("dumper").GetComponent<CarController> ().enabled);
		Play ("click joystick", "wait 3");
		Assert.False (Shown ("fillagain"));
		// The second press fills the sand to scale 1.5 and enables the dumper.
		Assert.Equal (1.5f, Obj ("sand").transform.localScale.y);
		Assert.True (Obj ("dumper").GetComponent<CarController> ().enabled);
	}

	[Fact]
	public void Ramp_HandleShowsWhileTheCarIsInTheTrigger ()
	{
		ToLevel (3);
		// Driving two seconds then braking leaves the car inside the ramp trigger; driving on
		// leaves it.
		Play ("hold GasPad 2", "hold BreakPad 2");
		Assert.True (Shown ("handle"));
		Play ("hold GasPad 2", "wait 1");
		Assert.False (Shown ("handle"));
	}
}
