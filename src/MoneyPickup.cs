/*
 * Adds a random amount of money on pickup and floats it with addedMoneySymbol.
 */
using UnityEngine;

public class MoneyPickup : GPICollectible {

	public int minMoneyValue = 10;
	public int maxMoneyValue = 10;
	public Color colorTextMoney;
	public string addedMoneySymbol = "G";
	
	protected override void PickUp ()
	{		
		base.PickUp ();
		// Integer Random.Range excludes its max, so the +1 makes maxMoneyValue reachable; for
		// example, 5 and 8 give 5 to 8.
		int moneyAdded = Random.Range(minMoneyValue, maxMoneyValue+1);
		Singletons.inventory.AddMoney(moneyAdded);
		Singletons.lootManager.CreateFloatingText(colorTextMoney, moneyAdded.ToString()+addedMoneySymbol, this.transform.position);
	}
}
