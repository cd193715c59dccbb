// Plain stand-in for the Mobclix ad service's Unity plug-in: keeps the banner's shown/hidden state.
using System;

public static class MobclixAndroid
{
    public static bool bannerHidden = false;

    public static void hideBanner(bool hide)
    {
        bannerHidden = hide;
    }
}

public static class MobclixAndroidManager
{
    public static event Action adDidLoadEvent;

    /// <summary>
    /// The ad service's side: an ad has loaded.
    /// </summary>
    public static void adDidLoad()
    {
        if (adDidLoadEvent != null)
        {
            adDidLoadEvent();
        }
    }
}
