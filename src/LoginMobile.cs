/// <summary>
/// Login entry whose Init opens the login prompt and keeps the returned container.
/// </summary>
public class LoginMobile : ILogin
{
	public BUFContainer loginIntancied;
	
	public LoginMobile() {}
	
	public void Init()
	{
		loginIntancied = (BUFContainer)EPrompt.LOGIN.Show();
	}
}
