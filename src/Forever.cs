using UnityEngine;

public class Forever : MonoBehaviour {
	
	public static Forever newf;

	/// <summary>
	/// Keeps exactly one instance across scene loads; later copies destroy themselves.
	/// </summary>
	void Awake(){
		if (newf) {
			Destroy(gameObject);
		} else {
			newf = this;
			DontDestroyOnLoad(transform.gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
