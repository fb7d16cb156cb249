/*
 * Typed handles for popup screens: each static field holds the display type to build, and Show
 * passes it with any arguments to the prompt manager, which constructs it and stacks it on the
 * PROMPT layer. The fields stay null until Init runs.
 */
using System;

public class EPrompt {
	public static EPrompt		PAUSE;
	public static EPrompt 		OPTIONS;
	public static EPrompt 		INVENTORY;	
	public static EPrompt 		INVENTORY_ARMOR;	
	public static EPrompt 		INVENTORY_SPINNER;	
	public static EPrompt 		INVENTORY_WEAPON;	
	public static EPrompt 		CANCEL_POPUP;
	public static EPrompt 		YES_NO_POPUP;
	public static EPrompt 		TUTORIAL_SPINNER;
	public static EPrompt 		PROMOCODE;
	public static EPrompt 		HOW_TO;
	public static EPrompt 		LOGIN;
	public static EPrompt 		REGISTER;

	/// <summary>
	/// Must have a public parameterless constructor and derive from BUFContainer, or Show returns
	/// null.
	/// </summary>
	private Type type;

	public EPrompt(Type aType) {this.type = aType;}

	public static void Init() {
		PAUSE 				= new EPrompt( typeof(PauseMobileDisplay) );
		OPTIONS 			= new EPrompt( typeof(OptionsMobileDisplay) );
		INVENTORY 			= new EPrompt( typeof(InventoryMobileDisplay) );
		INVENTORY_ARMOR 	= new EPrompt( typeof(InventoryArmorMobileDisplay) );
		INVENTORY_SPINNER	= new EPrompt( typeof(InventorySpinnerMobileDisplay) );
		INVENTORY_WEAPON	= new EPrompt( typeof(InventoryWeaponMobileDisplay) );
		CANCEL_POPUP 		= new EPrompt( typeof(CancelPopupDisplay) );
		YES_NO_POPUP 		= new EPrompt( typeof(YesNoPopupDisplay) );
		TUTORIAL_SPINNER 	= new EPrompt( typeof(TutorialSpinnerMenuMobileDisplay) );
		PROMOCODE 			= new EPrompt( typeof(PromocodeMobileDisplay) );
		HOW_TO 				= new EPrompt( typeof(HowToMobileDisplay) );
		LOGIN 				= new EPrompt( typeof(LoginMobileDisplay) );
		REGISTER 			= new EPrompt( typeof(RegisterMobileDisplay) );
	}

	/// <summary>
	/// Returns the new prompt, or null if construction failed; the arguments reach it through
	/// SetData.
	/// </summary>
	public object Show(params object[] objects) {
		return Singletons.promptManager.ChangeMainView( type, objects );
	}

}
