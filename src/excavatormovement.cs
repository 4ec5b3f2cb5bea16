/*
 * Runs the excavator's dig-and-dump cycle. A tap on the joystick sprite, found by a raycast from
 * hcamera, starts a swing out, plays the clip and counts a pick. After the clip's length,
 * SwitchVehicle rearms the joystick. Once Counter reaches howManyTimesPick it shows dumperArrow,
 * hides the joystick and hands camera and control to the dumper; until then it shows the
 * fill-again prompt. Update turns the body out while isSwingingOut holds and back afterwards.
 */
using UnityEngine;
using System.Collections;

public class excavatormovement : MonoBehaviour {


	public GameObject dumperArrow;
	bool isSwingingOut;
	bool isjoystickup;
	float yamount;
	RaycastHit hit,hit2;
public Camera hcamera;
	Ray ray;
	public GameObject excavatorinsand;
	public GameObject sandindumper;
	public GameObject excavatorbody;
	public GameObject joystick;
	public GameObject sandpar;
	public Sprite joyForward,joyReverse;
	public GameObject fillAgainTextMesh;
	Vector3 fillAgainTextMeshPos;
	public int howManyTimesPick;
	int Counter;
	bool dumped;
	/// <summary>
	/// Indexed by Application.loadedLevel in Start, so the level index must be below 18.
	/// </summary>
	int[] pictimeCal= {0,0,0,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1};
	bool isJoyStickPressed;
	// Use this for initialization
	void Start () {

		if (sandpar!=null) {
				
			sandpar.SetActive(false);
				}
		howManyTimesPick=pictimeCal[Application.loadedLevel];
		fillAgainTextMeshPos= fillAgainTextMesh.transform.localPosition;
		yamount = 0.0f;
		isjoystickup=true;
		dumped=false;

	}
	
	// Update is called once per frame
	void Update () {
		// While isSwingingOut is set, yamount climbs 0.005 per frame to about 0.7, which takes
		// about 140 frames. The body turns yamount degrees per frame, so the swing speed depends
		// on the frame rate.
		if (isSwingingOut) {
			if(yamount<=0.7f){
				
				excavatorinsand.SetActive(true);
				yamount=yamount+0.005f;
				if(yamount>.69){
					// From the second pick on, each swing raises the dumper's sand by 0.5 in y,
					// once per swing since dumped is then set.
					if(Counter>1 && !dumped){
						sandindumper.transform.localScale=new Vector3(sandindumper.transform.localScale.x,sandindumper.transform.localScale.y+0.5f,sandindumper.transform.localScale.z);
						dumped=true;
					}
					Debug.Log(yamount);
					isSwingingOut=false;
					excavatorinsand.SetActive(false);
					sandindumper.SetActive(true);
				}
				excavatorbody.transform.Rotate(0,yamount,0);
			
				
			}
			}

		if (!isSwingingOut) {
						// The return swing rotates by the same shrinking steps in reverse, roughly
						// undoing the outward turn.
						if (yamount >= 0) {
								yamount = yamount - 0.005f;
								excavatorbody.transform.Rotate (0, -yamount, 0);
						}
				}

			
		
		
		ray = hcamera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast (ray, out hit)&& Input.GetMouseButtonDown(0))
		{
			
		

			// isJoyStickPressed ignores further taps until SwitchVehicle clears it.
			if (joystick == hit.collider.gameObject&&!isJoyStickPressed) {
				fillAgainTextMesh.transform.localPosition=fillAgainTextMeshPos;
				fillAgainTextMesh.SetActive(false);
				
				Debug.Log("new "+hit.collider.gameObject.name);
				isSwingingOut= !isSwingingOut;
				hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=joyReverse;
				isjoystickup=!isjoystickup;
				isJoyStickPressed=true;
				animation.Play("Take 001");
				Counter++;
				StartCoroutine("SwitchVehicle",animation["Take 001"].length);

						}
		}
	}

	IEnumerator SwitchVehicle(float t){
		yield return new WaitForSeconds(t);

		isJoyStickPressed=false;
		joystick.GetComponent<SpriteRenderer>().sprite=joyForward;
		if (Counter == howManyTimesPick) {
						dumperArrow.SetActive (true);

						
						joystick.SetActive (false);
						// The camera's VehicleController.ChangeTarget points SmoothFollow at the
						// dumper.
						GameObject.FindWithTag ("MainCamera").SendMessageUpwards ("ChangeTarget");
						GameObject.FindWithTag ("MainCamera").GetComponent<VehicleController> ().ChangeCar ();
						Debug.Log ("Car Change");
						dumped=true;
		
				} else {

			fillAgainTextMesh.SetActive (true);
						dumped=false;
				}
	}
}
