/*
 * Receives purchase and billing results as strings and passes them to the game, then grants coins
 * for bought bundles. INABSListener parses each incoming string into INABResult, INABPurchase,
 * INABSkuDetail or INABVerification values and raises the matching static event. InappPurchases
 * subscribes to the verification event while enabled. Its Buy method records the requested SKU and
 * asks INABManager to buy it. When the verification event fires, coins are added to PlayerPrefs
 * based on that recorded SKU.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;


public class INABSListener : MonoBehaviour {
  
    /// <summary>
    /// Runs once, before the first use of the type. It reuses an INABSListener already in the
    /// scene, or else creates a GameObject named "INABSListener" to host a new one, so at least one
    /// receiving component exists.
    /// </summary>
    static INABSListener() {
        if (_instance == null) {
            _instance = FindObjectOfType (typeof(INABSListener)) as INABSListener;
            if (_instance == null) {
                GameObject gameObject = new GameObject("INABSListener");
                _instance = gameObject.AddComponent<INABSListener>();
            }
        }
    }

    private static INABSListener _instance;

    public static event System.Action<INABResult> setupFinishedEvent;
    public static event System.Action<bool> isBillingSupportedEvent;
    public static event System.Action<List<INABPurchase>> getPurchasesEvent;
    public static event System.Action<INABResult> getPurchasesFailEvent;
    public static event System.Action<List<INABSkuDetail>> getSkuDetailsEvent;
    public static event System.Action<INABResult> getSkuDetailsFailEvent;
    public static event System.Action<INABPurchase> getBuyIntentEvent;
    public static event System.Action<INABResult> getBuyIntentFailEvent;
    public static event System.Action<INABPurchase> consumePurchaseEvent;
    public static event System.Action<INABResult> consumePurchaseFailEvent;

    public static event System.Action<string, string> veryficationEvent;

    /// <summary>
    /// Each callback below parses its string only when the matching event has subscribers. With no
    /// subscribers, the input is ignored and nothing is parsed.
    /// </summary>
    public void setupFinished(string json) {
        if (INABSListener.setupFinishedEvent != null) {
            INABResult result = INABResult.extractResult(json);
            INABSListener.setupFinishedEvent(result);
        }
    }

    /// <summary>
    /// Only the exact codes "supported" and "notsupported" raise the event. Any other code is
    /// dropped without notice.
    /// </summary>
    public void isBillingSupported(string code) {
        if (INABSListener.isBillingSupportedEvent != null) {
            if (code == "supported") {
                INABSListener.isBillingSupportedEvent(true);
            } else if (code == "notsupported") {
                INABSListener.isBillingSupportedEvent(false);
            }
        }
    }

    public void getPurchases(string json) {      
        if (INABSListener.getPurchasesEvent != null) {
            List<INABPurchase> purchases = INABPurchase.listPurchases(json);
            INABSListener.getPurchasesEvent(purchases);
        }
    }
    
    public void getPurchasesFail(string json) {
        if (INABSListener.getPurchasesFailEvent != null) {
            INABResult result = INABResult.extractResult(json);
            INABSListener.getPurchasesFailEvent(result);
        }
    }

    public void getBuyProduct(string json) {
        if(INABSListener.getBuyIntentEvent != null) {
            INABPurchase purchase = INABPurchase.extractPurchase(json);
            INABSListener.getBuyIntentEvent(purchase);
		}
    }
	
	public void getBuyProductFail(string json) {
        if(INABSListener.getBuyIntentFailEvent != null) {
            INABResult result = INABResult.extractResult(json);
            INABSListener.getBuyIntentFailEvent(result);
		}
    }
	
	public void consumePurchase(string json) {
        if(INABSListener.consumePurchaseEvent != null) {
            INABSListener.consumePurchaseEvent(INABPurchase.extractPurchase(json));
        }
    }

    public void consumePurchaseFail(string json) {
        if(INABSListener.consumePurchaseFailEvent != null) {
            INABResult result = INABResult.extractResult(json);
            INABSListener.consumePurchaseFailEvent(result);
        }
    }

    public void getSkuDetails(string json) {
        if(INABSListener.getSkuDetailsEvent != null) {
            List<INABSkuDetail> skuList = INABSkuDetail.listSkuDetails(json);
            INABSListener.getSkuDetailsEvent(skuList);
        }
    }

    public void getSkuDetailsFail(string json) {
        if(INABSListener.getSkuDetailsFailEvent != null) {
            INABResult result = INABResult.extractResult(json);
            INABSListener.getSkuDetailsFailEvent(result);
        }
    }
	
	/// <summary>
	/// Raises the event with the "data" and "signature" fields as separate strings. If either key
	/// is absent, that argument is null.
	/// </summary>
	public void verifySignature(string json) {
		if(veryficationEvent != null) {
			INABVerification result = INABVerification.extractResult(json);
			veryficationEvent(result.purchaseData, result.signature);
		}
	}
}


public class INABSkuDetail {
    public string itemType;
    public string sku;
    public string type;
    public string title;
    public string price;
    public string description;
    public bool isChecked;

    
    public bool isInApp() {
        return this.itemType == "inapp";
    }

    public bool isSubscription() {
        return this.itemType == "subs";
    }
    
    /// <summary>
    /// Parses a JSON array and builds one INABSkuDetail per element. Elements whose ToDictionary
    /// returns null are skipped, so the list can be shorter than the array.
    /// </summary>
    public static List<INABSkuDetail> listSkuDetails(string json) {
        List<INABSkuDetail> array = new List<INABSkuDetail>();
        JSONObject skuDetailsData = new JSONObject(json);
        
        foreach (JSONObject skuDetail in skuDetailsData.list)
        {
            Dictionary<string, string> collection = skuDetail.ToDictionary();
            
            if (collection != null)
            {
                array.Add(INABSkuDetail.extractSKU(collection));
            }
        }
        
        return array;
    }

    /// <summary>
    /// Copies only the keys that are present. Any missing key leaves its field null. The
    /// "productId" key is stored in the field named sku.
    /// </summary>
    public static INABSkuDetail extractSKU(Dictionary<string, string> collection) {
        INABSkuDetail sku = new INABSkuDetail();
        if (collection.ContainsKey("itemType")) {
            sku.itemType = collection["itemType"];
        }
        if (collection.ContainsKey("productId")) {
            sku.sku = collection["productId"];
        }
        if (collection.ContainsKey("type")) {
            sku.type = collection["type"];
        }
        if (collection.ContainsKey("title")) {
            sku.title = collection["title"];
        }
        if (collection.ContainsKey("price")) {
            sku.price = collection["price"];
        }
        if (collection.ContainsKey("description")) {
            sku.description = collection["description"];
        }
        return sku;
    }
    
    public override string ToString() {
        return string.Format("SkuDetailInfo(ItemType: {0})\nSKU: {1}\nType: {2}\nTitle: {3}\nDescription: {4}", this.itemType, this.sku, this.type, this.title, this.description);
    }
	
}



public class INABVerification {
	public string purchaseData;
	public string signature;
	
	public static INABVerification extractResult(string json) {
        JSONObject obj = new JSONObject(json);
        return extractResult(obj.ToDictionary());
    }

    public static INABVerification extractResult(Dictionary<string, string> collection) {
        INABVerification result = new INABVerification();
        if(collection.ContainsKey("data")) {
            result.purchaseData = collection["data"];
        }
        if(collection.ContainsKey("signature")) {
            result.signature = collection["signature"];
        }

        return result;
    }
}
/// <summary>
/// Implicitly converts any reference of this type to bool, giving true when it is non-null. This
/// lets it be used directly in an if test.
/// </summary>
public class Nullable {

 static public implicit operator bool (Nullable o) {

    return o != null;

 }

}

public class InappPurchases : MonoBehaviour {
	public string publicKey = "//DEVELOPER_PUBLIC_KEY//";
	private string currentID;
		/// <summary>
		/// Initializes INABManager with the configured public key when the component starts.
		/// </summary>
		void Start(){
		INABManager.initialize(publicKey);
		}
/// <summary>
/// Subscribes to verification only while enabled. The handler is removed in OnDisable, so grants
/// happen only while this component is active.
/// </summary>
void OnEnable() {
   INABSListener.veryficationEvent += verification;
}

void OnDisable() {
   INABSListener.veryficationEvent -= verification;
}
/// <summary>
/// Stores the SKU before starting the purchase, because verify decides the reward from currentID
/// alone.
/// </summary>
public void Buy(string sku) {
		currentID = sku;
		INABManager.buyProduct(sku);
}

private void verify()
	{
		// Unknown IDs grant nothing. For example, with 1000 coins stored, "cash_bundle2" leaves
		// 13000. "cash_bundle3" also sets "adsBlock" to "yes".
		if(currentID == "cash_bundle1")
		{
		PlayerPrefs. SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + 5000);
		PlayerPrefs.Save();
		}
		else if(currentID == "cash_bundle2")
		{
		PlayerPrefs. SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + 12000);
		PlayerPrefs.Save();
		
		}
		else if(currentID == "cash_bundle3")
		{
		PlayerPrefs. SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + 30000);
		PlayerPrefs.Save();
		PlayerPrefs. SetString("adsBlock", "yes");
		PlayerPrefs.Save();
		}
	
	}

/// <summary>
/// Neither argument is read here. The reward depends only on the SKU stored by the last Buy call.
/// </summary>
private void verification(string data, string signature) {
		verify();
}

}
