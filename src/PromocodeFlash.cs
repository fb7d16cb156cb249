/*
 * Flash promo-code hook: Init ignores isInGame and does nothing.
 */
using UnityEngine;

public class PromocodeFlash : IPromocode
{
		public PromocodeFlash()
		{
		}

		public void Init(bool isInGame)
		{
		}
}
