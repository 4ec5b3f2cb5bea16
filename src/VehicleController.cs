using UnityEngine;

public class VehicleController : MonoBehaviour {

	public GameObject excavator1;
	public GameObject excavator2;
	public GameObject dumper;
	public GameObject[] exc;
	// Use this for initialization
	void Start () {
		// The dumper ignores physics until ChangeCar hands control to it.
		dumper.rigidbody.isKinematic = true;
		ActiveExc ();
		GetComponent<AudioListener> ().enabled = true;
	}

	public void ActiveExc()
	{
		for (int i=0; i<exc.Length; i++) {
			// "choice" is the zero-based index written by the selection screen. With no saved key
			// GetInt returns 0, so the first excavator stays active.
			if (i != PlayerPrefs.GetInt ("choice")) {
				exc [i].SetActive (false);
				
			}
		}
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeCar()
	{
		dumper.rigidbody.isKinematic = false;
		dumper.GetComponent<CarController>().enabled = true;
		dumper.GetComponent<CarController>().Default();
		dumper.GetComponent<Rotation>().enabled =true;
	}
	// Receives "ChangeTarget" when control passes to the dumper, so the chase camera trails it.
	public void ChangeTarget()
	{
		GetComponent<SmoothFollow> ().target = dumper.transform;
	}
	public void ApplyBreaks(bool a){
		excavator1.SendMessage ("ApplyBreaks");
		
		dumper.SendMessage ("ApplyBreaks");
	}
}
