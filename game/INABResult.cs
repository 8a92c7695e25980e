/*
 * Holds one billing result read from JSON: the numeric "rcode", its RESPONSECODE, a message and a
 * success flag. listResult parses an array and skips entries that have no dictionary, while
 * extractResult reads a single object.
 */
using System.Collections.Generic;

public class INABResult 
{
	public enum RESPONSECODE : int 
	{
		OK = 0 , 
		USER_CANCELED = 1 , 
		UNKNOWN = 2 ,
		BILLING_UNAVAILABLE = 3 ,
		ITEM_UNAVAILABLE = 4 ,
		DEVELOPER_ERROR = 5 ,
		ERROR  =  6,
		ITEM_ALREADY_OWNED = 7 ,
		ITEM_NOT_OWNED = 8,
		ERROR_BASE = 9,
		REMOTE_EXCEPTION = 10 ,
		BAD_RESPONSE = 11 ,
		VERIFICATION_FAILED      = 12,
		SEND_INTENT_FAILED       = 13,
		USER_CANCELLED           = 14,
		UNKNOWN_PURCHASE_RESPONSE= 15,
		MISSING_TOKEN            = 16,
		UNKNOWN_ERROR            = 17,
		SUBSCRIPTIONS_NOT_AVAILABLE = 18,
		INVALID_CONSUMPTION      = 19,
		ITEM_NOT_AVAILABLE = 20
	}

	public int response;
	public RESPONSECODE code;
	public string message;
	public bool isSuccess;
	
	public INABResult()
	{
		
	}

	public static List<INABResult> listResult(string json)
	{
		List<INABResult> list = new List<INABResult>();
		JSONObject jObj = new JSONObject(json);
		foreach(JSONObject obj in jObj.list)
		{
			Dictionary<string , string> val = obj.ToDictionary();
			if(val != null)
			{
				list.Add(extractResult(val));
			}  
		}
		
		return list;
	}
	
	public static INABResult extractResult(string json)
	{
		JSONObject jObj = new JSONObject(json);
		return extractResult(jObj.ToDictionary());
	}
	
	public static INABResult extractResult(Dictionary<string , string> collection)
	{
		INABResult result = new INABResult();
		
		if(collection.ContainsKey("rcode"))
			result.response = int.Parse(collection["rcode"]);
		
		// Codes of 100 and above are shifted down by 91 to reach the later enum members: 100
		// becomes 9 (ERROR_BASE), 101 becomes 10 (REMOTE_EXCEPTION), and 111 becomes 20
		// (ITEM_NOT_AVAILABLE).
		int code = result.response;
		if(code >= 100)
			code -= 91;
		
		// GetValues lists the members in value order, 0 to 20, so a member's position equals its
		// value. A mapped code outside 0 to 20 makes GetValue throw. A missing "rcode" leaves
		// response at 0, which maps to OK.
		result.code = (RESPONSECODE)System.Enum.GetValues(typeof(RESPONSECODE)).GetValue(code);
		
		if(collection.ContainsKey("message"))
			result.message = collection["message"];
		
		if(collection.ContainsKey("success"))
			result.isSuccess = bool.Parse(collection["success"]);
		
		return result;
	}
	
	
	public override string ToString ()
	{
		return string.Format ("Response: {0}) {1}", response.ToString() , message);
	}
}
