/// <summary>
/// Container built from the preloader movie's loader asset, with no behaviour of its own.
/// </summary>
public class LoadingMobileDisplay : BUFContainer
{
	#region Constructor
	public LoadingMobileDisplay() : base("60-Swf/PreloaderVisual.swf:asset_Loader", false){}
	#endregion
}
