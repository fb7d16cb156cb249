/*
 * Runs the mobile redeem-code prompt: the player types a code, Redeem sends it to the redeem-code
 * manager, and the response callback fills the description text. A successful code beginning with
 * 55 or 66 adds a rift key to the inventory and offers a yes/no popup whose Yes loads Level_Bonus.
 * Other successful codes turn the description into a clickable link to a locale-specific page. The
 * input field is registered with TextFieldUtil at construction and unregistered in Dispose.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using pumpkin.swf;

public class PromocodeMobileDisplay : BUFContainer
{
		const string LOCALIZATION_SECTION = "Promocode";

		AnimatedButton btn_close {get; set;}
		AnimatedButton btn_redeemCode {get; set;}
		AnimatedButton btn_whereBuy {get; set;}

		TextField txt_inputField {get; set;}

		/// <summary>
		/// The code text is captured when Redeem is pressed, so the response handler checks the
		/// code that was actually sent, even if the field has changed since.
		/// </summary>
		bool _isIngame;
		string _redeemedCode;

		public PromocodeMobileDisplay() : base("60-Swf/GameLogin.swf:prompt_RedeemCode", false)
		{
			AudioController.Play("OpeningMenu");
				btn_close = GetButton("btn_close");
				btn_close.setSound("Browsing");

				btn_redeemCode = GetButton("btn_redeemCode");
				btn_redeemCode.setSound("Browsing");

				btn_whereBuy = GetButton("btn_whereBuy");
				btn_whereBuy.setSound("Browsing");

				txt_inputField = GetTXT("mc_inputField.txt_label");

				txt_inputField.addEventListener(FocusEvent.FOCUS_IN, onFocusPromocodeText);

				TextFieldUtil.RegisterInputText(txt_inputField);

				InitButtons();
				InitLabels();
				
				AnalyticManager.PageView(
				  	AnalyticManager.sectionHome,
				  	AnalyticManager.pageRedeemCode,
				  	string.Empty);
		}

		/// <summary>
		/// Unsubscribes itself, so it runs at most once per prompt.
		/// </summary>
		void onFocusPromocodeText(CEvent _event) {
			txt_inputField.removeEventListener(FocusEvent.FOCUS_IN, onFocusPromocodeText);
		}

		void InitButtons ()
		{
				btn_redeemCode.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_redeemCode");
				btn_whereBuy.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_whereBuy");

				btn_close.display.addEventListener(MouseEvent.CLICK, OnClose);
				btn_redeemCode.display.addEventListener(MouseEvent.CLICK, onRedeem);
				btn_whereBuy.display.addEventListener(MouseEvent.CLICK, onWhereToBuy);

				btn_redeemCode.SetTextColor(Color.black, Color.black, Color.black);
				btn_whereBuy.SetTextColor(Color.white, Color.black, Color.black);

		}

		/// <summary>
		/// Pairs with RegisterInputText in the constructor; the unregister happens after base
		/// disposal.
		/// </summary>
		public override void Dispose ()
		{
				base.Dispose ();
				TextFieldUtil.UnregisterInputText(txt_inputField);
		}

		void InitLabels()
		{
				GetTXT("mc_title.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_title");
				// The input field starts with the localized enter_text prompt, and the description
				// stays empty until a response arrives.
				txt_inputField.text = Localization.Localize(LOCALIZATION_SECTION, "enter_text");
				GetTXT("mc_description.txt_label").text = string.Empty;
		}

		void OnClose(CEvent e)
		{
				Close();
		}

		void onRedeem(CEvent e)
		{
				_redeemedCode = txt_inputField.text;
				Singletons.redeemCodeManager.RedeemCode(_redeemedCode, onRedeemResponse);
		}

		/// <summary>
		/// Removes its own listener first, so one click opens one page. Locale example: "fr-ca"
		/// becomes "/fr-CA", a single part "fr" becomes "/fr", and en-us leaves the {locale}
		/// placeholder empty.
		/// </summary>
		void onBeylocker(CEvent _event) {
				GetMC("mc_description").removeEventListener(MouseEvent.CLICK, onBeylocker);

				string locale = string.Empty;
		if (Singletons.gameManager.currentLocal != "en-us")
		{
			string[] strings = Singletons.gameManager.currentLocal.Split('-');
			if (strings.Length == 2)
				locale = "/" + strings[0] + "-" + strings[1].ToUpper();
			else
				locale = "/" + strings[0];
		}
				
		string completeUrl = Singletons.gameManager.beylockerURL.Replace("{locale}", locale);

				Application.OpenURL(completeUrl);
		}

		void onRedeemResponse(RedeemCodeResponse response)
		{
				if (response.success)
				{
					// Only the first two characters decide the branch, e.g. "55ABC" takes the rift
					// key path.
					string currentCode = _redeemedCode.Substring(0, 2);
					if (currentCode == "55" || currentCode == "66")
					{
						AnalyticManager.Interaction(
                            AnalyticManager.linkidRiftKeyUnlocked,
							AnalyticManager.sectionGame,
							string.Empty);
						(GetTXT("mc_description.txt_label") as TextField).text = Localization.Localize(LOCALIZATION_SECTION, "redeem_success");
						Singletons.inventory.AddSecretKey(response.riftKey);
						// The strings "OnYes" and "OnNo" name the public methods below and are
						// passed together with this instance, so those methods must keep their
						// names.
						Singletons.menu.ShowYesNoPopup(Localization.Localize("RiftLevel", "RiftKeyAreYouSureTitle"),
															   Localization.Localize("RiftLevel", "RiftKeyAreYouSure"),
															   "OnYes",
															   "OnNo",
															   this);
					}
					else
					{
						(GetTXT("mc_description.txt_label") as TextField).text = Localization.Localize(LOCALIZATION_SECTION, "redeem_success_oldCode");
						// Other successful codes make the description a link handled by
						// onBeylocker.
						GetMC("mc_description").addEventListener(MouseEvent.CLICK, onBeylocker);
					}
				}
				else if (!response.success && response.error.errorCode == "HAM050")
				{
						(GetTXT("mc_description.txt_label") as TextField).text = Localization.Localize(LOCALIZATION_SECTION, "redeem_failure_used");
				}
				else
				{
						(GetTXT("mc_description.txt_label") as TextField).text = Localization.Localize(LOCALIZATION_SECTION, "redeem_failure_invalid");
				}
		}


		public void OnYes()
		{
				Singletons.levelManager.LoadLevelString("Level_Bonus");
				Close();
		}

		public void OnNo()
		{
				Close();
		}

		void onWhereToBuy(CEvent e)
		{
				Application.OpenURL(Singletons.redeemCodeManager.whereToBuyUrl);
		}
}
