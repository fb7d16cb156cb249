/*
 * Yes/no prompt built on GenericPopupMobileDisplay with localized button labels. Each button click
 * closes the popup and then raises OnYesHandler or OnNoHandler if anything is subscribed.
 */
using pumpkin.events;
using pumpkin.display;
using pumpkin.text;

public class YesNoPopupDisplay : GenericPopupMobileDisplay
{
    public delegate void OnYes();
    public event OnYes OnYesHandler;

    public delegate void OnNo();
    public event OnNo OnNoHandler;


    private AnimatedButton btn_yes;
    private AnimatedButton btn_no;

    public YesNoPopupDisplay() : base("60-Swf/GameHUD.swf:prompt_YesNoPopup")
    {
        btn_yes = GetButton("btn_yes");
        btn_yes.setSound("Validation");
        btn_no = GetButton("btn_no");
        btn_no.setSound("Validation");

        btn_yes.txt_label.text = Localization.Localize("YesNoPopup" , "btn_yes");
        btn_no.txt_label.text = Localization.Localize("YesNoPopup", "btn_no");

        btn_yes.display.addEventListener(MouseEvent.CLICK, OnYesClick);
        btn_no.display.addEventListener(MouseEvent.CLICK, OnNoClick);
    }

    private void OnYesClick(CEvent e)
    {
        // Close runs before the event is raised, so subscribers react after the popup has closed.
        Close();
        if (OnYesHandler != null)
        {
            OnYesHandler();
        }
    }

    private void OnNoClick(CEvent e)
    {
        Close();
        if (OnNoHandler != null)
        {
            OnNoHandler();
        }
    }
}
