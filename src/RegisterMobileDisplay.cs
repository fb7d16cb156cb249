/*
 * Runs a two-page account registration form. The constructor wires the buttons, the text inputs
 * and one shared DropDown, then asks the registration manager for the name parts and challenge
 * questions that later fill that list. The first page builds a username from two picked parts and
 * a four-digit number, checks the password locally, and asks the server whether the name is free
 * before it moves to the second page. The second page sends the form with two question ids and
 * answers, then logs in with the same name and password and raises the static login event on
 * success.
 */
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;

/// <summary>
/// Spirit Online'a kayit olmak icin açılan menunun scriptidir.
/// sirasiyla kullanıcı adı , password ve soruları eksiksiz olarak yazıp devam edildikten sonra register et butonu ile kaydoluyoruz.
/// </summary>
public class RegisterMobileDisplay : BUFContainer
{
    public delegate void OnLoginSuccess();
    /// <summary>
    /// Static, so it reaches every subscriber whichever instance finished; it is raised only after
    /// the login that follows a successful registration.
    /// </summary>
    public static event OnLoginSuccess OnLoginHandler;

    private const string LOCALIZATION_SECTION = "Register";

    /// <summary>
    /// Id of the question picked for slot 1. It stays -1 until a pick arrives, and becomes 0 if the
    /// list is confirmed with nothing selected, because DropDown then sends id 0.
    /// </summary>
    private int questionID1 = -1;
    private int questionID2 = -1;
    /// <summary>
    /// Number of panel pages; currentIndex only rises to maxIndex - 1, so with 2 the form has pages
    /// 0 and 1.
    /// </summary>
    private int maxIndex = 2;

    private AnimatedButton btn_next;
    private AnimatedButton btn_register;
    private AnimatedButton btn_close;
    private pumpkin.text.TextField txt_usernamePart1;
    private pumpkin.text.TextField txt_usernamePart2;
    private pumpkin.text.TextField txt_usernamePart3;
    private pumpkin.text.TextField txt_inputPassword;
    private pumpkin.text.TextField txt_inputPasswordConfirmation;
    private pumpkin.text.TextField txt_inputSecretQuestion1;
    private pumpkin.text.TextField txt_inputAnswer1;
    private pumpkin.text.TextField txt_inputSecretQuestion2;
    private pumpkin.text.TextField txt_inputAnswer2;
    private MovieClip mc_passwordDots;
    private MovieClip mc_passwordDotsConfirm;
    /// <summary>
    /// One DropDown serves both name parts and both questions. Each opener subscribes a receiver
    /// that unsubscribes itself when the choice arrives, so a later confirmation does not reach an
    /// earlier receiver.
    /// </summary>
    private DropDown obj_message;
    private RegistrationInfo registrationInfo;
    /// <summary>
    /// Zero-based page index; UpdatePanelVisual shows frame currentIndex + 1.
    /// </summary>
    private int currentIndex;

    public RegisterMobileDisplay()
        : base(ReferenceManager.PROMPT_REGISTER_ASSET)
    {

        AudioController.Play("OpeningMenu");
        btn_next = GetButton("btn_next");
        btn_next.setSound("Browsing");
        btn_register = GetButton("btn_register");
        btn_register.setSound("Browsing");
        btn_close = GetButton("btn_close");
        btn_close.setSound("Browsing");

        obj_message = new DropDown(getChildByName<MovieClip>("obj_message"));
        txt_usernamePart1 = GetTXT("mc_usernamePart1.txt_label");
        txt_usernamePart2 = GetTXT("mc_usernamePart2.txt_label");
        txt_usernamePart3 = GetTXT("mc_usernamePart3.txt_label");
        // Preset to four digits, which passes the length check in OnNextClick; InitLabels clears
        // the other inputs but not this one.
        txt_usernamePart3.text = "0000";
        txt_inputPassword = GetTXT("mc_inputPassword.txt_label");
        txt_inputPasswordConfirmation = GetTXT("mc_inputPasswordConfirmation.txt_label");
        txt_inputSecretQuestion1 = GetTXT("mc_inputSecretQuestion1.txt_label");
        txt_inputAnswer1 = GetTXT("mc_inputAnswer1.txt_label");
        txt_inputSecretQuestion2 = GetTXT("mc_inputSecretQuestion2.txt_label");
        txt_inputAnswer2 = GetTXT("mc_inputAnswer2.txt_label");
        mc_passwordDots = GetMC("mc_passwordDots");
        mc_passwordDotsConfirm = GetMC("mc_passwordDotsConfirm");

        GetMC("mc_usernamePart1").addEventListener(MouseEvent.CLICK, onUserName1Click);
        GetMC("mc_usernamePart2").addEventListener(MouseEvent.CLICK, onUserName2Click);
        GetMC("mc_inputSecretQuestion1").addEventListener(MouseEvent.CLICK, onQuestion1Click);
        GetMC("mc_inputSecretQuestion2").addEventListener(MouseEvent.CLICK, onQuestion2Click);

        TextFieldUtil.RegisterInputNumeric(txt_usernamePart3);
        TextFieldUtil.RegisterPasswordInputText(txt_inputPassword, mc_passwordDots);
        TextFieldUtil.RegisterPasswordInputText(txt_inputPasswordConfirmation, mc_passwordDotsConfirm);
        TextFieldUtil.RegisterInputText(txt_inputAnswer1);
        TextFieldUtil.RegisterInputText(txt_inputAnswer2);

        // The reply arrives asynchronously through OnRegistrationInfoReceive, and the list openers
        // read registrationInfo, so they depend on that reply having come in.
        Singletons.registrationManager.GetRegistrationInfo(OnRegistrationInfoReceive);


        InitButtons();
        InitLabels();


        // Page 0 shows frame 1, with the shared list hidden.
        UpdatePanelVisual();

        AnalyticManager.PageView(AnalyticManager.sectionHome, AnalyticManager.pageRegistration,
            string.Empty);
    }

    private void InitButtons()
    {
        btn_next.display.addEventListener(MouseEvent.CLICK, OnNextClick);
        btn_register.display.addEventListener(MouseEvent.CLICK, OnRegisterClick);
        btn_close.display.addEventListener(MouseEvent.CLICK, OnCloseClick);
    }

    private void InitLabels()
    {
        btn_register.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_register");
        btn_next.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_next");
        // Together with the numeric input registration, this keeps the number part to at most four
        // digits; OnNextClick then demands exactly four.
        txt_usernamePart3.validChars = "0123456789";
        txt_usernamePart3.maxChars = 4;
        txt_inputAnswer1.text = string.Empty;
        txt_inputAnswer2.text = string.Empty;
        txt_inputSecretQuestion1.text = string.Empty;
        txt_inputSecretQuestion2.text = string.Empty;
        txt_inputPassword.text = string.Empty;
        txt_inputPasswordConfirmation.text = string.Empty;
        GetTXT("mc_title.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_title");
        GetTXT("mc_username.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_username");
        GetTXT("mc_password.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_password");
        GetTXT("mc_passwordConfirmation.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_passwordConfirmation");
        GetTXT("mc_question1.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_question1");
        GetTXT("mc_answer1.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_answer1");
        GetTXT("mc_question2.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_question2");
        GetTXT("mc_answer2.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_answer2");
    }

    private void OnRegistrationInfoReceive(RegistrationInfo _registrationInfo)
    {
        registrationInfo = _registrationInfo;
    }

    

    /// <summary>
    /// Opens the list with name heads and no ids, so DropDown answers through the plain string
    /// event; confirming with nothing selected delivers an empty string, which clears the field.
    /// </summary>
    private void onUserName1Click(CEvent e)
    {
        
        obj_message.ShowOptions(registrationInfo.userNameHead, null);
        obj_message.OnOptionChoosenHandler += ReceiveNameHead;
    }

    private void ReceiveNameHead(string _nameHead)
    {
        obj_message.OnOptionChoosenHandler -= ReceiveNameHead;
        txt_usernamePart1.text = _nameHead;
    }

    private void onUserName2Click(CEvent e)
    {
        obj_message.ShowOptions(registrationInfo.userNameTail, null);
        obj_message.OnOptionChoosenHandler += ReceiveNameTail;
    }

    private void ReceiveNameTail(string _nameTail)
    {
        obj_message.OnOptionChoosenHandler -= ReceiveNameTail;
        txt_usernamePart2.text = _nameTail;
    }

    /// <summary>
    /// Texts and ids come from the same filter over challengeQuestions, so position i in one
    /// matches position i in the other, and DropDown maps the picked element's index back through
    /// the id array.
    /// </summary>
    private void onQuestion1Click(CEvent e)
    {
        obj_message.ShowOptions(ListQuestion(true), ListID(true));
        obj_message.OnOptionChoosenWithIDHandler += ReceiveQuestion1;
    }

    /// <summary>
    /// The id is what Register sends; the text only shows the pick and lets OnRegisterClick check
    /// that a question was chosen.
    /// </summary>
    private void ReceiveQuestion1(string _question, int _id)
    {
        obj_message.OnOptionChoosenWithIDHandler -= ReceiveQuestion1;
        txt_inputSecretQuestion1.text = _question;
        questionID1 = _id;

    }

    private void onQuestion2Click(CEvent e)
    {
        obj_message.ShowOptions(ListQuestion(true), ListID(true));
        obj_message.OnOptionChoosenWithIDHandler += ReceiveQuestion2;
    }

    private void ReceiveQuestion2(string _question, int _id)
    {
        obj_message.OnOptionChoosenWithIDHandler -= ReceiveQuestion2;
        txt_inputSecretQuestion2.text = _question;
        questionID2 = _id;
    }

    /// <summary>
    /// Checks run in order and the first failure shows its popup and stops. Example: parts "A",
    /// "B", "12" pass the empty checks but fail the length check. The mismatch check comes before
    /// the empty check, so two empty passwords pass it and are then caught as missing.
    /// </summary>
    private void OnNextClick(CEvent e)
    {
        if (txt_usernamePart1.text == string.Empty
            || txt_usernamePart2.text == string.Empty
            || txt_usernamePart3.text == string.Empty
            || txt_usernamePart1.text == null
            || txt_usernamePart2.text == null
            || txt_usernamePart3.text == null
            || txt_usernamePart1.text == "\n"
            || txt_usernamePart2.text == "\n"
            || txt_usernamePart3.text == "\n")
        {
            ShowError("enterNameErrorTitle", "enterNameErrorMessage");
            return;
        }

        if (txt_usernamePart3.text.Length != 4)
        {
            ShowError("need4DigitsTitle", "need4DigitsMessage");
            return;
        }

        if (txt_inputPassword.text != txt_inputPasswordConfirmation.text)
        {
            ShowError("passwordNotMatchErrorTitle", "passwordNotMatchErrorMessage");
            return;
        }

        if (txt_inputPasswordConfirmation.text == null
            || txt_inputPasswordConfirmation.text == string.Empty) 
        {
            ShowError("missingPasswordTitle", "missingPasswordMessage");
            return;
        }

        // Measured on the confirmation, which at this point equals the password.
        if (txt_inputPasswordConfirmation.text.Length < 6)
        {
            ShowError("genericErrorTitle", "need6CharactersMessage");
            return;
        }


        // The name is the three parts joined, for example "A" + "B" + "0000" gives "AB0000". The
        // waiter opened after the request is closed in OnUsernameValide under the same two keys.
        Singletons.registrationManager.ValidateUsername(
            txt_usernamePart1.text + txt_usernamePart2.text + txt_usernamePart3.text, OnUsernameValide);
        Singletons.waitingManager.ShowWaiter("ValidateName", "LEVEL_LOADING");
    }

    

    private void OnUsernameValide(UsernameValidationResponse response)
    {
        Singletons.waitingManager.HideWaiter("ValidateName", "LEVEL_LOADING");

        if (!response.available)
        {
            ShowError("usernameUnavailableTitle", "usernameUnavailableMessage");
        }
        else
        {
            // With maxIndex 2, only the move from page 0 to page 1 happens; an available name
            // while on page 1 leaves the page unchanged.
            if (currentIndex < maxIndex - 1)
            {
                currentIndex++;
                UpdatePanelVisual();
            }
        }
    }

    /// <summary>
    /// Both ids are looked up in the Register section, and the popup gets no callback.
    /// </summary>
    private void ShowError(string titleId, string contentId)
    {
        Singletons.menu.ShowCancelPopup(
            Localization.Localize(LOCALIZATION_SECTION, titleId),
            Localization.Localize(LOCALIZATION_SECTION, contentId),
            null);
    }

    private void UpdatePanelVisual()
    {
        gotoAndStop(currentIndex + 1);
        // Hides the shared list on every page change.
        obj_message.display.visible = false;

    }

    private void OnCloseClick(CEvent e)
    {
        Close();
    }

    private void OnRegisterClick(CEvent e)
    {
        // Checks only that both answers and both question texts are non-empty; a question list
        // confirmed with nothing selected leaves an empty text and fails here.
        if (txt_inputAnswer1.text == string.Empty ||
            txt_inputAnswer1.text == null ||
            txt_inputAnswer1.text == "\n" ||
            txt_inputAnswer2.text == string.Empty ||
            txt_inputAnswer2.text == null ||
            txt_inputAnswer2.text == "\n" ||
            txt_inputSecretQuestion1.text == string.Empty ||
            txt_inputSecretQuestion1.text == null ||
            txt_inputSecretQuestion1.text == "\n" ||
            txt_inputSecretQuestion2.text == string.Empty ||
            txt_inputSecretQuestion2.text == null ||
            txt_inputSecretQuestion2.text == "\n")
        {
            ShowError("choseQuestErrorTitle", "choseQuestErrorMessage");
            return;
        }

        // The parts are sent separately here, while the login after success joins them into one
        // name.
        Singletons.registrationManager.Register(
            txt_usernamePart1.text,
            txt_usernamePart2.text,
            txt_usernamePart3.text,
            txt_inputPassword.text,
            questionID1,
            txt_inputAnswer1.text,
            questionID2,
            txt_inputAnswer2.text,
            OnRegisterReponse);
        Singletons.waitingManager.ShowWaiter("RegisterWaiter", "LEVEL_LOADING");
    }

    private void OnRegisterReponse(RegistrationResponse _response)
    {
        Singletons.waitingManager.HideWaiter("RegisterWaiter", "LEVEL_LOADING");

        // A null error means success. The login reads the current field contents, so they must
        // still hold the values that were registered.
        if (_response.error == null)
        {
            AnalyticManager.PageView(AnalyticManager.sectionHome, AnalyticManager.pageRegistrationSuccess,
            string.Empty);
            Singletons.userManager.Login(txt_usernamePart1.text + txt_usernamePart2.text + txt_usernamePart3.text, txt_inputPassword.text, OnLogin);
        }
        else
        {
            ShowError("genericErrorTitle","genericErrorMessage");
            UnityEngine.Debug.Log("Failed to register. Error: " + _response.error.message);
        }
    }

    private void OnLogin(WebServiceInfo info)
    {
        try
        {
            if (!info.isSuccess)
            {
                string error = info.error;
                // Keeps the text between the first two single quotes. Example: "Login failed 'bad
                // password' x" splits into three pieces and keeps "bad password"; with no quote
                // the whole message is kept. The result replaces {error} in the localized content.
                if (error.Split('\'').Length > 1)
                {
                    error = error.Split('\'')[1];
                }

                ShowError("loginFailedTitle", Localization.Localize(LOCALIZATION_SECTION, "loginFailedContent").Replace("{error}", error));
            }
            else
            {
                if (OnLoginHandler != null)
                {
                    RegisterMobileDisplay.OnLoginHandler();
                }
            }
        }
        catch { }
        // Runs after either branch and after any exception the empty catch swallows, so the panel
        // closes whether the login succeeded or not.
        Close();
    }

    /// <summary>
    /// Returns every challenge question text except the one whose id equals the chosen slot's id;
    /// while that id is -1, an entry is skipped only if its own id is -1.
    /// </summary>
    private string[] ListQuestion(bool isFirstQuestion)
    {
        int _questionID = isFirstQuestion ? questionID1 : questionID2;

        List<string> response = new List<string>();
        for (int i = 0; i < registrationInfo.challengeQuestions.Length; i++)
        {
            if (_questionID != registrationInfo.challengeQuestions[i].id)
                response.Add(registrationInfo.challengeQuestions[i].text);
        }
        return response.ToArray();
    }

    /// <summary>
    /// Same loop and filter as ListQuestion so the two arrays stay aligned; changing one filter
    /// without the other would make a picked text report another question's id.
    /// </summary>
    private int[] ListID(bool isFirstQuestion)
    {
        int _questionID = isFirstQuestion ? questionID1 : questionID2;

        List<int> response = new List<int>();
        for (int i = 0; i < registrationInfo.challengeQuestions.Length; i++)
        {
            if (_questionID != registrationInfo.challengeQuestions[i].id)
                response.Add(registrationInfo.challengeQuestions[i].id);
        }
        return response.ToArray();
    }

    /// <summary>
    /// base.Dispose runs first, then each of the five fields registered with TextFieldUtil in the
    /// constructor is unregistered.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
       
        TextFieldUtil.UnregisterInputText(txt_usernamePart3);
        TextFieldUtil.UnregisterInputText(txt_inputPassword);
        TextFieldUtil.UnregisterInputText(txt_inputPasswordConfirmation);
        TextFieldUtil.UnregisterInputText(txt_inputAnswer1);
        TextFieldUtil.UnregisterInputText(txt_inputAnswer2);
    }
}
