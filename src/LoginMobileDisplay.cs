/*
 * Mobile login prompt. The constructor collects its buttons, toggles and text fields, registers
 * the username and password as input fields, wires the click handlers, localizes the labels and,
 * if remember-me was saved, prefills the fields. A login click sends either a session login or a
 * password login and shows a waiter. OnLogin hides the waiter, then on success raises the static
 * OnLoginHandler, saves or clears the remembered credentials and closes, or on failure shows a
 * popup with the server error. The PlayerPrefs keys are shared between the constructor and OnLogin
 * and carry the remembered state.
 */
using System;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

public class LoginMobileDisplay : BUFContainer
{
	#region Delegate
	public delegate void OnLoginSuccess();
	/// <summary>
	/// Static, so listeners outlive any single prompt instance; OnLogin raises it once for each
	/// successful login.
	/// </summary>
	public static event OnLoginSuccess OnLoginHandler;
	#endregion

	#region Constant
	private const string LOCALIZATION_SECTION	= "Login";
	/// <summary>
	/// PlayerPrefs keys; REMEMBER_ME_KEY holds 1 when the user chose to be remembered.
	/// </summary>
	private const string REMEMBER_ME_KEY		= "RememberMe";
	private const string USERNAME_KEY			= "UsernameLogin";
    private const string PASSWORD_KEY			= "PasswordLogin";
    private const string SESSION_KEY			= "SessionLogin";
	#endregion
	
	#region Attributes
	private AnimatedButton btn_ok;
    private AnimatedButton btn_register;
    private AnimatedButton btn_close;
    private AnimatedButton btn_forgotPassword;
    private AnimatedToggle tgl_rememberMe;
    private AnimatedToggle tgl_hidePassword;
    private TextField txt_usernameLabel;
    private TextField txt_username;
    private TextField txt_passwordLabel;
    private TextField txt_password;
    private TextField txt_title;
    private TextField txt_notRegister;
    private TextField txt_signup;
    private TextField txt_rememberMe;
    private TextField txt_hidePassword;
    private MovieClip mc_passwordDots;
	#endregion
	
	#region Constructor
	public LoginMobileDisplay() : base("60-Swf/GameLogin.swf:prompt_Login", false)
	{
		AudioController.Play("OpeningMenu");
		
        btn_ok 				= GetButton("btn_ok");
        btn_ok.setSound("Browsing");
		
        btn_register 		= GetButton("btn_register");
        btn_register.setSound("Browsing");
		
        btn_close 			= GetButton("btn_close");
        btn_close.setSound("Browsing");
		
        btn_forgotPassword	= GetButton("btn_forgotPassword");
        btn_forgotPassword.setSound("Browsing");
		btn_forgotPassword.SetTextColor(Color.black, Color.white, Color.black);
		
        tgl_rememberMe		= GetToggle("tgl_rememberMe");
		tgl_hidePassword	= GetToggle("tgl_hidePassword");
		
        txt_usernameLabel	= GetTXT("mc_usernameLabel.txt_label");
		txt_username		= GetTXT("mc_username.txt_label");
		
        txt_passwordLabel	= GetTXT("mc_passwordLabel.txt_label");
		txt_password		= GetTXT("mc_password.txt_label");
		
        txt_title			= GetTXT("mc_title.txt_label");
		txt_notRegister		= GetTXT("mc_notRegister.txt_label");
		txt_signup			= GetTXT("mc_signup.txt_label");
        
		mc_passwordDots 	= GetMC("mc_passwordDots");
		
		txt_rememberMe		= GetTXT("mc_rememberMe.txt_label");
		txt_hidePassword	= GetTXT("mc_hidePassword.txt_label");
		
        TextFieldUtil.RegisterInputText(txt_username);
        // The password input is tied to the dot clip that masks its characters.
        TextFieldUtil.RegisterPasswordInputText(txt_password, mc_passwordDots);
		
		tgl_hidePassword.display.addEventListener(MouseEvent.CLICK, onHidePassword);
		btn_ok.display.addEventListener(MouseEvent.CLICK, onLoginClick);
		btn_register.display.addEventListener(MouseEvent.CLICK, onRegisterClick);
		btn_close.display.addEventListener(MouseEvent.CLICK, onCloseClick);
		btn_forgotPassword.display.addEventListener(MouseEvent.CLICK, onForgotClick);
		
		btn_forgotPassword.SetTextColor(Color.black, Color.white, Color.white);
		
		InitLabels();
		
		// GetInt returns 0 for a missing key, so a first launch takes the off branch.
		if(PlayerPrefs.GetInt(REMEMBER_ME_KEY) == 1)
		{
			tgl_rememberMe.SetON();
			
			txt_username.text = PlayerPrefs.GetString(USERNAME_KEY);
			txt_password.text = PlayerPrefs.GetString(PASSWORD_KEY);
			
			// The dot clip frame is the password length plus one, capped at the clip's frame
			// count: 5 characters give frame 6, or frame 4 if the clip has only 4 frames.
			int frame = txt_password.text.Length + 1;
			frame = frame > mc_passwordDots.totalFrames ? mc_passwordDots.totalFrames : frame;
			
			mc_passwordDots.gotoAndStop(frame);
		}
		else
		{
			tgl_rememberMe.SetOFF();
		}
		
		AnalyticManager.PageView(AnalyticManager.sectionHome, AnalyticManager.pageLogin, String.Empty);
	}
	#endregion
	
	#region Labels
	private void InitLabels()
	{
        btn_ok.txt_label.text 				= Localization.Localize(LOCALIZATION_SECTION, "btn_ok");
		btn_register.txt_label.text 		= Localization.Localize(LOCALIZATION_SECTION, "btn_register");
		btn_forgotPassword.txt_label.text	= Localization.Localize(LOCALIZATION_SECTION, "mc_forgotPassword");
		
		txt_usernameLabel.text				= Localization.Localize(LOCALIZATION_SECTION, "txt_usernameLabel");
		txt_passwordLabel.text				= Localization.Localize(LOCALIZATION_SECTION, "txt_passwordLabel");
		txt_title.text						= Localization.Localize(LOCALIZATION_SECTION, "mc_title");
		txt_notRegister.text				= Localization.Localize(LOCALIZATION_SECTION, "mc_notRegister");
		txt_signup.text						= Localization.Localize(LOCALIZATION_SECTION, "mc_signup");
		txt_rememberMe.text					= Localization.Localize(LOCALIZATION_SECTION, "mc_rememberMe");
		txt_hidePassword.text				= Localization.Localize(LOCALIZATION_SECTION, "mc_hidePassword");
	}
	#endregion
	
	#region Dispose
	/// <summary>
	/// Both input fields registered in the constructor are unregistered here, after the base
	/// dispose.
	/// </summary>
	public override void Dispose ()
	{
		base.Dispose ();
		
        TextFieldUtil.UnregisterInputText(txt_username);
        TextFieldUtil.UnregisterInputText(txt_password);
	}
	#endregion
	
	#region Buttons
	private void onRegisterClick(CEvent e)
	{
		Singletons.menu.ShowRegister();
		
		Close();
	}
	
	/// <summary>
	/// A session login needs an empty password field, a stored session and the remembered username;
	/// typing a password or changing the name falls back to a password login.
	/// </summary>
	private void onLoginClick(CEvent e)
	{
		// remembered: the session stands for the password, which is not kept
		if(txt_password.text == String.Empty && PlayerPrefs.GetString(SESSION_KEY) != String.Empty && txt_username.text == PlayerPrefs.GetString(USERNAME_KEY))
			Singletons.userManager.LoginSession(txt_username.text, PlayerPrefs.GetString(SESSION_KEY), OnLogin);
		else
			Singletons.userManager.Login(txt_username.text, txt_password.text, OnLogin);
        // The waiter id WaitLogin must match the one OnLogin hides.
        Singletons.waitingManager.ShowWaiter("WaitLogin", WaitingManager.LOADING_TYPE);
	}
	
	private void OnLogin(WebServiceInfo info)
	{
		Singletons.waitingManager.HideWaiter("WaitLogin", WaitingManager.LOADING_TYPE);
		
		if(info.isSuccess)
		{
			// Raised before the prefs are written and the prompt closes.
			OnLoginHandler();
			
			// Remember-me is read from the toggle's state when the login answer arrives, not when
			// the toggle was clicked.
			if(tgl_rememberMe.currentState == "on")
			{
				PlayerPrefs.SetInt(REMEMBER_ME_KEY, 1);
				PlayerPrefs.SetString(USERNAME_KEY, txt_username.text);
				PlayerPrefs.SetString(PASSWORD_KEY, String.Empty);
				PlayerPrefs.SetString(SESSION_KEY, Singletons.userManager.sessionId);
			}
			else
			{
				// Turning remember-me off clears all four keys, so the next launch cannot use a
				// session login.
				PlayerPrefs.SetInt(REMEMBER_ME_KEY, 0);
				PlayerPrefs.SetString(USERNAME_KEY, String.Empty);
				PlayerPrefs.SetString(PASSWORD_KEY, String.Empty);
				PlayerPrefs.SetString(SESSION_KEY, String.Empty);
			}
			
			Close();
		}
		else
		{
			string error = info.error;
			
			// If the error contains a single quote, only the text between the first and second
			// quote is kept, so Error 'bad login' becomes bad login; the result then fills the
			// {error} placeholder.
			if(error.Split('\'').Length > 1)
				error = error.Split('\'')[1];
			
			Singletons.menu.ShowCancelPopup(Localization.Localize(LOCALIZATION_SECTION,"loginFailedTitle"), Localization.Localize(LOCALIZATION_SECTION,"loginFailedContent").Replace("{error}",error));
		}
	}
	
	private void onHidePassword(CEvent e)
	{
		// Only the dot clip's visibility changes; the toggle's own state is not read.
		mc_passwordDots.visible = !mc_passwordDots.visible;
	}
	
	private void onForgotClick(CEvent e)
	{
		AnalyticManager.PageView(AnalyticManager.sectionHome, AnalyticManager.pageForgotPassowrd, String.Empty);
		// Hands the forgotten-password flow to the hosting web page through Unity's JavaScript
		// bridge.
		Application.ExternalCall("ark.LoginWindow.lostPassword", new object());
	}
	
	private void onCloseClick(CEvent e)
	{
		Close();
	}
	#endregion
}
