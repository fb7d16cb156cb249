/// <summary>
/// HUD operations: Init with the maximum health and an optional override flag, then token, health,
/// money and spinner displays, a message box (MessageManager passes a localization section and key
/// as _xmlNode and _message) and hints keyed by TutorialManager.FeedbackType.
/// </summary>
public interface IHud
{
	void Init(int maxHealth, bool _overrideShow = false);
	void FadeIn();
	void ConsumeToken();
	void AddToken();
	void SetToken(int nbToken);
	void AddTokenUpgrade();
	void AddHealth(int nbHealth);
	void SetHealth(int nbHealth);
	void RemoveHealth(int nbHealth);
	void IncreaseHealth(int _value);
	void ChangeMoney(int money);
	void ShowSpinnerInfo();
	void ShowOnSpinner(bool isOn);
	void ShowMessage(string _xmlNode, string _message, string _picture, bool _stopGame, float _timeDisplay, bool _autoDispose);
	void HideMessage();
	void ShowFeedback(TutorialManager.FeedbackType _feedback);
	void HideFeedback(TutorialManager.FeedbackType _feedback);
}
