public class LoginFlash : ILogin
{
	public LoginFlash() {}
	
	/// <summary>
	/// Left empty; LoginMobile shows EPrompt.LOGIN instead.
	/// </summary>
	public void Init()
	{
		//do nothing
	}
}
