/// <summary>
/// Flash store: Init takes the money amount and does nothing.
/// </summary>
public class StoreFlash : IStore
{
	public void Init(int _money)
	{
	}
}
