/*
 * Flash options hook: both constructor and Init are empty, so nothing opens.
 */
using UnityEngine;

public class OptionsFlash : IOptions
{
		public OptionsFlash()
		{
		}

		public void Init()
		{
		}
}
