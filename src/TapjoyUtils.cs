/*
 * Wraps the Tapjoy Android SDK through Unity's Java bridge. Initialise must run first: it enables
 * SDK logging, fetches the current Unity activity, connects the SDK with it and stores the
 * connection instance that every other method calls into, so those calls fail on a null instance
 * before it. The point balance is fetched asynchronously: QueryTapPoints sends the request and
 * UpdateQueryTapPoints polls for the reply.
 */
using UnityEngine;

public class TapjoyUtils : MonoBehaviour
{
    public AndroidJavaClass tapjoyConnect;
    public AndroidJavaObject tapjoyConnectInstance;
    public AndroidJavaObject currentActivity;
    int tapPoints = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Initialise()
    {
        // Attaches the calling thread to the Java VM so the JNI calls that follow can run from it.
        JavaVM.AttachCurrentThread();
        
        AndroidJavaClass tapjoyLog = new AndroidJavaClass("com.tapjoy.TapjoyLog");
        tapjoyLog.CallStatic ("enableLogging", true);

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        tapjoyConnect = new AndroidJavaClass("com.tapjoy.TapjoyConnect");
        tapjoyConnect.CallStatic("requestTapjoyConnect", currentActivity, "YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY");
        tapjoyConnectInstance = tapjoyConnect.CallStatic<AndroidJavaObject>("getTapjoyConnectInstance");

        tapjoyConnectInstance.Call("initVideoAd");
    }

    public void ShowOffers()
    {

        tapjoyConnectInstance.Call("showOffers");
    }

    //Query TapPoints from server, equivalent to ios version's initialisation with updating TapPoints
    public void QueryTapPoints()
    {
        tapjoyConnectInstance.Call("getTapPoints");
    }

    public void SpendTapPoints(int tapPointsToSpend)
    {
        tapjoyConnectInstance.Call("spendTapPoints", tapPointsToSpend);
    }

    /// <summary>
    /// Spends the whole balance last stored by UpdateQueryTapPoints, which is 0 until a successful
    /// reply has arrived.
    /// </summary>
    public void SpendTapPoints()
    {
        tapjoyConnectInstance.Call("spendTapPoints", tapPoints);
    }

    /// <summary>
    /// Returns the new total when the SDK reports received data, -999 when it reports a failure,
    /// and -1 while no reply has arrived; only the success case updates tapPoints.
    /// </summary>
    public int UpdateQueryTapPoints()
    {
        if (tapjoyConnectInstance.Call<bool>("didReceiveGetTapPointsData"))
        {
            tapPoints = tapjoyConnectInstance.Call<int>("getTapPointsTotal");
            return tapPoints;
        }
        else if (tapjoyConnectInstance.Call<bool>("didReceiveGetTapPointsDataFail"))
        {
            //Fail Error
            return -999;
        }
        else
        {
            //Not changed
            return -1;
        }
    }

}
