/*
 * Spinner inventory entry point whose Init does nothing.
 */
using pumpkin.display;
using UnityEngine;

public class InventorySpinnerFlash : IInventorySpinner
{
	public InventorySpinnerFlash()
	{
	}

	public void Init()
	{
	}
}
