using System;

/// <summary>
/// The action states that a bird can be in. COUNT_NUM_ACTIONS holds the number of entries.
/// </summary>
[Serializable]
public enum InventoryAction
{
	DEBUG_ACTION,
	Idle,
	Walk,	//歩く
	Run,	//走る
	Eat,	//食事
	Turn,	//振り向く（上を見る）
	Fly,	//上昇
	Glide,	//滑空
	Landing,	//着地
	COUNT_NUM_ACTIONS	//行動総数
}
