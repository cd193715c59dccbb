using UnityEngine;
using System.Security.Cryptography;
// Description : This Script demonstrates the use of Payment Gateway In-App Billing plugin 
// for Google Play Services with the game engine Unity.
// Usage : Apply a AndroidInAppBillingUtils component to a GameObject in your first scene.
public class AndroidInAppBillingUtils : MonoBehaviour {

    

	//****************** Your IAB methods go here ***********************************//
	
	// Test In-App Billing Purchase

	public static void TestPurchaseIABProduct(){
		IABAndroid.testPurchaseProduct();
	}
	
	 /* Call this method to Initialise Payment Gateway In-App Billing service
	 * Parameter : publicKey - public key that you had got while creating the In-App product on Google Play services. 
									You can find it here https://play.google.com/apps/publish/ under 
									"Service & API" tab on left side.
	*/
	public static void InitialiseIAB(string publicKey){
		// Must run before PurchaseIABProduct or TestPurchaseIABProduct, since those calls rely on
		// the service started here with the app's public key.
		IABAndroid.init(publicKey);
	}
	
	 /* Call this method to purchase a Product..
	 * Parameter : productId - The Product Identifier that i had created.( For eg. "fpro" 
									You need to create this product Identifier on Google Play services. ) 
	*/
	public static void PurchaseIABProduct(string productId){
		// The productId must match an identifier created for this app on Google Play.
		IABAndroid.purchaseProduct(productId);
	}
	
	void OnApplicationQuit()
	{		
		// Releases the billing connection when the game quits. Only runs if this component is on
		// an active GameObject in the scene, which the static methods alone never ensure.
		IABAndroid.stopBillingService();
	}
}
