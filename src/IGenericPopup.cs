public interface IGenericPopup
{
	void ShowCancelPopup(string title, string content, string onCancelCallback = null, object instance = null);
	void ShowYesNoPopup(string title, string content, string onYesCallback = null, string onNoCallback = null, object instance = null);
}
