//*******************************************************************
//******* Section de gestion du register en version Flash ***********
public class RegisterFlash : IRegister
{
    /// <summary>
    /// Init is empty, so this IRegister shows nothing and keeps no state.
    /// </summary>
    public void Init()
    {
    }
}
