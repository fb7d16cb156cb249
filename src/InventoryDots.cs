/*
 * Page indicator that finds its dot clips by name, shows the frame labelled with the page count,
 * and highlights one dot for the current page.
 */
using pumpkin.display;

public class InventoryDots : BUFAsset
{
	#region Attibutes
	private MovieClip[] listDots;
	#endregion
	
	#region Constructor
	public InventoryDots(MovieClip _display, int _number) : base(_display)
	{
		int childNumber = display.numChildren;
		
		listDots = new MovieClip[childNumber];
		
		// Every child is taken to be a dot named obj_bullet1 up to obj_bulletN, where N is the
		// child count.
		for(int i = 1; i <= childNumber; i++)
		{
			listDots[i-1] = display.getChildByName<MovieClip>("obj_bullet" + i.ToString());
		}
		
		display.gotoAndStop(_number.ToString());
	}
	#endregion
	
	#region Selection
	public void ShowSelected(int _index)
	{
		for(int i = 0; i < listDots.Length; i++)
		{
			if(i == _index)
			{
				listDots[i].gotoAndStop(1);
			}
			else
			{
				listDots[i].gotoAndStop(2);
			}
		}
	}
	#endregion
}
