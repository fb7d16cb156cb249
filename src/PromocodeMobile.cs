/*
 * Mobile promo-code hook: Init passes isInGame on when showing EPrompt.PROMOCODE.
 */
using UnityEngine;

public class PromocodeMobile : IPromocode
{
		public PromocodeMobile()
		{
		}

		public void Init(bool isInGame)
		{
				EPrompt.PROMOCODE.Show(isInGame);
		}
}
