/*
 * Wraps the large item icon clip by building a PictureItem from its picture child and filling the
 * equipped label with localized text once, at construction.
 */
using pumpkin.display;
using pumpkin.text;

public class UpgradeLargeItemIcon : BUFAsset {

	public PictureItem obj_picture;

	private MovieClip mc_equipedLabel;

	public UpgradeLargeItemIcon(MovieClip _display) : base(_display) {
		obj_picture = new PictureItem((MovieClip) display.getChildByName("obj_picture"));

		mc_equipedLabel = display.getChildByName<MovieClip>("mc_equipedLabel");
		mc_equipedLabel.getChildByName<TextField>("txt_label").text = Localization.Localize("Upgrade", "mc_equipedLabel");
	}
}
