using UnityEngine;

public class rotationexcavator: MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// 18 degrees per second gives one full turn every 20 seconds, independent of frame rate.
		transform.Rotate (0f, 18f * Time.deltaTime, 0f);
	}
}
