/*
 * Enumerates feed kinds; ItemController unlocks NUTS, INSECT, GRAIN, WORM and SMALL_FISH through
 * FeedInventory.feedUnlock when items are bought.
 */
using System;

[Serializable]
public enum InventoryFeed
{
	DEBUG_ACTION,
	BIRD_CAKE,
	BREAD_CRUMB,
	FRUITS,
	NUTS,
	GRAIN,
	WORM,
	INSECT,
	SMALL_FISH,
	COUNT_NUM_BIRDS
}
