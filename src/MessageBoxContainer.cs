/*
 * Slides a MessageBox in and out by playing the container timeline, and ENTER_FRAME listeners stop
 * it on the "in" or "out" label. ShowMessage localizes the text and its title, then either waits
 * for a click or key press, with the background shown, or starts a timer. The box slides out only
 * after two things: the display time has passed (canHideTime) and a hide has been asked for
 * (canHideCall). Whichever of the two comes last calls SlideOut.
 */
using pumpkin.display;
using pumpkin.events;

public class MessageBoxContainer : BUFAsset
{
    private MessageBox obj_messageBox;
    private MovieClip mc_background;

    /// <summary>
    /// Set when a slide starts, not when its animation ends.
    /// </summary>
    private bool isVisible;
    private bool showBackground;

    private float startTime;
    private float timeDisplay;

    private bool canHideTime;
    private bool canHideCall;

    public MessageBoxContainer(MovieClip _display) : base(_display)
    {
        obj_messageBox = new MessageBox(display.getChildByName<MovieClip>("obj_messageBox"));
        mc_background = display.getChildByName<MovieClip>("mc_background");
        mc_background.visible = false;

        display.stop();
    }

    public void SlideIn()
    {
        display.addEventListener(CEvent.ENTER_FRAME, onShowingBox);
        display.gotoAndPlay("in");

        isVisible = true;
    }

    public void SlideOut()
    {
        display.addEventListener(CEvent.ENTER_FRAME, onHidingBox);
        // Plays on from the current frame until onHidingBox finds the "out" label.
        display.play();

        isVisible = false;
    }

    private void onShowingBox(CEvent e)
    {
        // Checked every frame, so the timeline stops on the first frame labelled "in".
        if (display.currentLabel == "in")
        {
            display.stop();
            display.removeEventListener(CEvent.ENTER_FRAME, onShowingBox);

            // When the box was not already visible, the background is shown only once the slide-in
            // finishes.
            if (showBackground)
            {
                mc_background.visible = true;
            }
            else
            {
                mc_background.visible = false;
            }
        }
    }

    private void onHidingBox(CEvent e)
    {
        if (display.currentLabel == "out")
        {
            display.stop();
            display.removeEventListener(CEvent.ENTER_FRAME, onHidingBox);
        }
    }

    public void ShowMessage(string _xmlNode, string _message, string _picture, bool _hideOnClick, float _timeDisplay , bool _autoDispose = false)
    {
        string text = Localization.Localize(_xmlNode, _message, true);
        // The title key is the message key plus "Title"; an empty title selects the untitled
        // layouts in MessageBox.
        string title = Localization.Localize(_xmlNode, _message + "Title", false);

        obj_messageBox.ShowMessage(title, text, _picture);

        if (!isVisible)
        {
            SlideIn();
        }
        else if (display.isPlaying)
        {
            // If the box is already visible and its timeline is still playing, the timeline
            // restarts from frame 1.
            display.gotoAndPlay(1);
        }

        if (_hideOnClick)
        {
            showBackground = true;

            if (isVisible)
            {
                mc_background.visible = true;
            }

            // Removes the timer left by an earlier timed message, so it cannot slide this message
            // out.
            mc_background.removeEventListener(CEvent.ENTER_FRAME, onUpdate);
            mc_background.addEventListener(MouseEvent.CLICK, OnNext);
            ELayer.stage.addEventListener(KeyboardEvent.KEY_DOWN, OnNext);

            // Click-dismissed messages can slide out as soon as a hide is requested.
            canHideTime = true;
        }
        else
        {
            showBackground = false;

            mc_background.addEventListener(CEvent.ENTER_FRAME, onUpdate);
            startTime = UnityEngine.Time.time;
            timeDisplay = _timeDisplay;
            canHideTime = false;
            // With _autoDispose true, the box slides out by itself when the timer ends; otherwise
            // it waits for HideMessage.
            canHideCall = _autoDispose;

        }
    }

    private void onUpdate(CEvent e)
    {
        // For example, with startTime 10.0 and timeDisplay 3, this fires on the first frame at or
        // after 13.0.
        if (UnityEngine.Time.time >= startTime + timeDisplay)
        {
            mc_background.removeEventListener(CEvent.ENTER_FRAME, onUpdate);
            canHideTime = true;

            if (canHideCall)
            {
                SlideOut();
            }
        }
    }

    public void HideMessage()
    {
        if (isVisible)
        {
            canHideCall = true;

            if (canHideTime)
            {
                SlideOut();
            }
        }
    }

    private void OnNext(CEvent e)
    {
        // Hiding is routed through the message manager instead of calling SlideOut here; both
        // input listeners are then removed.
        Singletons.messageManager.HideMessage();

        mc_background.removeEventListener(MouseEvent.CLICK, OnNext);
        ELayer.stage.removeEventListener(KeyboardEvent.KEY_DOWN, OnNext);
    }
}
