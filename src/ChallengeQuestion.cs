public class ChallengeQuestion
{
	[UnityEngine.NotRenamed]
	public int id;

	[UnityEngine.NotRenamed]
	public string text;

	[UnityEngine.NotRenamed]
	public static ChallengeQuestion New()
	{
		return new ChallengeQuestion();
	}
}
