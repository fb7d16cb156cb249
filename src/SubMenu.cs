/*
 * Drives a carousel of seven picture slots with two pairs of left and right arrows. The
 * constructor wraps each mc_iconN child in a PictureItem and each arrow clip in an AnimatedButton
 * with the Browsing sound. UpdateSubMenu centres the carousel on one list entry, fills the slots
 * around it, and at the ends of the list locks the arrows and detaches their click listeners. A
 * click on an enabled arrow raises OnPreviousItemHandler or OnNextItemHandler. SubMenu keeps no
 * index of its own; it only raises these events.
 */
using pumpkin.display;
using pumpkin.events;

public class SubMenu : BUFAsset
{

    public delegate void OnPreviousItem();
    public event OnPreviousItem OnPreviousItemHandler;

    public delegate void OnNextItem();
    public event OnNextItem OnNextItemHandler;

    public MovieClip mc_icon0;
    public MovieClip mc_icon1;
    public MovieClip mc_icon2;
    public MovieClip mc_icon3;
    public MovieClip mc_icon4;
    public MovieClip mc_icon5;
    public MovieClip mc_icon6;

    public AnimatedButton btn_rightArrow;
    public AnimatedButton btn_leftArrow;
    public AnimatedButton btn_rightArrowSub;
    public AnimatedButton btn_leftArrowSub;

    /// <summary>
    /// Wrappers in the same order as mc_icon0 to mc_icon6; pictureItem3 shows the current entry.
    /// </summary>
    private PictureItem pictureItem0, pictureItem1, pictureItem2, pictureItem3, pictureItem4, pictureItem5, pictureItem6;

    public SubMenu(MovieClip _display) : base(_display)
    {
        mc_icon0 = _display.getChildByName<MovieClip>("mc_icon0");
        pictureItem0 = new PictureItem(mc_icon0);

        mc_icon1 = _display.getChildByName<MovieClip>("mc_icon1");
        pictureItem1 = new PictureItem(mc_icon1);

        mc_icon2 = _display.getChildByName<MovieClip>("mc_icon2");
        pictureItem2 = new PictureItem(mc_icon2);

        mc_icon3 = _display.getChildByName<MovieClip>("mc_icon3");
        pictureItem3 = new PictureItem(mc_icon3);

        mc_icon4 = _display.getChildByName<MovieClip>("mc_icon4");
        pictureItem4 = new PictureItem(mc_icon4);

        mc_icon5 = _display.getChildByName<MovieClip>("mc_icon5");
        pictureItem5 = new PictureItem(mc_icon5);

        mc_icon6 = _display.getChildByName<MovieClip>("mc_icon6");
        pictureItem6 = new PictureItem(mc_icon6);

        btn_rightArrow = new AnimatedButton(_display.getChildByName<MovieClip>("btn_rightArrow"));
        btn_rightArrow.setSound("Browsing");

        btn_leftArrow = new AnimatedButton(_display.getChildByName<MovieClip>("btn_leftArrow"));
        btn_leftArrow.setSound("Browsing");

        btn_rightArrowSub = new AnimatedButton(_display.getChildByName<MovieClip>("btn_rightArrowSub"));
        btn_rightArrowSub.setSound("Browsing");

        btn_leftArrowSub = new AnimatedButton(_display.getChildByName<MovieClip>("btn_leftArrowSub"));
        btn_leftArrowSub.setSound("Browsing");
    }

    /// <summary>
    /// Slots 0 to 2 show the three entries before currentIndex, slot 3 shows the entry itself, and
    /// slots 4 to 6 show the three after it. A side slot whose index falls outside 0 to maxIndex -
    /// 1 is hidden. listName is indexed up to maxIndex - 1, so maxIndex must not exceed
    /// listName.Length. Example: currentIndex 1 and maxIndex 5 hide slots 0 and 1, fill slots 2 to
    /// 6 with entries 0 to 4, and leave both arrow pairs unlocked.
    /// </summary>
    public void UpdateSubMenu(int currentIndex, int maxIndex, PictureItemType currentPage, string[] listName)
    {
        if (currentIndex - 3 < 0)
        {
            mc_icon0.visible = false;
        }
        else
        {
            mc_icon0.visible = true;
            pictureItem0.ShowItem(currentPage, listName[currentIndex - 3]);
        }

        if (currentIndex - 2 < 0)
        {
            mc_icon1.visible = false;
        }
        else
        {
            mc_icon1.visible = true;
            pictureItem1.ShowItem(currentPage, listName[currentIndex - 2]);
        }

        if (currentIndex - 1 < 0)
        {
            mc_icon2.visible = false;
        }
        else
        {
            mc_icon2.visible = true;
            pictureItem2.ShowItem(currentPage, listName[currentIndex - 1]);
        }

        // At the first entry both left arrows are locked and their click listener removed, so no
        // previous event can fire. Otherwise the listener is attached again.
        if (currentIndex == 0)
        {
            btn_leftArrow.setLocked();
            btn_leftArrowSub.setLocked();
            btn_leftArrow.display.removeEventListener(MouseEvent.CLICK, PreviousItem);
            btn_leftArrowSub.display.removeEventListener(MouseEvent.CLICK, PreviousItem);
        }
        else
        {
            btn_leftArrow.setNormal();
            btn_leftArrowSub.setNormal();
            btn_leftArrow.display.addEventListener(MouseEvent.CLICK, PreviousItem);
            btn_leftArrowSub.display.addEventListener(MouseEvent.CLICK, PreviousItem);
        }

        // This method never changes slot 3's visibility, and the slot is filled only when the list
        // has entries.
        if (listName.Length > 0)
            pictureItem3.ShowItem(currentPage, listName[currentIndex]);

        // Only the exact last index locks the right arrows: with maxIndex 5 they lock at
        // currentIndex 4.
        if (currentIndex == maxIndex - 1)
        {
            btn_rightArrow.setLocked();
            btn_rightArrowSub.setLocked();
            btn_rightArrow.display.removeEventListener(MouseEvent.CLICK, NextItem);
            btn_rightArrowSub.display.removeEventListener(MouseEvent.CLICK, NextItem);
        }
        else
        {
            btn_rightArrow.setNormal();
            btn_rightArrowSub.setNormal();
            btn_rightArrow.display.addEventListener(MouseEvent.CLICK, NextItem);
            btn_rightArrowSub.display.addEventListener(MouseEvent.CLICK, NextItem);
        }

        if (currentIndex + 1 >= maxIndex)
        {
            mc_icon4.visible = false;
        }
        else
        {
            mc_icon4.visible = true;
            pictureItem4.ShowItem(currentPage, listName[currentIndex + 1]);
        }

        if (currentIndex + 2 >= maxIndex)
        {
            mc_icon5.visible = false;
        }
        else
        {
            mc_icon5.visible = true;
            pictureItem5.ShowItem(currentPage, listName[currentIndex + 2]);
        }

        if (currentIndex + 3 >= maxIndex)
        {
            mc_icon6.visible = false;
        }
        else
        {
            mc_icon6.visible = true;
            pictureItem6.ShowItem(currentPage, listName[currentIndex + 3]);
        }

    }

    /// <summary>
    /// The event is raised directly, so a click with no subscriber throws NullReferenceException.
    /// Subscribe before the arrows are enabled.
    /// </summary>
    void PreviousItem(CEvent e)
    {
        OnPreviousItemHandler();
    }

    private void NextItem(CEvent e)
    {
        OnNextItemHandler();
    }
}
