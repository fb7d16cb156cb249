using System.Collections;
using UnityEngine;

// Posts web-service requests (form fields) to <baseUrl><method> and calls back with the answer
public class WebServiceManager : MonoBehaviour {

	private string baseUrl;

	public void Init(string _baseUrl) {
		baseUrl = _baseUrl;
	}

	// isRegistration: passed by the three registration calls; it changes nothing here
	public void SendPostRequest(string method, WebServiceCallback callback, Hashtable fields, bool isRegistration = false) {
		WWWForm form = new WWWForm();
		foreach (DictionaryEntry field in fields) {
			form.AddField((string)field.Key, field.Value is bool ? ((bool)field.Value ? "true" : "false") : System.Convert.ToString(field.Value));
		}
		Debug.Log("WebService: " + method);
		StartCoroutine(WaitForAnswer(new WWW(baseUrl + method, form), callback));
	}

	private IEnumerator WaitForAnswer(WWW www, WebServiceCallback callback) {
		yield return www;
		WebServiceInfo info = new WebServiceInfo { text = www.text, error = www.error, isSuccess = string.IsNullOrEmpty(www.error) };
		www.Dispose();
		callback(info);
	}
}
