// Plain stand-ins for the Java side that the game reaches through AndroidJavaClass: the Unity
// player's activity, the Tapjoy offers SDK (a tap-point balance that starts at 0) and the Flurry
// analytics agent. Each answers at once on the calling thread.
namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static object currentActivity = new object();
    }
}

namespace com.tapjoy
{
    public class TapjoyLog
    {
        public static bool loggingEnabled = false;

        public static void enableLogging(bool enable)
        {
            loggingEnabled = enable;
        }
    }

    public class TapjoyConnect
    {
        static TapjoyConnect instance;
        public object context;
        public string appId;
        public bool videoAdsReady = false;
        public int offersShown = 0;
        int tapPoints = 0;
        bool receivedTapPoints = false;
        bool receivedTapPointsFail = false;

        public static void requestTapjoyConnect(object context, string appId, string secretKey)
        {
            instance = new TapjoyConnect();
            instance.context = context;
            instance.appId = appId;
        }

        public static TapjoyConnect getTapjoyConnectInstance()
        {
            return instance;
        }

        public void initVideoAd()
        {
            videoAdsReady = true;
        }

        public void showOffers()
        {
            offersShown++;
        }

        public void getTapPoints()
        {
            Answer(true);
        }

        /// <summary>
        /// A spend above the balance is refused and leaves the balance as it is.
        /// </summary>
        public void spendTapPoints(int amount)
        {
            bool enough = amount <= tapPoints;
            if (enough)
            {
                tapPoints -= amount;
            }
            Answer(enough);
        }

        void Answer(bool success)
        {
            receivedTapPoints = success;
            receivedTapPointsFail = !success;
        }

        public bool didReceiveGetTapPointsData()
        {
            return receivedTapPoints;
        }

        public bool didReceiveGetTapPointsDataFail()
        {
            return receivedTapPointsFail;
        }

        public int getTapPointsTotal()
        {
            return tapPoints;
        }
    }
}

namespace com.flurry.android
{
    public class FlurryAgent
    {
        public static int sessionCount = 0;
        public static string apiKey;

        public static void onStartSession(object context, string key)
        {
            sessionCount++;
            apiKey = key;
        }
    }
}
