/*
 * Flash pause hook: both constructor and Init are empty, so nothing opens.
 */
using UnityEngine;

public class PauseFlash : IPause
{
		public PauseFlash()
		{
		}

		public void Init()
		{
		}
}
