/*
 * A static bridge from C# to a Java billing object. Each method forwards its arguments by method
 * name to the object stored in the "giabMgr" field of Unity's current Android activity. The static
 * constructor looks that object up once. initialize repeats the lookup if it is still null and
 * then sends the signature key through "init". The other methods use GIABProxy directly and return
 * only what Java returns. InAppDialog receives the outcomes of these calls through INABSListener
 * events.
 */
using UnityEngine;

public class INABManager : MonoBehaviour 
{
	private static AndroidJavaObject GIABProxy = null;
	
	static INABManager()
	{
		if(GIABProxy == null)
		{
			AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			GIABProxy = activity.Get<AndroidJavaObject>("giabMgr");
		}

	}

	public static void initialize(string signatureKey)
	{
		if(GIABProxy == null)
		{
			AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			GIABProxy = activity.Get<AndroidJavaObject>("giabMgr");
		}

		// InAppDialog calls this in Start, before it sends any other request.
		GIABProxy.Call("init" , signatureKey);
	}

	public static void enableDebug(bool flag)
	{
		GIABProxy.Call("enableDebug" , flag);
	}

	public static void setAutoVerifySignature(bool flag)
	{
		GIABProxy.Call("setAutoVerifySignature" , flag);
	}


	public static bool isSubscriptionsSupported()
	{
		return GIABProxy.Call<bool>("isSubscriptionsSupported");
	}

	public static bool isBillingSupported()
	{
		return GIABProxy.Call<bool>("isBillingSupported");
	}

	public static void getPurchases()
	{
		GIABProxy.Call("getPurchases");
	}

	public static void getPurchases(string type)
	{
		GIABProxy.Call("getPurchases" , type);
	}

	public static void buyProduct(string sku)
	{
		GIABProxy.Call("buyProduct" , sku);
	}

	public static void buyProduct(string sku , string developerPayload)
	{
		GIABProxy.Call("buyProduct" , sku , developerPayload );
	}

	public static void subscribeProduct(string sku)
	{
		GIABProxy.Call("subscribeProduct" , sku);
	}
	
	public static void subscribeProduct(string sku , string developerPayload)
	{
		GIABProxy.Call("subscribeProduct" , sku , developerPayload );
	}

	public static void consumePurchase(INABPurchase purchase)
	{
		GIABProxy.Call("consumeProduct", purchase.originalJson);
	}

	public static void consumePurchases(INABPurchase[] purchases)
	{
		// Only each purchase's raw JSON text is sent, in the same order as the purchases, so Java
		// receives the exact text that INABPurchase parsed.
		string[] jsons = new string[purchases.Length];

		for(int i=0; i < jsons.Length; ++i)
			jsons[i] = purchases[i].originalJson;

		GIABProxy.Call("consumeProducts", jsons);
	}

	public static void getSkuDetails(string[] inapps , string[] subs)
	{
		GIABProxy.Call("getSkuDetails", inapps , subs);
	}

	public static void getSkuDetailsForProduct(string[] skus)
	{
		GIABProxy.Call("getSkuDetailsForProduct" , skus);
	}

	public static void getSkuDetailsForSuscription(string[] skus)
	{
		GIABProxy.Call("getSkuDetailsForSuscription" , skus);
	}
}
