/*
 * Sends a redeem code to the server and passes the decoded reply to the caller's callback.
 */
using UnityEngine;
using System.Collections;

public class RedeemCodeManager : MonoBehaviour
{
	//REDEEM CODE
	private object onRedeemCodeFlashPackage;
	private OnRedeemCodeResponse onRedeemCode;

	public string whereToBuyUrl;
		
	#region Register
	
	public void RedeemCode(string code, OnRedeemCodeResponse callback = null)
	{
		// Hyphens are removed first, so "AB-CD" is sent as "ABCD".
		string formattedCode = code.Replace("-", string.Empty);
		onRedeemCode = callback;
		
		Hashtable packet = new Hashtable();
		packet.Add("code", formattedCode); 
		packet.Add("session", Singletons.userManager.sessionId);
		Singletons.webService.SendPostRequest ("redeemCode", OnRedeemCode, packet);
	}
	
	private void OnRedeemCode (WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			// The reply goes to the callback even when it holds an error, so the caller must check
			// it. A transport failure is only logged, and the callback is not called.
			RedeemCodeResponse response = BUFjson.Decode<RedeemCodeResponse>(info.text);
			
			if(onRedeemCode != null)
				onRedeemCode(response);
		}
		else
			Debug.Log("Failed to redeem code. Error: " + info.error);
	}
	#endregion
}
