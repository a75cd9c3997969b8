using System;

/// <summary>
/// Trophy kinds, including species-group trophies and ones for counts. Hirundo_rustica and
/// Apus_pacificus were appended after AllTrophyAchieve. Inserting entries in the middle shifts
/// every later value, which matters wherever these values are stored by number.
/// </summary>
[Serializable]
public enum InventoryTrophy
{
	DEBUG_ACTION,
	Passer_montanus,	//スズメ
	Sturnus_cineraceus,	//ムクドリ
	Passer_and_Sturnus,	//スズメ＆ムクドリ
	Hypsipetes_amaurotis,	//ヒヨドリ
	Poecile,	//シジュウカラ科
	Zosterops_japonicus,	//メジロ
	Troglodytes_troglodytes,	//ミソサザイ
	Motacilla,	//セキレイ科
	BlueBirds,	//ルリビタリス
	Turdus_chrysolaus,	//アカハラ
	Ficedula_narcissina,
	Alauda_arvensis,	//ヒバリ
	Emberiza,	//ホオジロシリーズ
	Pyrrhula_pyrrhula,	//ウソ
	Aegithalos_caudatus,	//エナガ
	Cyanopica_cyanus,	//オナガ
	Sitta_europaea,	//ゴジュウカラ
	Feeding_Party,	//混群
	Regulus_regulus,	//キクイタダキ
	ThreeSingers,	//歌う鳥三兄弟
	Cyanoptila_cyanomelana,	//オオルリ
	Luscinia_akahige,	//コマドリ
	Cettia_diphone,	//ウグイス
	Dendrocopos_kizuki,	//コゲラ
	Dendrocopos_major,	//アカゲラ
	Picus_awokera,	//アオゲラ
	Lanius,	//モズ属
	Lanius_Hunting,	//狩猟生態
	Cuculus_poliocephalus,	//ホトトギス
	Passer_rutilans,	//ニュウナイスズメ
	Pitta_nympha,	//ヤイロチョウ
	Monticola_solitarius,
	Alcedo_atthis,	//カワセミ
	Halcyon_coromando,	//アカショウビン
	Eurystomus_orientalis,	//ブッポウソウ
	Terpsiphone_atrocaudata,	//サンコウチョウ
	Accipiter_gularis,	//ツミ
	Watch1,	//1回観測
	Watch1000,	//1000回観測
	Watch10000,	//10000回観測
	WatchMax,	//観察回数99999回
	OneBirdMax,	//１種類の鳥を99羽捕らえた
	AllBirds,	//すべての鳥を見た
	Trophy20,	//20種の鳥の観察を達成した
	AllTrophyAchieve,	//すべてのトロフィーを獲得した
	Hirundo_rustica,
	Apus_pacificus,
	COUNT_NUM_TROPHIES
}
