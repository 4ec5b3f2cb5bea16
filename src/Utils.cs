/*
 * Scales values laid out for an 800 by 480 screen to the current Screen size: 400 passed to percX
 * on a 1600-wide screen gives 800. getX and getY return the same as percX and percY.
 */
using UnityEngine;

public class Utils {

	public static float percX (float valX)
	{
		float px = (valX/800.0f);
		px *= 100;
		return (( px / 100 ) * Screen.width);
	}
	
	public static float percY (float valY)
	{
		float px = (valY/480.0f);
		px *= 100;
		return (( px / 100 ) * Screen.height);
	}

	public static float getX (float valX)
	{
		float px = (valX/800.0f);
		px *= 100;
		return (( px / 100 ) * Screen.width);
	}
	
	public static float getY (float valY)
	{
		float px = (valY/480.0f);
		px *= 100;
		return (( px / 100 ) * Screen.height);
	}
	
	public bool isBackKeyPressed()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}

}
