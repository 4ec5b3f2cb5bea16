using UnityEngine;

public class DelItSelf : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves the object up by 0.1 local units every frame, so speed depends on frame rate.
		transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + (0.1f), transform.localPosition.z);
	}
}
