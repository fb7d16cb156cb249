/// <summary>
/// Mobile store: Init opens the store view and passes the money along.
/// </summary>
public class StoreMobile : IStore
{
	private StoreMobileDisplay display;
	
	public void Init(int _money)
	{
		EView.STORE.Show(_money);
	}
}
