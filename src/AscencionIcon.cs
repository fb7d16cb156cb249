/*
 * Jumps the icon clip to the frame labelled with the ascension type's lowercased name.
 */
using pumpkin.display;

public class AscencionIcon : BUFAsset
{
	#region Constructor
	public AscencionIcon(MovieClip _display) : base(_display)
	{
	}
	#endregion
	
	#region Call
	public void ChangeAscencion(Ascension.ASCENSION_TYPE _type)
	{
		display.gotoAndStop(_type.ToString().ToLower());
	}
	#endregion
}
