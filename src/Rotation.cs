using UnityEngine;

/// <summary>
/// The on-screen steering wheel. A press on it starts a turn; while the button is held, the angle
/// the pointer sweeps round the wheel's screen centre turns the wheel, up to 270 degrees either way,
/// and sets the car's steer to that total / divider. On release the wheel goes back to 0.
/// </summary>
public class Rotation : MonoBehaviour {

	public GameObject steeringWheel;
	CarController car;
	RaycastHit hit;
	bool turning;
	float lastAngle;
	float totalRotation;

	void Start () {
		car = GetComponent<CarController> ();
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0) && Physics.Raycast (car.hcamera.ScreenPointToRay (Input.mousePosition), out hit) && hit.collider.gameObject == steeringWheel) {
			turning = true;
			lastAngle = PointerAngle ();
		}
		if (turning && Input.GetMouseButton (0)) {
			float angle = PointerAngle ();
			// Screen angles grow anticlockwise, so a clockwise sweep gives a positive turn.
			totalRotation = Mathf.Clamp (totalRotation + Mathf.DeltaAngle (angle, lastAngle), -270f, 270f);
			lastAngle = angle;
		} else {
			turning = false;
			totalRotation = 0;
		}
		steeringWheel.transform.localRotation = Quaternion.Euler (0, 0, -totalRotation);
		car.steer = totalRotation / car.divider;
	}

	float PointerAngle () {
		Vector3 centre = car.hcamera.WorldToScreenPoint (steeringWheel.transform.position);
		return Mathf.Atan2 (Input.mousePosition.y - centre.y, Input.mousePosition.x - centre.x) * Mathf.Rad2Deg;
	}
}
