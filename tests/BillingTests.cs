/*
 * Tests the billing bridge's JSON parsing and the shop scene. Host.Start opens a scene, Host.Do
 * sends clicks, waits and purchases, and the tests read the results from GUI.drawn (a record of
 * each drawn control as a string), PlayerPrefs and GIABManager.paid. GIABManager.paid is static
 * and decides whether a purchase is verified, so a test that sets it must restore it before the
 * next test runs.
 */
using System.Collections.Generic;
using System.Linq;
using com.unity3d.player;
using Stubs;
using UnityEngine;
using Xunit;

public class BillingTests
{
	/// <summary>
	/// Gives the most recent log label. Earlier log lines stay in GUI.drawn, so only the last one
	/// shows the outcome of the last action.
	/// </summary>
	static string Log()
	{
		return GUI.drawn.Last(d => d.StartsWith("label LOG : "));
	}

	[Fact]
	public void BridgeParsesCodesPurchasesAndLists()
	{
		Assert.Equal(INABResult.RESPONSECODE.OK, INABResult.extractResult("{\"rcode\":0,\"success\":true}").code);
		// rcode 100 maps to ERROR_BASE, and 111 maps to ITEM_NOT_AVAILABLE, which carries the
		// message and success fields.
		Assert.Equal(INABResult.RESPONSECODE.ERROR_BASE, INABResult.extractResult("{\"rcode\":100}").code);
		INABResult result = INABResult.extractResult("{\"rcode\":111,\"message\":\"gone\",\"success\":false}");
		Assert.Equal(INABResult.RESPONSECODE.ITEM_NOT_AVAILABLE, result.code);
		Assert.Equal("gone", result.message);
		Assert.False(result.isSuccess);

		INABPurchase purchase = INABPurchase.extractPurchase("{\"productId\":\"cash_bundle1\",\"purchaseToken\":\"b\",\"token\":\"a\",\"purchaseTime\":1700000000000}");
		Assert.Equal("cash_bundle1", purchase.sku);
		// The token comes from the "token" key, not from "purchaseToken".
		Assert.Equal("a", purchase.token);
		Assert.Equal(1700000000000, purchase.purchaseTime);

		// The numbers, strings and nested arrays in the list are skipped. Only the object becomes
		// a purchase, and it keeps its own JSON text as originalJson.
		List<INABPurchase> list = INABPurchase.listPurchases("[{\"productId\":\"x\"}, 5, \"y\", [1]]");
		Assert.Equal("x", list.Single().sku);
		Assert.Equal("{\"productId\":\"x\"}", list[0].originalJson);
	}

	[Fact]
	public void BillingTestScreenLogsEachOperation()
	{
		Host.Start("shop");
		// A zero-length wait lets billing setup finish before any button is pressed.
		Host.Do("wait 0");
		Assert.StartsWith("label LOG : [setupFinished] OK", Log());
		Host.Do("click Item Shop (getSkuDetails)");
		Assert.Contains("window ITEM SHOP", GUI.drawn);
		Assert.Contains("toggle [ ] cash_bundle1", GUI.drawn);
		Assert.Contains("toggle [ ] vip_month", GUI.drawn);
		Host.Do("click cash_bundle1");
		Assert.Contains("toggle [x] cash_bundle1", GUI.drawn);
		// With paid left false, the purchase reports USER_CANCELED. Consume then logs nothing,
		// because nothing is owned.
		Host.Do("click BUY");
		Assert.StartsWith("label LOG : [buyIndent] FAIL : USER_CANCELED", Log());
		Host.Do("click getPurchases");
		Assert.Equal("label LOG : [getPurchase] OK : 0", Log());
		Host.Do("click Consume");
		Assert.Equal("label LOG : ", Log());
	}

	[Fact]
	public void CoinsComeOnlyFromAVerifiedPurchase()
	{
		Host.Start("shop");
		Host.Do("wait 0");
		Host.Do("Buy cash_bundle1");
		Assert.Equal(0, PlayerPrefs.GetInt("totalCoins"));
		GIABManager.paid = true;
		// The finally block resets the static flag even if the purchase throws, so the tests that
		// follow still start unpaid.
		try
		{
			Host.Do("Buy cash_bundle3");
		}
		finally
		{
			GIABManager.paid = false;
		}
		// The verified cash_bundle3 purchase adds 30000 coins and sets adsBlock. The earlier
		// unverified cash_bundle1 added none.
		Assert.Equal(30000, PlayerPrefs.GetInt("totalCoins"));
		Assert.True(PlayerPrefs.values["adsBlock"] as string == "yes");

		Host.Do("click getPurchases");
		Assert.Equal("label LOG : [getPurchase] OK : 1", Log());
		Host.Do("click Consume");
		Assert.StartsWith("label LOG : [consume] OK", Log());
		// A second consume of the same purchase fails with ITEM_NOT_OWNED.
		Host.Do("click Consume");
		Assert.StartsWith("label LOG : [consume] FAIL : ITEM_NOT_OWNED", Log());
	}
}
