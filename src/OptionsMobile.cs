/*
 * Mobile options hook: Init opens the options prompt through EPrompt.OPTIONS.
 */
using UnityEngine;

public class OptionsMobile : IOptions
{
		public OptionsMobile()
		{
		}

		public void Init()
		{
				EPrompt.OPTIONS.Show();
		}
}
