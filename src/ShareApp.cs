/*
 * Builds an Android ACTION_SEND intent through Unity's Java bridge and starts it from the current
 * Unity activity, so the system offers apps that accept the plain-text subject and body.
 */
using UnityEngine;

public class ShareApp : MonoBehaviour
{
    private string subject = "New The Best Ludo Game!";
    private string body = "http://share.example/ludo Let's play together!";

    public void shareText()
    {
        AndroidJavaClass intentObject = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");

        // Intent setters return the intent itself, hence the calls typed as AndroidJavaObject; the
        // action and extra keys are read as static strings from the Intent class.
        intent.Call<AndroidJavaObject>("setAction", intentObject.GetStatic<string>("ACTION_SEND"));
        intent.Call<AndroidJavaObject>("setType", "text/plain");
        intent.Call<AndroidJavaObject>("putExtra", intentObject.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intent.Call<AndroidJavaObject>("putExtra", intentObject.GetStatic<string>("EXTRA_TEXT"), body);

        // UnityPlayer.currentActivity supplies the Activity that starts the intent; this bridge
        // exists only in Android player builds.
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intent);
    }

    public void OnRateButtonClick()
    {
        Application.OpenURL(string.Empty);
    }
}
