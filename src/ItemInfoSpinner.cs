/*
 * Item data for a spinner, holding its Spinner script.
 */
using UnityEngine;

public class ItemInfoSpinner : ItemInfo {

	[NotRenamed]
	public Spinner spinnerScript;
}
