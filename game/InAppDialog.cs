/*
 * An IMGUI test screen for in-app billing through INABManager. Start initializes billing with
 * publicKey. Replies arrive through eleven INABSListener events, which are added in OnEnable and
 * removed in OnDisable. The handlers only write log_message or store the lists they are given.
 * Buttons request SKU details, owned purchases, or consumption of those purchases. A successful
 * details reply opens the "ITEM SHOP" window, where checked items are bought or subscribed. Every
 * GUI pass draws log_message in a strip below the main area.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppDialog : MonoBehaviour 
{
	private List<INABPurchase> purchaseList;
	private List<INABSkuDetail> skuList;

	private bool isVerify = false;
	private bool isDebug = false;

	private bool launchWindow = false;

	public string[] products;
	public string[] subscritions;

	private string publicKey = "//DEVELOPER_PUBLIC_KEY//";
	private string log_message = "log_message";

	/// <summary>
	/// The window starts 70 pixels below the main area's top, 90% of the screen wide and 70% high;
	/// OnGUI stores back the rect that GUILayout.Window returns.
	/// </summary>
	private Rect windowRect = new Rect((Screen.width / 2)-(Screen.width * 0.9f)/2,(Screen.height / 2) - (Screen.height * 0.9f)/2 + 70,
	                  Screen.width * 0.9f, Screen.height * 0.7f);

	void Awake()
	{

	}

	void OnEnable()
	{
		INABSListener.consumePurchaseEvent += consumeProduct;
		INABSListener.consumePurchaseFailEvent += consumeProductFail;
		INABSListener.getBuyIntentEvent += buyProduct;
		INABSListener.getBuyIntentFailEvent += buyProductFail;
		INABSListener.getPurchasesEvent += purchaseSucceed;
		INABSListener.getPurchasesFailEvent += purchaseFail;
		INABSListener.setupFinishedEvent += setupFinished;
		INABSListener.getSkuDetailsEvent += skuDetails;
		INABSListener.getSkuDetailsFailEvent += skuDetailsFail;
		INABSListener.isBillingSupportedEvent += supportBilling;
		INABSListener.veryficationEvent += verification;
	}

	void OnDisable()
	{
		INABSListener.consumePurchaseEvent -= consumeProduct;
		INABSListener.consumePurchaseFailEvent -= consumeProductFail;
		INABSListener.getBuyIntentEvent -= buyProduct;
		INABSListener.getBuyIntentFailEvent -= buyProductFail;
		INABSListener.getPurchasesEvent -= purchaseSucceed;
		INABSListener.getPurchasesFailEvent -= purchaseFail;
		INABSListener.setupFinishedEvent -= setupFinished;
		INABSListener.getSkuDetailsEvent -= skuDetails;
		INABSListener.getSkuDetailsFailEvent -= skuDetailsFail;
		INABSListener.isBillingSupportedEvent -= supportBilling;
		INABSListener.veryficationEvent -= verification;
	}

	void Start()
	{
		INABManager.initialize(publicKey);
	}

	void setupFinished(INABResult result)
	{
		if(result.isSuccess)
			log_message = "[setupFinished] OK : " + result.message;
		else
			log_message = "[setupFinished] FAIL : " + result.message;
	}

	void purchaseFail(INABResult result)
	{
		log_message = "[getPurchase] FAIL : " + result.message;
	}

	void skuDetails(List<INABSkuDetail> skudetails)
	{
		log_message = "[getSkuDetail] OK : " + skudetails.Count;
		skuList = skudetails;
		// The shop window appears only after details arrive, and BUY closes it again.
		launchWindow = true;
	}
	
	void skuDetailsFail(INABResult result)
	{
		log_message = "[getSkuDetail] FAIL : " + result.code + " : " + result.message;
	}

	void buyProduct(INABPurchase product)
	{
		log_message = "[buyIndent] OK : " + product.token;
	}

	void buyProductFail(INABResult result)
	{
		log_message = "[buyIndent] FAIL : " + result.code + " : " + result.message;
	}

	void consumeProduct(INABPurchase purchase)
	{
		log_message = "[consume] OK : " + purchase;
	}

	void consumeProductFail(INABResult result)
	{
		// Appends with a newline instead of replacing, because one Consume press sends a request
		// for each purchase after clearing the log, so every failure stays visible.
		log_message += "[consume] FAIL : " + result.code + " : " + result.message + "\n";
	}


	void purchaseSucceed(List<INABPurchase> list)
	{
		log_message = "[getPurchase] OK : " + list.Count;
		purchaseList = list;

		// This local array hides the products field, so the product list set in the Inspector is
		// not changed.
		string[] products = new string[list.Count];
		for (int i=0; i<products.Length; i++) 
		{
			products[i] = list[i].sku;
			// Only state 2 changes the log here; states 0 and 1 leave the count message set above.
			switch(list[i].purchaseState)
			{
			case 0 : // PURCHASED

				break;
			case 1 : // CANCELED

				break;
			case 2 : // REFUNDED
				log_message = "refund " + list[i].sku;
				break;
			}	
		}

	}

	void supportBilling(bool flag)
	{
		if(flag)
			log_message = "Support Billing";
		else
			log_message = "NotSupport Billing";
	}

	void verification(string data, string signature)
	{
		log_message = "[Verification] : " + data + " , " + signature;
	}


	void Update () 
	{
	}

	void OnGUI()
	{
		GUILayout.BeginArea(new Rect((Screen.width / 2)-(Screen.width * 0.9f)/2,(Screen.height / 2) - (Screen.height * 0.9f)/2,
		                             Screen.width * 0.9f, Screen.height * 0.9f));
		GUILayout.BeginVertical();
		
		// Comparing with the previous value means setAutoVerifySignature is sent only when the
		// toggle changes, not on every GUI pass; the debug toggle below works the same way.
		bool oldValue = isVerify;
		isVerify = GUILayout.Toggle(isVerify, "Auto Verification", GUILayout.MinHeight(30));
		if(isVerify != oldValue)
			INABManager.setAutoVerifySignature(isVerify);
		
		oldValue = isDebug;
		isDebug = GUILayout.Toggle(isDebug, "Enable Debug", GUILayout.MinHeight(30));
		if(isDebug != oldValue)
			INABManager.enableDebug(isDebug);
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("In App Billing Operation");
		GUILayout.BeginVertical();

		GUILayout.Label(string.Empty);
		if(GUILayout.Button("Item Shop (getSkuDetails)" , GUILayout.MinHeight(100)))
		{
			// When both lists are non-empty they go in one call; otherwise the non-empty list is
			// sent, and if both are null or empty nothing is requested.
			if(products != null && products.Length >0 && subscritions != null && subscritions.Length > 0)
				INABManager.getSkuDetails(products , subscritions);
			else if(products != null && products.Length > 0)
				INABManager.getSkuDetailsForProduct(products);
			else if(subscritions != null && subscritions.Length > 0)
				INABManager.getSkuDetailsForSuscription(subscritions);
		}
		
		if(GUILayout.Button("getPurchases" , GUILayout.MinHeight(100)))
		{
			INABManager.getPurchases();
		}
		
		if(GUILayout.Button("Consume" , GUILayout.MinHeight(100)))
		{
			log_message = string.Empty;
			// purchaseList is filled only by purchaseSucceed, so Consume expects an earlier
			// successful getPurchases.
			foreach(INABPurchase p in purchaseList)
				INABManager.consumePurchase(p);
		}
		
		GUILayout.EndVertical();
		
		GUILayout.EndHorizontal();

		if(launchWindow)
		{
			windowRect = GUILayout.Window(0 , windowRect , OnWindowGUI, "ITEM SHOP");
		}

		GUILayout.EndVertical();
		GUILayout.EndArea();

		GUILayout.BeginArea(new Rect((Screen.width / 2)-(Screen.width * 0.9f)/2,
		                             (Screen.height * 0.7f),
		                             Screen.width * 0.9f, 100));


			GUILayout.Label("LOG : " + log_message);
		GUILayout.EndArea();
	}


	void OnWindowGUI(int windowID)
	{
		GUILayout.BeginHorizontal();
		
		if(skuList != null && skuList.Count > 0)
		{
			GUILayout.BeginVertical();
			
			foreach(INABSkuDetail p in skuList) 
			{
				GUILayout.BeginHorizontal();

				// isChecked is stored on each INABSkuDetail, so a selection lasts across GUI
				// passes until BUY clears it.
				p.isChecked = GUILayout.Toggle(p.isChecked, p.title , GUILayout.MinHeight(50));

				GUILayout.Label(p.sku);
				GUILayout.Label(p.price);
				GUILayout.Label(p.type);

				GUILayout.EndHorizontal();

			}
			
			GUILayout.EndVertical();
		}
		
		GUILayout.EndHorizontal();

		if(GUILayout.Button("BUY"))
		{
			foreach(INABSkuDetail p in skuList) 
			{
				if(p.isChecked)
				{
					// A checked item that is neither in-app nor a subscription is unchecked
					// without sending any request.
					if(p.isInApp())
						INABManager.buyProduct(p.sku);
					else if(p.isSubscription())
						INABManager.subscribeProduct(p.sku);

					p.isChecked = false;
				}
			}


			launchWindow = false;
		}
	}

}
