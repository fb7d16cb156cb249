/// <summary>
/// Registration setup data: digit limits, lists of username heads and tails, challenge questions
/// and an error.
/// </summary>
public class RegistrationInfo
{
	[UnityEngine.NotRenamed]
	public int minDigits;

	[UnityEngine.NotRenamed]
	public int maxDigits;

	[UnityEngine.NotRenamed]
	public string[] userNameHead;

	[UnityEngine.NotRenamed]
	public string[] userNameTail;

	[UnityEngine.NotRenamed]
	public ChallengeQuestion[] challengeQuestions;

	[UnityEngine.NotRenamed]
	public HAMError error;

	/// <summary>
	/// The arrays start empty rather than null, so callers can read Length or loop over them before
	/// anything assigns them.
	/// </summary>
	public RegistrationInfo()
	{
		userNameHead = new string[0];
		userNameTail = new string[0];
		challengeQuestions = new ChallengeQuestion[0];
	}
	

	[UnityEngine.NotRenamed]
	public static RegistrationInfo New()
	{
		// Sets the same empty arrays the constructor already set, so the result equals new
		// RegistrationInfo(): the digit limits stay 0 and error stays null.
		var info = new RegistrationInfo();
		info.userNameHead = new string[0];
		info.userNameTail = new string[0];
		info.challengeQuestions = new ChallengeQuestion[0];
		return info;
	}
}
