// Stand-in for the game-utilities plug-in, not the plug-in: the feedback mail opens as a mailto link,
// with a subject and no address, through Application.OpenURL.
using UnityEngine;

public static class AGameUtils
{
	public static void SendFeedbackMail ()
	{
		Application.OpenURL ("mailto:?subject=Feedback");
	}
}
