using UnityEngine;

/// <summary>
/// Keeps this object facing arrowTarget every frame. arrowTarget must be assigned or Update throws.
/// </summary>
public class TargetPod :MonoBehaviour  {

	public GameObject arrowTarget;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
			
		transform.LookAt(arrowTarget.transform);
			
		}
}
