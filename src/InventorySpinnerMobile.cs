/*
 * Spinner inventory entry point; Init opens the spinner inventory prompt.
 */
using pumpkin.display;

public class InventorySpinnerMobile : IInventorySpinner
{
	public InventorySpinnerMobile()
	{
	}

	public void Init()
	{
		EPrompt.INVENTORY_SPINNER.Show();
	}
}
