/*
 * Mobile pause hook: Init opens the pause prompt through EPrompt.PAUSE.
 */
using UnityEngine;

public class PauseMobile : IPause
{
	
		public PauseMobile()
		{
		}

		public void Init()
		{
				EPrompt.PAUSE.Show();
		}
}
