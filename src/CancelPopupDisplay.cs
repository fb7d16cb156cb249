/*
 * Cancel prompt built on the generic popup from the CancelPopup symbol. Its one button closes the
 * popup and then raises OnCancelHandler, but only if something has subscribed.
 */
using pumpkin.display;
using pumpkin.events;

public class CancelPopupDisplay : GenericPopupMobileDisplay
{
    public delegate void OnCancel();
    public event OnCancel OnCancelHandler;

    private AnimatedButton btn_cancel;

    public CancelPopupDisplay() : base("60-Swf/GameHUD.swf:prompt_CancelPopup")
    {
        btn_cancel = GetButton("btn_cancel");

        // Listeners //
        btn_cancel.display.addEventListener(MouseEvent.CLICK, OnCancelClick);
        btn_cancel.setSound("Validation");
    }

    private void OnCancelClick(CEvent e)
    {
        // Close runs before the handler, so subscribers are called after the popup has been
        // closed.
        Close();
        if (OnCancelHandler != null)
        {
            OnCancelHandler();
        }
    }

}
