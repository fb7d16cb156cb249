// Also the frame labels of PictureItem.mc_item
public enum PictureItemType {
	weapon,
	spinner,
	armor,
	beywarrior
}
