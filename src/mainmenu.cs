/*
 * Runs the main menu: Awake loads the ads, Start shows the banner, and each frame a raycast from
 * the mouse finds the clicked sprite by its collider name or object reference. Escape, the exit
 * button and the dialog's no button switch between two views by toggling the same objects: the
 * exit dialog, or the four menu buttons. The static isBackToMainMenu flag outlives scene loads, so
 * Start shows the game-end interstitial when the menu comes back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class mainmenu : MonoBehaviour {
	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Static so it survives the scene change made by Play; it is set before loading level 1 and
	/// read in a later menu Start.
	/// </summary>
	public static bool isBackToMainMenu = false;
	public GameObject dialogexit;
	public GameObject fb, exit, play, moreapps;
	
	public GameObject yes,no;

	void Awake(){
		MoPubAds.initBanner (MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
		MoPubAds.loadAd( MoPubAds._interstitialOnExit );
		MoPubAds.loadAd( MoPubAds._interstitialOnGpEndId );
	}
	
	void Start () {
		MoPubAds.showBanner ();
		if (isBackToMainMenu == true) {
			MoPubAds.showAd( MoPubAds._interstitialOnGpEndId );
		}
	}
	void Update () {
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			dialogexit.SetActive(true);
			MoPubAds.showAd( MoPubAds._interstitialOnExit );
			fb.SetActive(false);	
			exit.SetActive(false);
			play.SetActive(false);
			moreapps.SetActive(false);
			
		}

		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit))
		{
			

			
			// Only the frame the left button goes down counts, and the collider under the mouse
			// picks the button.
			if (Input.GetMouseButtonDown(0))
			{
				Debug.Log(hit.collider.name);
				if (hit.collider.name == "play")
				{
					isBackToMainMenu = true;
					
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;
					// Gray marks the press, and changecolor sets it back to white after 0.2
					// seconds.
					StartCoroutine (changecolor(hit.collider.gameObject));
					Application.LoadLevel(1);
				}
				
				if ((hit.collider.name == "moreapps") || (hit.collider.gameObject == moreapps))
				{
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;
					StartCoroutine (changecolor(hit.collider.gameObject));
					Application.OpenURL("https://play.google.com/store/apps/developer?id=Allaro%20-%203D%20Games%20Master&hl=en");
				}
				if(hit.collider.name == "feedback")
				{

					AGameUtils.SendFeedbackMail();
				}
				if (hit.collider.name == "exit")
				{
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;
					StartCoroutine (changecolor(hit.collider.gameObject));
					MoPubAds.showAd( MoPubAds._interstitialOnExit );
					dialogexit.SetActive(true);
					fb.SetActive(false);
					exit.SetActive(false);
					play.SetActive(false);
					moreapps.SetActive(false);
				}
				if (hit.collider.gameObject == yes)
				{
					
					Application.Quit();
				}
				if (hit.collider.gameObject == no)
				{
					Debug.Log("quit");
					dialogexit.SetActive(false);
					fb.SetActive(true);
					exit.SetActive(true);
					play.SetActive(true);
					moreapps.SetActive(true);

				}
			}
			
		}
		
	}
	/// <summary>
	/// Waits 0.2 seconds of scaled time, then resets the sprite to white after its gray press tint.
	/// </summary>
	IEnumerator changecolor(GameObject gob) {
		yield return new WaitForSeconds(0.2f);
		gob.GetComponent<SpriteRenderer>().color = Color.white;
	}
	
}
