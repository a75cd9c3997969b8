using System;

/// <summary>
/// Birds whose sound cues are tracked.
/// </summary>
[Serializable]
public enum PlayedSE
{
	DEBUG_ACTION,
	Hypsipetes_amaurotis,
	Alauda_arvensis,
	Cyanoptila_cyanomelana,
	Luscinia_akahige,
	Cettia_diphone,
	Lanius,
	Cuculus_poliocephalus,
	Terpsiphone_atrocaudata,
	Troglodytes_troglodytes,
	COUNT_NUM_SE
}
