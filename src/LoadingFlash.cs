public class LoadingFlash : ILoading
{
	public LoadingFlash() {}
	
	/// <summary>
	/// Left empty; LoadingMobile shows EView.LOADING instead.
	/// </summary>
	public void Init()
	{
		//do nothing
	}
}
