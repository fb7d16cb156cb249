/// <summary>
/// Error record carrying a code and a message, with a readable ToString.
/// </summary>
public class HAMError
{
	[UnityEngine.NotRenamed]
	public string errorCode;
	[UnityEngine.NotRenamed]
	public string message;

	[UnityEngine.NotRenamed]
	public static HAMError New()
	{
		return new HAMError();
	}

	/// <summary>
	/// Null fields concatenate as empty text: code E1 with a null message gives [HAMError] [E1] ''.
	/// </summary>
	public override string ToString()
	{
		return "[HAMError] ["+this.errorCode+"] '"+this.message+"'";
	}
}
