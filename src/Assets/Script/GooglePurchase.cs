/*
 * Handles Android in-app billing callbacks. myProductID must be set before billing support is
 * reported, because that event purchases it and closes the progress dialog. A successful purchase
 * passes the product id to the user of the scene's Game component.
 */
using UnityEngine;


public class InGamePurchase: IABAndroidEventListener{
	public string myProductID = string.Empty;
	
	static public int PRODUCT_COUNT = 5;
		
	static public string[] myProductList = { "crazybossnewitem0001",
											"crazybossnewitem0002",
											"crazybossnewitem0003",
											"crazybossnewitem0004",
											"crazybossnewitem0005"}; 
	static public int[] myProductPara = { 1250, 3000, 7000, 15000, 35000}; 
	
	// Use this for initialization
	void Start () {
	}
	
	public override void billingSupportedEvent(bool isSupported)
	{
		if(isSupported)
		{
		IABAndroid.purchaseProduct(myProductID);
		}
		EtceteraAndroid.hideProgressDialog();
		
		Debug.Log("purchaseProduct: " + myProductID);
	}
	
	public override void purchaseSucceededEvent(string productId, string developerPayload)
	{
		
		base.purchaseSucceededEvent(productId, developerPayload);
		
		GameObject g;
		g = GameObject.Find("Game");
		// Without that object, the purchase is not credited to the user.
		if(g)
		{
			Game ga;
			ga = (Game)g.GetComponent("Game");
			ga.myUser.purchaseIAP(productId);
		}
		
	}
}
