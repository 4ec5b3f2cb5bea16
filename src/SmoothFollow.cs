/*
 * Chase camera that trails target: LateUpdate eases its yaw and height toward the target's, places
 * it distance behind, then looks at it. SwitchCamera flips between a cockpit view and an outside
 * view. The cockpit view hides the body meshes, shows the dashboard and uses a short offset; the
 * outside view restores the meshes and uses a long offset. Update hides the dashboard and camera
 * switch button while TimeController.isGamePaused is set, and LightSwitch toggles the headlights.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{

	public   Transform target;
	public GameObject[] carBodyParts;
	public GameObject dashboard;
	bool switchLight;
public GameObject headLights;
public bool cameraSwitch;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float X;
	public float Y;
	public GameObject cameraSwitchButton;
	// Use this for initialization
	void Start(){
		cameraSwitch = false;
	switchLight = true;
	
	}
	
	// Update is called once per frame
	void Update () {

		if (TimeController.isGamePaused) {
			dashboard.SetActive (false);
			cameraSwitchButton.SetActive (false);
			}
			// After a pause, the switch button returns, and the dashboard only in cockpit view.
			if (!TimeController.isGamePaused){
			dashboard.SetActive (cameraSwitch);
			cameraSwitchButton.SetActive (true);
			
			}
	}

	public void LightSwitch(){
		// switchLight starts true in Start, so the first call turns the headlights off.
		switchLight = !switchLight;
		if (switchLight) {
						headLights.SetActive (true);
				} else {
		
						headLights.SetActive (false);
				}

	}
	public void SwitchCamera(){

		Debug.Log ("Camera sWITCH");
		cameraSwitch = !cameraSwitch;
		if (cameraSwitch){
						for (int i =0; i<carBodyParts.Length; i++) {
								carBodyParts [i].GetComponent<MeshRenderer> ().enabled = false;

						}
						transform.position = new Vector3 (0, 1.524921f, 2.07f);
						dashboard.SetActive (true);
						distance = 0.5f;
						height = 0.21f;
				} else {
					for (int i =0; i<carBodyParts.Length; i++) {
							carBodyParts [i].GetComponent<MeshRenderer> ().enabled =true;
							
					}
					dashboard.SetActive(false);
		distance = 8.56f;
		height = 4.65f;
		}

	}
	void LateUpdate () {

		// Early out if we don't have a target
		if (!target)
			return;

		  // X adds a fixed yaw offset to the target's heading; 0 keeps the camera straight behind
		  // it.
		  float wantedRotationAngle = target.eulerAngles.y + X;
		float wantedHeight = target.position.y + height;
		

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// LerpAngle takes the shorter way round 360 degrees; with rotationDamping 3 and a 0.02 s
		// frame, t is 0.06, so the yaw closes 6% of the gap each frame.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		transform.position = target.position;
		// Stepping back along the damped heading puts the camera distance units behind the target
		// on the horizontal plane.
		transform.position -= currentRotation * Vector3.forward * distance;
		// Only the height is damped; x and z follow the target at once.
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);

		transform.LookAt (target);
	}
}
