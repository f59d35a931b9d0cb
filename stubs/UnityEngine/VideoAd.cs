// Stand-in for the video-ad plug-in that sits on the loading prefab and receives LoadingScript's
// SendMessage("PlayAVideoNow"). Ad services cannot be had here: it plays nothing and says that a video was asked for.
using UnityEngine;

public class VideoAd : MonoBehaviour
{
	public void PlayAVideoNow()
	{
		Debug.Log("ad: a video was asked for (the ad stand-in plays nothing)");
	}
}
