/*
 * Groups shop items as FEED, ITEM or SCENERY; ItemController stores one of these per item under
 * the "Cat" key.
 */
using System;

[Serializable]
public enum ItemCat
{
	DEBUG_ITEMCAT,
	FEED,
	ITEM,
	SCENERY,
	COUNT_NUM_ITEMCAT
}
