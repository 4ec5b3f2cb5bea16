/*
 * Opens a ramp for a car. A trigger shows the ramp handle while a car-tagged object is inside and
 * records that car. OpenRamp plays open_ramp and freezes the car, and after the clip's length the
 * short ramp is swapped for the long one and the car's control and physics come back.
 */
using UnityEngine;
using System.Collections;

public class rampOpenScript : MonoBehaviour {
	public GameObject ramp;
	public GameObject longRamp;
	public GameObject rampHandle;
	private GameObject car;
	public GameObject firstCar;
	void Start() {
		// In these levels the car is preset, so OpenRamp can freeze it without a trigger entry.
		if ((Application.loadedLevelName == "level3") || (Application.loadedLevelName == "level6") || (Application.loadedLevelName == "level10"))
		{
			car = firstCar;
		}
	}
	void Update() {
	}
	void OnTriggerExit(Collider colInfo) {
		if (colInfo.gameObject.tag == "car") {
			rampHandle.SetActive(false);
		}
	}
	void OnTriggerEnter(Collider colInfo) {
		if (colInfo.gameObject.tag == "car") {
			rampHandle.SetActive(true);
			car = colInfo.gameObject;
		}
	}
	public void OpenRamp() {
		rampHandle.SetActive(false);
		ramp.animation.Play("open_ramp");
		if(car)
		{
			gameObject.GetComponent<BoxCollider>().enabled = false;
			car.GetComponent<CarController>().enabled = false;
			car.GetComponent<Rotation>().enabled = false;
			car.GetComponent<Rigidbody>().isKinematic = true;
		}
		StartCoroutine(OpenDelay(ramp.animation["open_ramp"].length));
	}
	IEnumerator OpenDelay(float time) {
		yield return new WaitForSeconds(time);
		ramp.SetActive(false);
		longRamp.SetActive(true);
		car.GetComponent<CarController>().enabled = true;
		car.GetComponent<Rotation>().enabled = true;
		car.GetComponent<Rigidbody>().isKinematic = false;
	}
}
