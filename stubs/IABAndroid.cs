// Plain stand-in for the Google Play in-app billing plug-in: it records the service state and the
// purchase requests, and answers every request unpaid. Only a test's own call adds to purchasedProducts.
using System.Collections.Generic;

public static class IABAndroid
{
    public static bool serviceRunning = false;
    public static string publicKey;
    public static List<string> requestedProducts = new List<string>();
    public static List<string> purchasedProducts = new List<string>();

    public static void init(string key)
    {
        publicKey = key;
        serviceRunning = true;
    }

    public static void purchaseProduct(string productId)
    {
        requestedProducts.Add(productId);
    }

    public static void testPurchaseProduct()
    {
        requestedProducts.Add("android.test.purchased");
    }

    public static void stopBillingService()
    {
        serviceRunning = false;
    }
}
