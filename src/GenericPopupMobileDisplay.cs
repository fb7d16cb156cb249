/*
 * Base display for popups built from a linkage symbol. It plays the opening sound, finds the title
 * and content clips, and SetText fills the txt_label child of each.
 */
using pumpkin.display;
using pumpkin.text;

public class GenericPopupMobileDisplay : BUFContainer
{

    protected MovieClip mc_title;
    protected MovieClip mc_content;

    public GenericPopupMobileDisplay(string linkage) : base(linkage, false)
    {
        AudioController.Play("OpeningMenu");

        mc_title = GetMC("mc_title");
        mc_content = GetMC("mc_content");
    }

    /// <summary>
    /// aData must hold the title and then the content, both as strings. A shorter array or other
    /// types throw.
    /// </summary>
    public override void SetData(params object[] aData)
    {
        SetText((string)aData[0], (string)aData[1]);
    }

    public void SetText(string title, string content)
    {
        (mc_title.getChildByName("txt_label") as TextField).text = title;
        (mc_content.getChildByName("txt_label") as TextField).text = content;
    }
}
