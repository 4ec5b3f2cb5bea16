/*
 * Snaps the car into a parking spot once. When a 20-unit ray cast down along the car's own up axis
 * hits a collider named Parking1, the rigidbody turns kinematic, the car takes the x, z and
 * rotation of parkingRef while keeping its height, and the parking object is shown. Delay then
 * pauses the car and the game at once and opens the success dialog after two seconds.
 */
using UnityEngine;
using System.Collections;

public class Detection : MonoBehaviour {

	RaycastHit hit;
	public GameObject parking;
	public GameObject parkingRef;
	bool parked = false;
	Camera cam;

	// Use this for initialization
	void Start () {

		cam = GameObject.FindWithTag ("MainCamera").camera;
	}
	
	// Update is called once per frame
	void Update () {

				
		Vector3 up = transform.TransformDirection(Vector3.up);
		
		if (Physics.Raycast(transform.position, -up, out hit, 20.0f)) {
			if (hit.collider.name == "Parking1") {
				if (!parked) {				
					rigidbody.isKinematic = true;
					
					transform.position = new Vector3 (parkingRef.transform.position.x, transform.position.y, parkingRef.transform.position.z);
					transform.rotation = parkingRef.transform.rotation;
					parked = true;
					parking.SetActive(true);
					StartCoroutine ("Delay", 2);
				}
			}
		}
		
	}

	IEnumerator Delay(float t)
	{
		GetComponent<CarController> ().Pause (true);
		GetComponent<Rotation> ().enabled = false;
		TimeController.isGamePaused = true;
		yield return new WaitForSeconds (t);

		cam.GetComponent<GameDialogs> ().Dia_Success ();


	}
}
