using UnityEngine;

/// <summary>
/// Thin Android JNI bridge to the Flurry analytics Java SDK.
/// </summary>
public class FlurryAndroidEventStuff
{
    public static void StartFlurrySession()
    {
        // The JNI calls below need the calling thread attached to the Java VM.
        JavaVM.AttachCurrentThread();

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass flurryAgent = new AndroidJavaClass("com.flurry.android.FlurryAgent");
        flurryAgent.CallStatic("onStartSession", currentActivity, "YOUR_FLURRY_API_KEY");
    }
}
