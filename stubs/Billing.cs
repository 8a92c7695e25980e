// Stand-in for the Java side of the Android billing bridge: the activity's "giabMgr" object that
// INABManager reaches through UnityPlayer. Billing is not rebuilt: nothing is ever paid unless a
// test's own call sets GIABManager.paid. Answers go back as UnitySendMessage does, to INABSListener.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			// The message is delivered at once, inside the calling method, whereas Unity's
			// UnitySendMessage delivers it later on the main thread; so here an answer reaches
			// INABSListener before the billing call returns.
			Stubs.Engine.SendMessage(objectName, methodName, message);
		}
	}

	public class UnityPlayerActivity
	{
		public GIABManager giabMgr = new GIABManager();
	}

	public class GIABManager
	{
		public static bool paid;
		public bool debug, autoVerify;
		private readonly List<string> owned = new List<string>();
		private int orders;

		private static void Send(string method, string json)
		{
			UnityPlayer.UnitySendMessage("INABSListener", method, json);
		}

		private static string Result(int rcode, string message)
		{
			return JsonSerializer.Serialize(new { rcode, message, success = rcode == 0 });
		}

		public void init(string key)
		{
			Send("setupFinished", Result(0, "Setup successful."));
		}

		public void enableDebug(bool flag) { debug = flag; }
		public void setAutoVerifySignature(bool flag) { autoVerify = flag; }
		public bool isBillingSupported() { return true; }
		public bool isSubscriptionsSupported() { return true; }

		/// <summary>
		/// There is no price list: each SKU asked is listed with its own name as title.
		/// </summary>
		public void getSkuDetails(string[] inapps, string[] subs)
		{
			var details = inapps.Select(sku => new { itemType = "inapp", productId = sku, title = sku })
				.Concat(subs.Select(sku => new { itemType = "subs", productId = sku, title = sku }));
			Send("getSkuDetails", JsonSerializer.Serialize(details));
		}

		public void getSkuDetailsForProduct(string[] skus) { getSkuDetails(skus, new string[0]); }
		public void getSkuDetailsForSuscription(string[] skus) { getSkuDetails(new string[0], skus); }
		public void buyProduct(string sku) { Buy("inapp", sku, ""); }
		public void buyProduct(string sku, string payload) { Buy("inapp", sku, payload); }
		public void subscribeProduct(string sku) { Buy("subs", sku, ""); }
		public void subscribeProduct(string sku, string payload) { Buy("subs", sku, payload); }

		private void Buy(string itemType, string sku, string payload)
		{
			if (!paid)
			{
				Send("getBuyProductFail", Result(1, "Not paid."));
				return;
			}
			string json = JsonSerializer.Serialize(new
			{
				itemType,
				orderId = "ORDER." + ++orders,
				packageName = "com.example.game",
				productId = sku,
				purchaseTime = DateTimeOffset.Now.ToUnixTimeMilliseconds(),
				purchaseState = 0,
				developerPayload = payload,
				purchaseToken = Guid.NewGuid().ToString()
			});
			owned.Add(json);
			Send("getBuyProduct", json);
			Send("verifySignature", JsonSerializer.Serialize(new { data = json, signature = "unsigned" }));
		}

		public void getPurchases()
		{
			getPurchases(null);
		}

		public void getPurchases(string type)
		{
			IEnumerable<string> list = owned.Where(json => type == null || JsonDocument.Parse(json).RootElement.GetProperty("itemType").GetString() == type);
			Send("getPurchases", "[" + string.Join(",", list) + "]");
		}

		public void consumeProduct(string json)
		{
			if (owned.Remove(json))
				Send("consumePurchase", json);
			else
				Send("consumePurchaseFail", Result(8, "Item not owned."));
		}

		public void consumeProducts(string[] jsons)
		{
			foreach (string json in jsons)
				consumeProduct(json);
		}
	}
}
