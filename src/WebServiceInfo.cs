/*
 * Holds the text, error and success flag of a web service result.
 */
using UnityEngine;

public class WebServiceInfo {

	[NotRenamed]
	public string text;
	[NotRenamed]
	public string error;
	[NotRenamed]
	public bool isSuccess;
}
