/*
 * Fills a message box with an optional picture, an optional title and a description. It then moves
 * the box to a frame label sized to how many lines the description takes. The public constants are
 * those frame labels.
 */
using pumpkin.display;

public class MessageBox : BUFAsset
{
    public const string largeLabel = "large";
    public const string largeTitleLabel = "largeTitle";
    public const string mediumLabel = "medium";
    public const string mediumTitleLabel = "mediumTitle";
    public const string smallLabel = "small";

    private MovieClip mc_picture;
    private MovieClip mc_messageBox;
    private pumpkin.text.TextField txt_description;
    private pumpkin.text.TextField txt_title;

    public MessageBox(MovieClip _display) : base(_display)
    {
        mc_messageBox = display.getChildByName<MovieClip>("mc_messageBox");
        mc_picture = display.getChildByName<MovieClip>("mc_picture");
        // The picture is held on frame 1 until a message chooses one.
        mc_picture.gotoAndStop(1);

        txt_description = (mc_messageBox.getChildByName<MovieClip>("mc_description")).getChildByName<pumpkin.text.TextField>("txt_label");
        txt_title = (mc_messageBox.getChildByName<MovieClip>("mc_title")).getChildByName<pumpkin.text.TextField>("txt_label");

        display.stop();
    }

    public void ShowMessage(string _title, string _description, string _picture)
    {
        // An empty picture name hides the picture; otherwise the picture clip goes to the frame
        // label named by _picture.
        if (_picture == string.Empty)
        {
            mc_picture.visible = false;
        }
        else
        {
            mc_picture.visible = true;
            mc_picture.gotoAndStop(_picture);
        }

        if (_title != string.Empty)
        {
            txt_title.text = _title;
            txt_description.text = _description;

            // numLines is read after the text is assigned, so it reflects how the new text wraps.
            // With a title, one line selects mediumTitle and more lines select largeTitle.
            if (txt_description.numLines == 1)
            {
                mc_messageBox.gotoAndStop(mediumTitleLabel);
            }
            else
            {
                mc_messageBox.gotoAndStop(largeTitleLabel);
            }
        }
        else
        {
            // Without a title, one line selects small, two lines select medium, and three or more
            // select large.
            txt_description.text = _description;

            if (txt_description.numLines == 1)
            {
                mc_messageBox.gotoAndStop(smallLabel);
            }
            else if (txt_description.numLines == 2)
            {
                mc_messageBox.gotoAndStop(mediumLabel);
            }
            else
            {
                mc_messageBox.gotoAndStop(largeLabel);
            }
        }
    }
}
