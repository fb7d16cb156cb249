/*
 * Handles the registration web calls: getting registration info, checking a username and creating
 * an account. Each public method stores its callback in a field and posts a packet. The matching
 * private handler decodes the reply and passes it on. If the transport fails, the handler builds
 * an empty response of the same type whose HAMError message is the transport error. That way a
 * caller gets a callback whether or not the request succeeds.
 */
using UnityEngine;
using System.Collections;

public class RegistrationManager : MonoBehaviour
{
	//REGISTRATION INFO
	private object onRegistrationInfoFlashPackage;
	/// <summary>
	/// Only one slot exists, so a second GetRegistrationInfo sent before the first reply replaces
	/// the first callback. The other two callback fields work the same way.
	/// </summary>
	private RegistrationInfoCallback onRegistrationInfo;
	
	//USERNAME VALIDATION
	private object onUsernameValidationonFlashPackage;
	private OnUsernameValidationResponse onUsernameValidation;
	
	//REGISTRATION
	private object onRegistrationFlashPackage;
	private OnRegistrationResponse onRegistrationCallback;
		
	#region Register
	
	public void GetRegistrationInfo(RegistrationInfoCallback aOnRegistrationInfo = null)
	{
		Debug.Log("GetRegistrationInfo");
		onRegistrationInfo = aOnRegistrationInfo;
		
		Hashtable packet = new Hashtable();
		// This call has no session id. The only field is unity set to "true".
		packet.Add("unity", "true"); 
		Singletons.webService.SendPostRequest ("getRegistrationInfo", OnRegistrationInfo, packet, true);
	}
	
	private void OnRegistrationInfo (WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			// The decoded response is passed on as it is. Any server error stays in its own error
			// field for the caller to read.
			RegistrationInfo response = BUFjson.Decode<RegistrationInfo>(info.text);
			
			if(onRegistrationInfo != null)
				onRegistrationInfo(response);
		}
		else
		{
			Debug.Log("Failed to get registration infos. Error: " + info.error);
			// The built response has only its error set, so callers must check error before they
			// read any other field.
			if(onRegistrationInfo != null)
				onRegistrationInfo(new RegistrationInfo { error = new HAMError { message = info.error } });
		}
	}
	
	#endregion
	
	#region Username
	
	public void ValidateUsername(string username, OnUsernameValidationResponse callback = null)
	{
		onUsernameValidation = callback;
		
		Hashtable packet = new Hashtable();
		packet.Add("username", username);
		// Sent without a session id. The reply is decoded as UsernameValidationResponse.
		Singletons.webService.SendPostRequest ("usernameValid", OnUsernameValidation, packet, true);
	}
	
	private void OnUsernameValidation (WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			UsernameValidationResponse response = BUFjson.Decode<UsernameValidationResponse>(info.text);
			
			if(onUsernameValidation != null)
				onUsernameValidation(response);
		}
		else
		{
			Debug.Log("Failed to validate username. Error: " + info.error);
			if(onUsernameValidation != null)
				onUsernameValidation(new UsernameValidationResponse { error = new HAMError { message = info.error } });
		}
	}
	
	#endregion
	
	#region Register
	
	/// <summary>
	/// The username is sent as three separate parts, together with the password and two challenge
	/// questions, each as an id and its answer.
	/// </summary>
	public void Register(string usernamePart1, string usernamePart2, string usernamePart3, string password, int challengeQuestion, string challengeAnswer, int secondChallengeQuestion, string secondChallengeResponse, OnRegistrationResponse callback = null)
	{
		onRegistrationCallback = callback;
		
		Hashtable packet = new Hashtable();
		packet.Add("usernamePart1", usernamePart1); 
		packet.Add("usernamePart2", usernamePart2); 
		packet.Add("usernamePart3", usernamePart3); 
		packet.Add("password", password); 
		packet.Add("challengeQuestionId", challengeQuestion);
		packet.Add("challengeAnswer", challengeAnswer);
		packet.Add("secondChallengeQuestionId", secondChallengeQuestion);
		packet.Add("secondChallengeAnswer", secondChallengeResponse);
		Singletons.webService.SendPostRequest ("register", OnRegistrationResponse, packet, true);
	}
	
	private void OnRegistrationResponse (WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			RegistrationResponse response = BUFjson.Decode<RegistrationResponse>(info.text);
			
			if(onRegistrationCallback != null)
				onRegistrationCallback(response);
		}
		else
		{
			Debug.Log("Failed to register. Error: " + info.error);
			if(onRegistrationCallback != null)
				onRegistrationCallback(new RegistrationResponse { error = new HAMError { message = info.error } });
		}
	}
	
	#endregion
}
