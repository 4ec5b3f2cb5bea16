/*
 * Lets the player pick an unlocked level. Awake turns a stored LevelOpen of 0 into 1 and caps
 * values of 11 and above at 10. Each frame Update enables the collider and hides the sprite of the
 * first levelOpen entries in levels, so levels needs at least that many. A click whose ray hits a
 * collider loads the scene named after that object, or the previous scene for the back button;
 * Escape also goes back.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public bool check;
	public GameObject backBtn;
	public GameObject loading;
	RaycastHit hit;
	
	public GameObject[] levels;
	[Range (0, 10)]
	public int levelOpen;
	
	public AudioClip bsound;
	
	void Awake()
	{
		MoPubAds.loadAd (MoPubAds._interstitialOnSelectionId);
		Debug.Log (PlayerPrefs.GetInt ("LevelOpen"));
		if (PlayerPrefs.GetInt ("LevelOpen") == 0)
			PlayerPrefs.SetInt ("LevelOpen", 1);
		
		if (PlayerPrefs.GetInt ("LevelOpen") >= 11)
			PlayerPrefs.SetInt ("LevelOpen", 10);
		
		levelOpen = PlayerPrefs.GetInt ("LevelOpen");
	}
	// Use this for initialization
	void Start () {
		
		MoPubAds.showAd (MoPubAds._interstitialOnSelectionId);

	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			
			Application.LoadLevel(Application.loadedLevel-1);
		}
		
		for (int i = 0; i < levelOpen; i++) {
			levels [i].GetComponent<BoxCollider>().enabled = true;
			levels [i].GetComponent<SpriteRenderer>().enabled = false;
		}
		check = Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit);
		if (check && Input.GetMouseButtonDown(0)) {
			audio.PlayOneShot(bsound);
			
			if (hit.collider != null && hit.collider.gameObject != backBtn) {
				loading.SetActive(true);
				Application.LoadLevel (hit.collider.name);
			}
			else
			{
				Application.LoadLevel(Application.loadedLevel-1);
			}
		}
	}
}
