/// <summary>
/// Forwards each tab request to the upgrade view that Init shows, so Init must run before any Show
/// call.
/// </summary>
public class UpgradeMobile : IUpgrade {
	private UpgradeMobileDisplay display;

	public UpgradeMobile() {
	}

	public void Init() {
		display = (UpgradeMobileDisplay)EView.UPGRADE.Show();
	}

	public void ShowWeaponUpgrade() {
		display.ShowWeaponUpgrade();
	}

	public void ShowWeaponAscension() {
		display.ShowWeaponAscension();
	}

	public void ShowArmorAscension() {
		display.ShowArmorAscension();
	}
}
