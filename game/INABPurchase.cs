/*
 * Holds one billing purchase parsed from JSON with JSONObject. listPurchases turns a JSON array
 * into purchases, skipping entries whose ToDictionary returns null. extractPurchase copies each
 * known key that is present, and a missing key leaves its field null or zero. The raw text is kept
 * in originalJson, which INABManager.consumePurchase sends back to Java.
 */
using System.Collections.Generic;

public class INABPurchase 
{ 
	public string itemType;  // ex) inapp or subs 
	public string orderId;  
	public string packageName;  
	public string sku;  
	public long purchaseTime;  
	public int purchaseState;  
	public string developerPayload;  
	public string token;  
	public string signature;
	public string originalJson;

	public INABPurchase()
	{

	}

	public bool isInApp()
	{
		return itemType == "inapp";
	}

	public bool isSubscription()
	{
		return itemType == "subs";
	}

	public static List<INABPurchase> listPurchases(string json)
	{
		List<INABPurchase> list = new List<INABPurchase>();
		JSONObject jObj = new JSONObject(json);
		foreach(JSONObject obj in jObj.list)
		{
			Dictionary<string , string> val = obj.ToDictionary();
			if(val != null)
			{
				list.Add(extractPurchase(val , obj.ToString()));
			}  
		}

		return list;
	}
	    
	public static INABPurchase extractPurchase(string json)
	{
		JSONObject jObj = new JSONObject(json);
		return extractPurchase(jObj.ToDictionary(), json);
	}

	public static INABPurchase extractPurchase(Dictionary<string , string> collection , string json)
	{
		INABPurchase purchase = new INABPurchase();
		
		if(collection.ContainsKey("itemType"))
			purchase.itemType = collection["itemType"];
		
		if(collection.ContainsKey("orderId"))
			purchase.orderId = collection["orderId"];
		
		if(collection.ContainsKey("packageName"))
			purchase.packageName = collection["packageName"];
		
		// The "productId" key fills sku.
		if(collection.ContainsKey("productId"))
			purchase.sku = collection["productId"];
		
		if(collection.ContainsKey("purchaseTime"))
			purchase.purchaseTime = long.Parse(collection["purchaseTime"]);
		
		if(collection.ContainsKey("purchaseState"))
			purchase.purchaseState = int.Parse(collection["purchaseState"]);
		
		if(collection.ContainsKey("developerPayload"))
			purchase.developerPayload = collection["developerPayload"];
		
		// When both keys exist, "token" is used; "purchaseToken" is read only when "token" is
		// absent.
		if(collection.ContainsKey("token"))
			purchase.token = collection["token"];
		else if(collection.ContainsKey("purchaseToken"))
			purchase.token = collection["purchaseToken"];
		
		if(collection.ContainsKey("signature"))
			purchase.signature = collection["signature"];
		
		purchase.originalJson = json;
		
		return purchase;
	}

	public override string ToString ()
	{
		// originalJson is not included in this text.
		return string.Format ("PurchaseInfo(Type: {0})\nOrderID: {1}\nPackageName: {2}\nSKU: {3}\nTime: {4}\nState: {5}\nPayload: {6}\nToken: {7}\nSignature {8}", 
		                      itemType, orderId, packageName, sku, purchaseTime.ToString(), purchaseState.ToString(), 
		                      developerPayload, token , signature);
	}
}
