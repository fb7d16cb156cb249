/*
 * Wraps one picture slot. The outer clip's frame shows whether the item is equipped. An inner
 * mc_item clip switches between weapon, spinner, armor and warrior pages, each holding a child
 * clip with one frame per item. ShowItem selects the page and then the item.
 */
using pumpkin.display;

public class PictureItem : BUFAsset
{
    public MovieClip mc_item;

    public MovieClip mc_weapon;
    public MovieClip mc_spinner;
    public MovieClip mc_armor;
    public MovieClip mc_beywarrior;

    public PictureItem(MovieClip _display) : base(_display)
    {
        mc_item = _display.getChildByName<MovieClip>("mc_item");

        mc_weapon = mc_item.getChildByName<MovieClip>("mc_weapon");
        mc_spinner = mc_item.getChildByName<MovieClip>("mc_spinner");
        mc_armor = mc_item.getChildByName<MovieClip>("mc_armor");
        mc_beywarrior = mc_item.getChildByName<MovieClip>("mc_beywarrior");
    }

    public void ShowItem(PictureItemType _pageName, string _itemName, bool _equiped = false)
    {
        // Frame 2 shows the equipped look and frame 1 the normal one.
        display.gotoAndStop(_equiped ? 2 : 1);

        // The page frame label is the enum name: PictureItemType.armor goes to the frame labelled
        // armor, and that page's child then moves to the frame labelled with the item name.
        mc_item.gotoAndStop(_pageName.ToString());

        switch (_pageName)
        {
            case PictureItemType.weapon:
                mc_weapon.gotoAndStop(_itemName);
                break;
            case PictureItemType.spinner:
                mc_spinner.gotoAndStop(_itemName);
                break;
            case PictureItemType.armor:
                mc_armor.gotoAndStop(_itemName);
                break;
            case PictureItemType.beywarrior:
                mc_beywarrior.gotoAndStop(_itemName);
                break;
        }
    }

}
