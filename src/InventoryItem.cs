using System;

/// <summary>
/// The order sets array indices; COUNT_NUM_ITEMS must stay last, as it sizes itemInventory.
/// </summary>
[Serializable]
public enum InventoryItem
{
	DEBUG_ACTION,
	BASKET,
	BUTTERFLY_NET,	//捕虫網
	SICKLE,
	TROWEL,		//移植ごて
	POND_WATER,	//生簀
	VAT,	//調理器具
	MICROPHONE,	//マイク
	BUSH,	//茂み
	ROCK,	//岩の巣
	COUNT_NUM_ITEMS
}
