/*
 * Mobile HUD adapter: Init shows the HUD view, and the other methods pass health, token, money,
 * message and feedback calls on to that display's widgets. Init must run before the forwarding
 * methods, since they read the display field it sets.
 */
using UnityEngine;

public class HudMobile : IHud
{
	HudMobileDisplay display;

	public HudMobile()
	{
	}

	public void Init(int maxHealth, bool _overrideShow = false)
	{
		// With _overrideShow set, the HUD is not shown again and the display kept from an earlier
		// Init call is reused.
		if (!_overrideShow)
		{
			display = (HudMobileDisplay)EView.HUD.Show();
		}
		display.healthBar.Init(maxHealth);
	}
	
	public void FadeIn()
	{
	}
	
	public void ConsumeToken()
	{
		display.stormTokens.ConsumeToken();
	}
	
	public void AddToken()
	{
		display.stormTokens.AddToken();
	}
	
	public void SetToken(int nbToken)
	{
		display.stormTokens.SetToken(nbToken);
	}
	
	public void AddTokenUpgrade()
	{
		display.stormTokens.AddTokenUpgrade();
	}
	
	public void AddHealth(int nbHealth)
	{
		display.healthBar.AddHealth(nbHealth);
	}
	
	public void SetHealth(int nbHealth)
	{
		display.healthBar.SetHealth(nbHealth);
	}

	public void RemoveHealth(int nbHealth)
	{
		display.healthBar.RemoveHealth(nbHealth);
	}

	public void IncreaseHealth(int _value)
	{
		display.healthBar.IncreaseMaxHealth(_value);
	}

	public void ChangeMoney(int money)
	{
		// Money is shown as plain integer text, so 1250 becomes "1250".
		display.txt_gold.text = money.ToString();
	}
	
	public void ShowSpinnerInfo()
	{
		display.ShowSpinnerInfo();
	}
	
	public void ShowOnSpinner(bool isOn)
	{
	}

	public void ShowMessage(string _xmlNode, string _message, string _picture, bool _stopGame, float _timeDisplay, bool _autoDispose)
	{
		display.ShowMessage(_xmlNode, _message, _picture, _stopGame, _timeDisplay, _autoDispose);
	}

	public void HideMessage()
	{
		display.HideMessage();
	}

	public void ShowFeedback(TutorialManager.FeedbackType _feedback)
	{
		display.ShowFeedback(_feedback);
	}

	public void HideFeedback(TutorialManager.FeedbackType _feedback)
	{
		display.HideFeedback(_feedback);
	}
}
