/// <summary>
/// Loading entry whose Init brings up the loading view through EView.
/// </summary>
public class LoadingMobile : ILoading
{
	public LoadingMobile() {}
	
	public void Init()
	{
		EView.LOADING.Show();
	}
}
