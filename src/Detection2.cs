/*
 * Handles lives and parking for the car. Each new contact with anything not tagged ground or
 * parkref plays a crash sound and hides one jalnotraLife icon, failing the level on the last one;
 * isCollided keeps one contact from costing more than one life. Entering the Parking2 trigger
 * snaps the car to parkingRef, disables CarController and, after three seconds in Delay, switches
 * to the next vehicle. Parking3 snaps the car to greenparkingRef and opens the success dialog
 * after three seconds.
 */
using UnityEngine;
using System.Collections;

public class Detection2 : MonoBehaviour {
	
	RaycastHit hit;
	public GameObject parking;
	public GameObject parkingRef;
	public GameObject greenparking;
	public GameObject greenparkingRef;
	public GameObject Barrier;
	bool parked = false;
	Camera cam;
    public GameObject[] jalnotraLife;
    AudioClip crash;
    public int lifeCount;
    bool isCollided;
    int life = 150;
	void Start () {
		
		cam = GameObject.FindWithTag ("MainCamera").camera;
        crash = Resources.Load<AudioClip>("collides");
	}

	// Update is called once per frame
	void Update () {

		
		
    }


    /// <summary>
    /// Pauses the car at once; after t seconds it sends ChangeTarget upward from the main camera
    /// and asks its VehicleController to change car.
    /// </summary>
    IEnumerator Delay(float t)
    {
        GetComponent<CarController>().Pause(true);
        GetComponent<Rotation>().enabled = false;
        yield return new WaitForSeconds(t);
        GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget");
        GameObject.FindWithTag("MainCamera").GetComponent<VehicleController>().ChangeCar();

    }
    /// <summary>
    /// The car and the game flag are paused before the wait, and the Pause and Rotation steps
    /// repeat after the dialog opens.
    /// </summary>
    IEnumerator Delaygreen(float t)
    {
        GetComponent<CarController>().Pause(true);
        GetComponent<Rotation>().enabled = false;
        TimeController.isGamePaused = true;
        yield return new WaitForSeconds(t);

        cam.GetComponent<GameDialogs>().Dia_Success();
        GetComponent<CarController>().Pause(true);
        GetComponent<Rotation>().enabled = false;
    }
    void OnCollisionEnter(Collision col)
    {
        // Contacts with ground or parkref never cost a life.
        if ((col.collider.tag != "ground" )&& (col.collider.tag != "parkref"))
        {
            if (!isCollided)
            {
                audio.PlayOneShot(crash);
                Debug.Log("Bus Takra with Cone " + life);
                // lifeCount must be at least 1 and at most the length of jalnotraLife; each hit
                // hides the last icon left and lowers it, and the hit on the last life fails.
                jalnotraLife[lifeCount-1].SetActive(false);
                if (lifeCount > 1)
                {
                    lifeCount--;
                }
                else
                {
                    cam.GetComponent<GameDialogs>().Dia_Failed();
                    Debug.Log("Bhai g dobara start karo");
                    rigidbody.isKinematic = true;
                }

                isCollided = true;

            }

        }

    }

    void OnCollisionExit(Collision col)
    {
        // Any exit from a non-ground collider clears isCollided, so the next contact can cost
        // another life.
        if (col.collider.tag != "ground")
        {
            isCollided = false;
        }
    }
	void OnTriggerEnter(Collider col)
	{
        Debug.Log(col.collider.name);
		if (col.collider.name == "Parking2") {
			// parked guards only Parking2; the Parking3 branch below runs on every entry.
			if (!parked) {				
				rigidbody.isKinematic = true;
				
				transform.position = new Vector3 (parkingRef.transform.position.x, transform.position.y, parkingRef.transform.position.z);
				transform.rotation = parkingRef.transform.rotation;
                transform.gameObject.GetComponent<CarController>().enabled = false;
				parked = true;
				parking.SetActive(true);
				greenparking.SetActive(true);
				// The barrier is hidden only in scenes with build index 5, 8 or 12.
				if (Application.loadedLevel == 5 || Application.loadedLevel == 8 || Application.loadedLevel == 12) {
					
					Barrier.SetActive(false);
					
				}
				  StartCoroutine("Delay", 3);
			}

		}
		if (col.collider.name == "Parking3") {
            
            rigidbody.isKinematic = true;
            transform.position = new Vector3(greenparkingRef.transform.position.x, transform.position.y, greenparkingRef.transform.position.z);
            transform.rotation = greenparkingRef.transform.rotation;
            transform.gameObject.GetComponent<CarController>().enabled = false;
            parked = true;
            greenparking.SetActive(true);

            StartCoroutine("Delaygreen", 3);

		}
	}
}
