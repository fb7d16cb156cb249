//*******************************************************************
//******* Section de gestion du register en version mobile **********

/// <summary>
/// Spirit Online'a kayit olmak icin scriptidir
/// </summary>
public class RegisterMobile : IRegister
{
    public BUFContainer registerIntancied ;
    public void Init()
    {
        // The cast throws if Show returns something other than a BUFContainer.
        registerIntancied = (BUFContainer)EPrompt.REGISTER.Show();
    }
}
