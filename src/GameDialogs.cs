/*
 * Shows the end-of-level and pause panels for a level scene. Success, failure, game over and
 * time-up each set TimeController.isGamePaused, show their panel over allBG, hide the three
 * vehicle pads and show the interstitial through ShowAdd. Success, failure and time-up also play a
 * sound loaded in Start. Dia_Success also raises the stored unlocked level and a cash floor, and
 * Start tints truckMaterial from the chosen truck colour and resets Time.timeScale to 1.
 */
using UnityEngine;

public class GameDialogs : MonoBehaviour {
	
	public GameObject success;
	public GameObject failed;
	public GameObject timesup;
	public GameObject gameover;
	public GameObject paused;
	public GameObject allBG;
	
	public GameObject gearpad;
	public GameObject breakpad;
	public GameObject racepad;
	
	public TextMesh timesuccess;
	public TextMesh timefail;
	public GameObject btn_Paused;
	
	void Awake()
	{
		// The banner is hidden and the end-of-level interstitial is loaded as the scene starts,
		// ready for ShowAdd.
		MoPubAds.hideBanner();
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
	
	}

	AudioClip levelcomplete;
	AudioClip levelfail;

    public Material truckMaterial;
	// Use this for initialization
	void Start (){

        // Colour codes 1 to 4 pick red, blue, black or white; any other value leaves the
        // material's colour unchanged.
        if (excavatorselectionscript.truckColor == 1)
        {
            truckMaterial.color = Color.red;
        }
        else if (excavatorselectionscript.truckColor == 2)
        {
            truckMaterial.color = Color.blue;
        }
        else if (excavatorselectionscript.truckColor == 3)
        {
            truckMaterial.color = Color.black;
        }
        else if (excavatorselectionscript.truckColor == 4)
        {
            truckMaterial.color = Color.white;
        }
	
		Time.timeScale = 1;
		
		// Looked up by hierarchy path; the first ShowAdd call hides it.
		btn_Paused = GameObject.Find ("excavatorcontrollers/pause");
		levelcomplete = Resources.Load<AudioClip> ("complete");
		levelfail = Resources.Load<AudioClip> ("fail");
		
	}
	
	// Update is called once per frame

	void Update () {
	}
	
	bool adShown;
	public void ShowAdd()
	{
		// adShown limits the interstitial to once per scene, however many dialogs or restarts call it.
		if(!adShown)
		{
			btn_Paused.SetActive(false);
			adShown = true;
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		}
	}
	
	public void Dia_Success()
	{
		TimeController.isGamePaused = true;
		

		audio.PlayOneShot(levelcomplete);
		
		success.SetActive (true);
		
		allBG.SetActive (true);
		
		DisableVehControls (false);
		
		// Raises the unlocked level to scene index minus 1; replaying an earlier level never lowers it.
		if (PlayerPrefs.GetInt ("LevelOpen") < Application.loadedLevel-1)
			PlayerPrefs.SetInt ("LevelOpen", Application.loadedLevel-1);
		
		// Cash is raised to a floor of 1000 per scene index above 2, so scene 5 gives 3000, and a
		// balance already higher is kept.
		int bonus = (Application.loadedLevel-2)*1000;
		if(PlayerPrefs.GetInt("Cash") < bonus)
		{
			PlayerPrefs.SetInt ("Cash", bonus);
		}
		
		ShowAdd();
	}
	
	public void Dia_Failed()
	{
		TimeController.isGamePaused = true;

		audio.PlayOneShot(levelfail);
		
		failed.SetActive (true);
		
		allBG.SetActive (true);
		
		DisableVehControls (false);
		ShowAdd();
	}
	
	/// <summary>
	/// Does not touch TimeController.isGamePaused; Btn_Resume clears it after hiding the panel. The
	/// pads are hidden while paused and shown again on resume.
	/// </summary>
	public void Dia_Paused(bool show)
	{		
		paused.SetActive (show);
		allBG.SetActive (show);
		
		if (show) {
			MoPubAds.showBanner ();
		} else {
			MoPubAds.hideBanner ();
		}
		DisableVehControls (!show);
	}

	public void Dia_GameOver()
	{
		TimeController.isGamePaused = true;
		
		gameover.SetActive (true);
		
		allBG.SetActive (true);
		
		DisableVehControls (false);
		ShowAdd();
	}
	
	public void Dia_TimesUp()
	{
		TimeController.isGamePaused = true;
		
		audio.PlayOneShot(levelfail);
		
		timesup.SetActive (true);
		
		allBG.SetActive (true);
		
		DisableVehControls (false);
		ShowAdd();
	}
	
	public void DisableVehControls(bool active)
	{
		gearpad.SetActive (active);
		breakpad.SetActive (active);
		racepad.SetActive (active);
	}

	public void Btn_Main()
	{
		
		Debug.Log ("Main Clicked");
		Application.LoadLevel (0);
	}
	
	public void Btn_Restart()
	{	
		ShowAdd();
		Application.LoadLevel (Application.loadedLevel);
	}
	
	/// <summary>
	/// Loads the next scene by build index.
	/// </summary>
	public void Btn_Next()
	{
		Application.LoadLevel (Application.loadedLevel+1);
	}
	
	public void Btn_Resume()
	{		
		Dia_Paused (false);
		
		TimeController.isGamePaused = false;	
		
		Time.timeScale = 1;
	}
	
}
