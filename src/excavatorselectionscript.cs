/*
 * Vehicle selection screen. exnumber, from 1 to 4, is stepped by taps on the colliders named left
 * and right. Each frame Update stores it in truckColor and in the choice preference as exnumber -
 * 1, then sets the material colour, price text and buy button for that option. Tapping buy spends
 * Cash and marks the option owned; select loads the next level only for option 1 or an owned one;
 * back or Escape loads the previous level.
 */
using UnityEngine;

public class excavatorselectionscript : MonoBehaviour {
	Ray ray;
	RaycastHit hit;
	int exnumber;
	public TextMesh price,cash;
	public Material carMaterial;
	public GameObject leftSelectButton,rightSelectButton,red,yellow,buy,cashdialog,Okbutton,yelowbusbar,whitebusbar;
	public static int truckColor;
	// Use this for initialization
	void Start () {
	
		exnumber = 1;
		Debug.Log (PlayerPrefs.GetInt ("Cash"));
				cash.text = PlayerPrefs.GetInt ("Cash") + "$";

		
	}
	
	// Update is called once per frame
	void Update () {
		truckColor = exnumber;
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(Application.loadedLevel-1);
		}
		// The arrows keep exnumber in 1 to 4: right, which decrements, is hidden at 1, and left,
		// which increments, is hidden at 4 below.
		if (exnumber == 1) {
			rightSelectButton.SetActive(false);
		} else {
			rightSelectButton.SetActive(true);
		}
		// Written every frame, so the choice key matches the option on screen when select loads
		// the next level.
		PlayerPrefs.SetInt ("choice", exnumber - 1);
		if (exnumber == 1) {
						buy.SetActive (false);
			carMaterial.color = Color.red;
			leftSelectButton.SetActive(true);
						yellow.SetActive (true);
						yelowbusbar.SetActive(true);
						whitebusbar.SetActive(false);
						red.SetActive (false);
			price.text ="0$";
				
				} else if (exnumber == 2) {
			
						yellow.SetActive (false);
						yelowbusbar.SetActive(false);
						red.SetActive (true);
						carMaterial.color = Color.blue;
			whitebusbar.SetActive(true);
			price.text="5000$";
			Debug.Log(PlayerPrefs.GetInt("redtruckstatus"));
						// A status of 0, which is also what GetInt returns for a missing key,
						// means not yet bought, so the buy button shows.
						if (PlayerPrefs.GetInt ("redtruckstatus") == 0) {
							buy.SetActive (true);
						} else {
								buy.SetActive (false);
				}
				} else if (exnumber == 3) {
						yellow.SetActive (false);
			yelowbusbar.SetActive(false);
						red.SetActive (true);
						carMaterial.color =Color.black	;
			whitebusbar.SetActive(true);
			price.text="8000$";

			Debug.Log(PlayerPrefs.GetInt("backtruckstatus"));
						if (PlayerPrefs.GetInt ("backtruckstatus") == 0) {
							buy.SetActive (true);
						} else {
								buy.SetActive (false);
						}
		} else if (exnumber == 4) {
						yellow.SetActive (false);
			yelowbusbar.SetActive(false);
						red.SetActive (true);
						carMaterial.color =Color.white	;
			whitebusbar.SetActive(true);
			price.text="10000$";
						leftSelectButton.SetActive(false);
			Debug.Log(PlayerPrefs.GetInt("whitetruckstatus"));
						if (PlayerPrefs.GetInt ("whitetruckstatus") == 0) {
							buy.SetActive (true);
						} else {
								buy.SetActive (false);
						}
				} 
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		// Acts only on the frame the mouse button goes down while the cursor ray hits a collider;
		// the collider's name picks the action.
		if (Physics.Raycast (ray, out hit) && Input.GetMouseButtonDown (0)) {
			Debug.Log(hit.collider.name);
			if(hit.collider.name=="left"){
				Debug.Log("left click");
				exnumber++;
				Debug.Log("Excavaotr no "+exnumber);
				if(red){
					red.transform.eulerAngles= new Vector3(0,179.8f,0);
				}
			  }
			if(hit.collider.name=="right"){
				// Stepping back closes any open cash dialog.
				cashdialog.SetActive(false);
				Debug.Log("right click");
				exnumber--;
				leftSelectButton.SetActive(true);
				Debug.Log("Excavaotr no "+exnumber);
				if(red){
					red.transform.eulerAngles= new Vector3(0,179.8f,0);
				}
			}
			if(hit.collider.gameObject.name=="back")
			{
				Application.LoadLevel(Application.loadedLevel-1);
			}
			if(hit.collider.name=="select")
			{
				cashdialog.SetActive(false);
				// Option 1 costs nothing and loads at once; options 2 to 4 load only when their
				// status key is 1, otherwise the tap does nothing beyond closing the cash dialog.
				if(exnumber>1)
				{
					if(exnumber==2)
					{
						
						if(PlayerPrefs.GetInt("redtruckstatus")==1)
						{
				
							Application.LoadLevel(Application.loadedLevel+1);
						}
				
					}
					else if(exnumber==3)
					{
				
						if(PlayerPrefs.GetInt("backtruckstatus")==1)
						{
					
							Application.LoadLevel(Application.loadedLevel+1);
						}
				
					}
					else if(exnumber==4)
					{
				
						if(PlayerPrefs.GetInt("whitetruckstatus")==1)
						{
					
					
							Application.LoadLevel(Application.loadedLevel+1);
						}
				
					}
				}
				else
				{
					Application.LoadLevel(Application.loadedLevel+1);
				}
			
			}
			if(hit.collider.name=="okbutton")
			{
				Debug.Log("clickitok");
				cashdialog.SetActive(false);
			}
			if(hit.collider.name=="buy")
			{
			
				if(exnumber>1)
				{
					if(exnumber==2)
					{
						if(PlayerPrefs.GetInt("redtruckstatus")==0)
						{
							// With Cash 6000, buying option 2 leaves 1000 and sets its status to
							// 1; with 4000 the cash dialog opens and nothing changes.
							if(PlayerPrefs.GetInt("Cash")>=5000)
							{
								PlayerPrefs.SetInt("redtruckstatus",1);
								PlayerPrefs.SetInt ("Cash",PlayerPrefs.GetInt("Cash")-5000);
								// Refreshes the balance text; the buy button hides on the next
								// Update because the status is now 1.
								cash.text = PlayerPrefs.GetInt ("Cash") + "$";
							}
							else
							{
								cashdialog.SetActive(true);
							}
						}
					}
					else if(exnumber==3)
					{
						if(PlayerPrefs.GetInt("backtruckstatus")==0)
						{
							if(PlayerPrefs.GetInt("Cash")>=8000)
							{
								PlayerPrefs.SetInt("backtruckstatus",1);
								PlayerPrefs.SetInt ("Cash",PlayerPrefs.GetInt("Cash")-8000);
								cash.text = PlayerPrefs.GetInt ("Cash") + "$";
							}
							else
							{
								cashdialog.SetActive(true);
							}
						}
					}
					else if(exnumber==4)
					{
						if(PlayerPrefs.GetInt("whitetruckstatus")==0)
						{
							if(PlayerPrefs.GetInt("Cash")>=10000)
							{
								PlayerPrefs.SetInt("whitetruckstatus",1);
								PlayerPrefs.SetInt ("Cash",PlayerPrefs.GetInt("Cash")-10000);
								cash.text = PlayerPrefs.GetInt ("Cash") + "$";
							}
							else
							{
								cashdialog.SetActive(true);
							}
						}
					}
				}

			}
		}
	}
}
