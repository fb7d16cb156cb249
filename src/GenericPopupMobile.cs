/*
 * Shows cancel and yes/no prompts through EPrompt and, when a target object and method names are
 * given, calls those methods on it by reflection once the player answers. Each Show method opens
 * the prompt, subscribes this object's handlers to the popup's events and looks up each named
 * method on the instance's runtime type. Each handler first unsubscribes from the popup and then
 * invokes the stored method. The cancel prompt and the yes/no prompt keep separate fields, so one
 * of each can be pending at once. Calling a Show method again replaces the stored popup reference
 * for that kind.
 */
using System;
using System.Reflection;

public class GenericPopupMobile : IGenericPopup
{
    /// <summary>
    /// GetMethod returns null when no public method has the given name, and the handlers then skip
    /// the call.
    /// </summary>
    private MethodInfo cancelMethodInfo;
    private MethodInfo yesMethodInfo;
    private MethodInfo noMethodInfo;

    /// <summary>
    /// Objects that the stored methods are invoked on; the cancel prompt and the yes/no prompt each
    /// have their own.
    /// </summary>
    private object yesNoObject;
    private object cancelObject;


    #region PopupSpecifics
    private CancelPopupDisplay cancelPopup;
    private YesNoPopupDisplay yesNoPopup;
    #endregion


    public GenericPopupMobile() { }




    public void ShowCancelPopup(string title , string content , string onCancelCallback = null , object instance = null)
    {
        // Show receives the title and content as an object array, and its result is cast to the
        // concrete display type so its events can be reached.
        cancelPopup = (CancelPopupDisplay)EPrompt.CANCEL_POPUP.Show(new object[] { title, content });
        cancelPopup.OnCancelHandler += OnCancelMessage;


        if (instance != null)
        {
            cancelObject = instance;
            Type type = instance.GetType();
            if (onCancelCallback != null)
            {
                // The method is invoked with no arguments, so it must take no parameters.
                // GetMethod with a name alone throws AmbiguousMatchException if the name is
                // overloaded.
                cancelMethodInfo = type.GetMethod(onCancelCallback);
            }
        }
    }

    public void ShowYesNoPopup(string title, string content, string onYesCallback = null, string onNoCallback = null, object instance = null)
    {
        yesNoPopup = (YesNoPopupDisplay)EPrompt.YES_NO_POPUP.Show(new object[] {title, content});
        yesNoPopup.OnNoHandler += OnNoMessage;
        yesNoPopup.OnYesHandler += OnYesMessage;
        
        if (instance != null)
        {
            yesNoObject = instance;
            Type type = instance.GetType();
            if (onYesCallback != null)
            {
                yesMethodInfo = type.GetMethod(onYesCallback);
            }
            if (onNoCallback != null)
            {
                noMethodInfo = type.GetMethod(onNoCallback);
            }
        }
        
    }

    private void OnCancelMessage()
    {
        // Unsubscribes before invoking, so this handler is no longer attached to a popup that has
        // already closed.
        cancelPopup.OnCancelHandler -= OnCancelMessage;

        if (cancelMethodInfo != null)
        {
            cancelMethodInfo.Invoke(cancelObject, null);
        }
    }

    private void OnNoMessage()
    {
        // Both handlers are removed because either answer ends the prompt.
        yesNoPopup.OnNoHandler -= OnNoMessage;
        yesNoPopup.OnYesHandler -= OnYesMessage;

        if (noMethodInfo != null)
        {
            noMethodInfo.Invoke(yesNoObject, null);
        }
    }

    private void OnYesMessage()
    {
        yesNoPopup.OnNoHandler -= OnNoMessage;
        yesNoPopup.OnYesHandler -= OnYesMessage;

        if (yesMethodInfo != null)
        {
            yesMethodInfo.Invoke(yesNoObject, null);
        }
    }
}
