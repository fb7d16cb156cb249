/*
 * Typed handles for full-screen views: Show asks the view manager to replace the single current
 * view with a new instance of the stored type. The fields stay null until Init runs.
 */
using System;

public class EView {
	public static EView HUD;
	public static EView UPGRADE;
	public static EView STORE;
	public static EView SHRINE;	
	public static EView START;
	public static EView WARRIOR;
	public static EView LOADING;
	public static EView END;

	private Type type;
	
	public EView(Type aType) {this.type = aType;}

	public static void Init() {
		HUD 		= new EView( typeof(HudMobileDisplay) );
		UPGRADE 	= new EView( typeof(UpgradeMobileDisplay) );
		STORE		= new EView( typeof(StoreMobileDisplay) );
		SHRINE 		= new EView( typeof(ShrineMobileDisplay) );
		START 		= new EView( typeof(StartMobileDisplay) );
		WARRIOR 	= new EView( typeof(WarriorMobileDisplay) );
		LOADING		= new EView( typeof(LoadingMobileDisplay) );
		END 		= new EView( typeof(EndMobileDisplay) );
	}

	/// <summary>
	/// Returns the new view, or null, in which case the previous view stays.
	/// </summary>
	public object Show(params object[] objects) {
		return Singletons.viewManager.ChangeMainView( type, objects );
	}

}
