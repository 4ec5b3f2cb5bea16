using UnityEngine;

/// <summary>
/// Counts the level's time down while the game runs and ends the level with the times-up dialog
/// at zero. The flags are static and shared by the other scripts, so each level clears them.
/// </summary>
public class TimeController : MonoBehaviour {

	public static bool isGamePaused;
	public static bool isTimeOver;

	public float levelTime;
	public TextMesh timeText;

	void Awake () {
		isGamePaused = false;
		isTimeOver = false;
	}

	// Update is called once per frame
	void Update () {
		if (!isGamePaused && !isTimeOver) {
			levelTime -= Time.deltaTime;
			// isTimeOver stops the count, so the dialog is called only once.
			if (levelTime <= 0) {
				levelTime = 0;
				isTimeOver = true;
				GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_TimesUp ();
			}
			timeText.text = ((int)levelTime).ToString ();
		}
	}
}
