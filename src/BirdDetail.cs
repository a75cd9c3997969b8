/*
 * Builds a lookup of bird descriptions in one language and hands out one bird's entry at a time by
 * a string key such as "Passer_montanus_C". On Start, the component takes the GameController on
 * its own GameObject and reads a language number from it. It then fills the shared exps table
 * through exactly one of two filler methods: 0 selects the Japanese texts and any other value
 * selects the English ones. Each stored value is a Hash holding "Name", "Sci" and "Exp", and
 * Detail returns that Hash for a key. The table is filled once and only read after that, so a
 * Detail call made before Start finds no entries.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BirdDetail : MonoBehaviour
{
	/// <summary>
	/// State shared by both filler methods and by Detail: it maps each bird key to its Hash of
	/// display texts. It starts empty in the constructor, is only ever added to, and is never
	/// cleared, so after Start it holds exactly one language's entries. A Hashtable keeps no
	/// insertion order, so the order of the Add calls below has no bearing on how the table
	/// enumerates.
	/// </summary>
	private Hashtable exps;

	/// <summary>
	/// Assigned in Start from the same GameObject. SetExp reads the language choice through this
	/// field, so calling SetExp before Start has assigned it dereferences null.
	/// </summary>
	private GameController gc;

	/// <summary>
	/// Because the table is created here rather than in Start, exps is never null when Detail runs.
	/// Until SetExp fills it, it simply has no entries.
	/// </summary>
	public BirdDetail()
	{
		exps = new Hashtable();
	}

    /// <summary>
    /// The order of the two steps matters: gc must be set before SetExp calls gc.getLanguage(). If
    /// the GameObject has no GameController, GetComponent yields null and SetExp throws a
    /// NullReferenceException, which leaves the table empty. A subclass that overrides Start has to
    /// call SetExp itself, or every Detail call finds nothing.
    /// </summary>
    public virtual void Start()
    {
        gc = (GameController)gameObject.GetComponent(typeof(GameController));
        SetExp();
    }

    /// <summary>
    /// The body is empty, so nothing here rereads the language. A change of language after Start
    /// leaves this component's table in the language chosen at startup.
    /// </summary>
    public virtual void Update()
    {
    }

	/// <summary>
	/// Looks the key up directly, using the default Hashtable comparer, which does ordinal,
	/// case-sensitive string matching. "Passer_Montanus_C" therefore finds nothing. A found key
	/// yields the Hash added by the filler, which callers index with "Name", "Sci" or "Exp". For
	/// example, after an English fill, Detail("Hypsipetes_amaurotis_C") returns a table whose
	/// "Name" is "Brown-eared Bulbul" and whose "Sci" is "Hypsipetes amaurotis".
	/// </summary>
	public virtual Hashtable Detail(string bird)
	{
		// The Hashtable indexer returns object, and null for a key that is absent; it throws
		// ArgumentNullException when bird itself is null. Coerce turns the stored object back into
		// a Hashtable for the return type.
		return (Hashtable)RuntimeServices.Coerce(exps[bird], typeof(Hashtable));
	}

	/// <summary>
	/// Chooses one filler from the language number. 0 gives the Japanese table; every other value,
	/// negatives included, falls through to English. Calling this a second time on the same
	/// instance throws ArgumentException at the first Add, because Hashtable.Add rejects a key that
	/// is already present and exps is never cleared in between.
	/// </summary>
	public virtual void SetExp()
	{
		if (gc.getLanguage() == 0)
		{
			SetExp_JP();
		}
		else
		{
			SetExp_EN();
		}
	}

	/// <summary>
	/// Adds one Hash per bird, with Japanese Name and Exp texts and Latin Sci strings. SetExp_EN
	/// adds every key added here, in the same order, so a key that Detail finds in one language is
	/// also found in the other. A key added to only one filler would be missing whenever the other
	/// language is active.
	/// </summary>
	private void SetExp_JP()
	{
		// Each value is a Boo Hash built with a collection initializer that holds exactly the keys
		// "Name", "Sci" and "Exp". Callers of Detail index those three strings, so a misspelled
		// key here does not fail during the fill; it shows up only when the text is read.
		exps.Add("Passer_montanus_C", new Hash
			{
				{ "Name", "スズメ" },
				{ "Sci", "Passer montanus" },
				{ "Exp", "もっとも身近な小鳥。モフモフ。" }
			});
		// The keys follow one pattern: the Latin name with underscores in place of spaces, then a
		// suffix. This _M key's Name ends in （オス）, the _F key that follows ends in （メス）, and the
		// English filler uses (M) and (F) for the same two keys.
		exps.Add("Passer_rutilans_M", new Hash
			{
				{ "Name", "ニュウナイスズメ（オス）" },
				{ "Sci", "Passer rutilans" },
				{ "Exp", "山里にいるちょっと小さなスズメ。遠目では見分けがつきにくい。" }
			});
		exps.Add("Passer_rutilans_F", new Hash
			{
				{ "Name", "ニュウナイスズメ（メス）" },
				{ "Sci", "Passer rutilans" },
				{ "Exp", "山里にいるちょっと小さなスズメ。オスにはない白いまゆ毛がポイント。" }
			});
        // The male and female Sturnus entries repeat the same opening sentences as separate
        // literals. Editing that shared wording means changing both Add calls, because nothing
        // links them.
        exps.Add("Sturnus_cineraceus_M", new Hash {
            { "Name", "ムクドリ（オス）" },
            { "Sci", "Sturnus cineraceus" },
            { "Exp", "街中の並木に大量発生中。スズメとは仲が良いらしい。" }
        });
        exps.Add("Sturnus_cineraceus_F", new Hash {
            { "Name", "ムクドリ（メス）" },
            { "Sci", "Sturnus cineraceus" },
            { "Exp", "街中の並木に大量発生中。スズメとは仲が良いらしい。メスはオスより茶色い。" }
        });
        // For _C keys like this one, the Name carries no sex marker in either language.
        exps.Add("Hypsipetes_amaurotis_C", new Hash {
            { "Name", "ヒヨドリ" },
            { "Sci", "Hypsipetes amaurotis" },
            { "Exp", "ヒーヨヒーヨ鳴くよ。よく見かける鳥だけど日本以外にはあまりいない。" }
        });
        exps.Add("Parus_minor_M", new Hash {
            { "Name", "シジュウカラ（オス）" },
            { "Sci", "Parus minor" },
            { "Exp", "庭の巣箱にもよくやってくる長いネクタイをした小鳥。オスは太いネクタイをしているよ。" }
        });
        exps.Add("Parus_minor_F", new Hash {
            { "Name", "シジュウカラ（メス）" },
            { "Sci", "Parus minor" },
            { "Exp", "庭の巣箱にもよくやってくる長いネクタイをした小鳥。メスのネクタイはちょっと細め。" }
        });

        // Blank lines between groups of Add calls only group the source. The table keeps no order,
        // so this grouping does not carry into anything read back from exps.
        exps.Add("Poecile_montanus_C", new Hash
        {
            { "Name", "コガラ" },
            { "Sci", "Poecile montanus" },
            { "Exp", "森の中に住む小さめのカラの仲間。短いネクタイをしているぞ。" }
        });
        exps.Add("Poecile_varius_varius_C", new Hash
        {
            { "Name", "ヤマガラ" },
            { "Sci", "Poecile varius varius" },
            { "Exp", "人懐っこいカラフルなカラの仲間。昔はペットとして芸を覚えさせることもあった。" }
        });
        // This key has three Latin words before the suffix, and Sci keeps all three. Dropping "_C"
        // and turning the underscores into spaces gives "Poecile varius owstoni", which matches
        // Sci.
        exps.Add("Poecile_varius_owstoni_C", new Hash
        {
            { "Name", "オーストンヤマガラ" },
            { "Sci", "Poecile varius owstoni" },
            { "Exp", "伊豆諸島にいるヤマガラの亜種。赤い。" }
        });


        exps.Add("Zosterops_japonicus_C", new Hash
        {
            { "Name", "メジロ" },
            { "Sci", "Zosterops japonicus" },
            { "Exp", "ウグイス色のイメージのせいでウグイスによく間違われてしまう。目のまわりが白いぞ。" }
        });
        exps.Add("Troglodytes_troglodytes_C", new Hash
        {
            { "Name", "ミソサザイ" },
            { "Sci", "Troglodytes troglodytes" },
            { "Exp", "日本でもっとも小さな鳥の一つ。でも鳴き声はとても大きい。『鳥の王様』と呼ばれることもあるよ。" }
        });
        // Both Motacilla_cinerea entries carry word-for-word identical Exp text, so Detail output
        // for the male and female keys differs only in Name.
        exps.Add("Motacilla_cinerea_M", new Hash
        {
            { "Name", "キセキレイ（オス）" },
            { "Sci", "Motacilla cinerea" },
            { "Exp", "山あいの水辺で見かける黄色が鮮やかなセキレイだ。" }
        });
        exps.Add("Motacilla_cinerea_F", new Hash
        {
            { "Name", "キセキレイ（メス）" },
            { "Sci", "Motacilla cinerea" },
            { "Exp", "山あいの水辺で見かける黄色が鮮やかなセキレイだ。" }
        });
        // The subspecies word appears both in the key and in Sci, so these entries keep the
        // key-to-Sci pattern with three Latin words.
        exps.Add("Motacilla_alba_lugens_M", new Hash
        {
            { "Name", "ハクセキレイ（オス）" },
            { "Sci", "Motacilla alba lugens" },
            { "Exp", "ただいま日本中に勢力拡大中。街中でも良く見かける。" }
        });
        exps.Add("Motacilla_alba_lugens_F", new Hash
        {
            { "Name", "ハクセキレイ（メス）" },
            { "Sci", "Motacilla alba lugens" },
            { "Exp", "ただいま日本中に勢力拡大中。街中でも良く見かける。" }
        });
        exps.Add("Motacilla_alba_leucopsis_M", new Hash
        {
            { "Name", "ホオジロハクセキレイ（オス）" },
            { "Sci", "Motacilla alba leucopsis" },
            { "Exp", "顔の白いハクセキレイの亜種。ずいぶんと印象が違う。" }
        });
        exps.Add("Motacilla_alba_leucopsis_F", new Hash
        {
            { "Name", "ホオジロハクセキレイ（メス）" },
            { "Sci", "Motacilla alba leucopsis" },
            { "Exp", "顔の白いハクセキレイの亜種。ずいぶんと印象が違う。" }
        });
        // Keys must be unique within one filler. A second "Motacilla_grandis_C" Add would throw
        // ArgumentException during Start, leaving the entries added up to that point in the table
        // and skipping all later ones.
        exps.Add("Motacilla_grandis_C", new Hash
        {
            { "Name", "セグロセキレイ" },
            { "Sci", "Motacilla grandis" },
            { "Exp", "このところハクセキレイにおされ気味。飛び立つときのコントラストが目を引く。水辺に多い日本の鳥。" }
        });

        // Male and female entries sit next to each other, but each is an independent key. A lookup
        // for the bare species name without a suffix finds nothing.
        exps.Add("Ficedula_narcissina_M", new Hash
        {
            { "Name", "キビタキ（オス）" },
            { "Sci", "Ficedula narcissina" },
            { "Exp", "きれいな黄色と黒がとてもよく目立つ。フライングキャッチが得意。" }
        });
        exps.Add("Ficedula_narcissina_F", new Hash
        {
            { "Name", "キビタキ（メス）" },
            { "Sci", "Ficedula narcissina" },
            { "Exp", "オスに比べるととても地味。フライングキャッチが得意。" }
        });

        exps.Add("Turdus_chrysolaus_M", new Hash
        {
            { "Name", "アカハラ（オス）" },
            { "Sci", "Turdus chrysolaus" },
            { "Exp", "うす暗ーいところが大好き。オスの顔はちょっと黒い。" }
        });
        exps.Add("Turdus_chrysolaus_F", new Hash
        {
            { "Name", "アカハラ（メス）" },
            { "Sci", "Turdus chrysolaus" },
            { "Exp", "うす暗ーいところが大好き。オスよりちょっとだけ赤が薄い。" }
        });
        // Like every Exp here, this one is a single literal with no line breaks, so any line
        // wrapping happens wherever the text is displayed.
        exps.Add("Luscinia_akahige_M", new Hash
        {
            { "Name", "コマドリ（オス）" },
            { "Sci", "Luscinia akahige" },
            { "Exp", "オレンジ色の顔が鮮やかな小鳥。馬のいななきのような声でさえずるぞ。コマドリのコマは、馬って意味なんだ。" }
        });
        exps.Add("Luscinia_akahige_F", new Hash
        {
            { "Name", "コマドリ（メス）" },
            { "Sci", "Luscinia akahige" },
            { "Exp", "色はオスよりぼんやりしているけど、きれいな声でさえずっちゃうぞ。とっても働き者。" }
        });
        exps.Add("Tarsiger_cyanurus_M", new Hash
        {
            { "Name", "ルリビタキ（オス）" },
            { "Sci", "Tarsiger cyanurus" },
            { "Exp", "白いまゆ毛がキリッ。青・白・オレンジがとても映える。" }
        });
        exps.Add("Tarsiger_cyanurus_F", new Hash
        {
            { "Name", "ルリビタキ（メス）" },
            { "Sci", "Tarsiger cyanurus" },
            { "Exp", "メスはしっぽだけに青みがあるよ。" }
        });
        exps.Add("Luscinia_cyane_M", new Hash
        {
            { "Name", "コルリ（オス）" },
            { "Sci", "Luscinia cyane" },
            { "Exp", "青色がとってもきれい。なかなかお目にかかれないぞ。" }
        });
        exps.Add("Luscinia_cyane_F", new Hash
        {
            { "Name", "コルリ（メス）" },
            { "Sci", "Luscinia cyane" },
            { "Exp", "しっぽがほんのり青いけど、オスに比べてパッとしない。" }
        });
        exps.Add("Cyanoptila_cyanomelana_M", new Hash
        {
            { "Name", "オオルリ（オス）" },
            { "Sci", "Cyanoptila cyanomelana" },
            { "Exp", "色もきれいだけど鳴き声も美しいよ。日本三鳴鳥の一つ。" }
        });
        exps.Add("Cyanoptila_cyanomelana_F", new Hash
        {
            { "Name", "オオルリ（メス）" },
            { "Sci", "Cyanoptila cyanomelana" },
            { "Exp", "メスは地味だけど、しっぽに赤みがある。メスもさえずることがあるよ。" }
        });

        // A single _C entry between paired groups. Whether a species has one entry or an _M/_F
        // pair depends only on which Add calls appear here, and the English filler has the same
        // split.
        exps.Add("Alauda_arvensis_C", new Hash
        {
            { "Name", "ヒバリ" },
            { "Sci", "Alauda arvensis" },
            { "Exp", "ピーチクパーと鳴きながら、とても高いところまで上昇するぞ。" }
        });

        exps.Add("Emberiza_fucata_M", new Hash
        {
            { "Name", "ホオアカ（オス）" },
            { "Sci", "Emberiza fucata" },
            { "Exp", "ほっぺが赤いからホオアカ。歌舞伎役者のような顔の模様をしている。" }
        });
        exps.Add("Emberiza_fucata_F", new Hash
        {
            { "Name", "ホオアカ（メス）" },
            { "Sci", "Emberiza fucata" },
            { "Exp", "ほっぺが赤いからホオアカ。顔の模様はオスほどはっきりしない。" }
        });
        exps.Add("Emberiza_cioides_M", new Hash
        {
            { "Name", "ホオジロ（オス）" },
            { "Sci", "Emberiza cioides" },
            { "Exp", "ほっぺが白いからホオジロ。オスは目の周りが黒い。" }
        });
        exps.Add("Emberiza_cioides_F", new Hash
        {
            { "Name", "ホオジロ（メス）" },
            { "Sci", "Emberiza cioides" },
            { "Exp", "ほっぺが白いからホオジロ。メスは目の周りがこげ茶色をしている。" }
        });
        // The key ends in "griseiventris", but Sci holds only "Pyrrhula pyrrhula", unlike the
        // cassinii entries below it. The key-to-Sci pattern does not hold here, so code that needs
        // the Latin name has to read "Sci" rather than rebuild it from the key.
        exps.Add("Pyrrhula_pyrrhula_griseiventris_M", new Hash
        {
            { "Name", "ウソ（オス）" },
            { "Sci", "Pyrrhula pyrrhula" },
            { "Exp", "名前でちょっと損をしている赤いノドが美しい鳥。鳴き声は口笛のよう。" }
        });
        exps.Add("Pyrrhula_pyrrhula_griseiventris_F", new Hash
        {
            { "Name", "ウソ（メス）" },
            { "Sci", "Pyrrhula pyrrhula" },
            { "Exp", "ウソはダーウィンで有名なフィンチの仲間だ。鳴き声は口笛のよう。" }
        });
        // Here Sci does include the subspecies, so the male and female cassinii keys map to
        // "Pyrrhula pyrrhula cassinii" in both languages.
        exps.Add("Pyrrhula_pyrrhula_cassinii_M", new Hash
        {
            { "Name", "ベニバラウソ（オス）" },
            { "Sci", "Pyrrhula pyrrhula cassinii" },
            { "Exp", "お腹が真っ赤なウソの亜種。オスもメスも、しっぽの裏には白い部分があるぞ。" }
        });
        exps.Add("Pyrrhula_pyrrhula_cassinii_F", new Hash
        {
            { "Name", "ベニバラウソ（メス）" },
            { "Sci", "Pyrrhula pyrrhula cassinii" },
            { "Exp", "しっぽの裏の白い部分があればベニバラウソのメスだ。分かりにくい。" }
        });
        // This entry and the ones below use a different brace layout for the initializer. The
        // resulting Hash has the same three keys as the others.
        exps.Add("Aegithalos_caudatus_C", new Hash {
            { "Name", "エナガ" },
            { "Sci", "Aegithalos caudatus" },
            { "Exp", "体はちっちゃいけれどしっぽがとても長い、わたぼうしみたいなフワフワの小鳥。とっても身軽。" }
        });
        exps.Add("Cyanopica_cyanus_C", new Hash {
            { "Name", "オナガ" },
            { "Sci", "Cyanopica cyanus" },
            { "Exp", "しっぽがとても長いカラスの仲間。見た目は優雅だけど鳴き声はやっぱりカラス？西日本にはいなくなってしまった。" }
        });
        exps.Add("Sitta_europaea_C", new Hash
        {
            { "Name", "ゴジュウカラ" },
            { "Sci", "Sitta europaea" },
            { "Exp", "木の幹を逆さまに歩くことができる変わった鳥。名前のわりにシジュウカラとは似ていないような。" }
        });
        exps.Add("Regulus_regulus_M", new Hash
        {
            { "Name", "キクイタダキ（オス）" },
            { "Sci", "Regulus regulus" },
            { "Exp", "日本で一番小さな鳥。オスの頭には、良く見ると赤い羽毛があるぞ。" }
        });
        exps.Add("Regulus_regulus_F", new Hash
        {
            { "Name", "キクイタダキ（メス）" },
            { "Sci", "Regulus regulus" },
            { "Exp", "日本で一番小さな鳥。頭に菊を戴（いただ）いているみたいだからこの名前がついたぞ。" }
        });
        exps.Add("Dendrocopos_kizuki_M", new Hash {
            { "Name", "コゲラ（オス）" },
            { "Sci", "Dendrocopos kizuki" },
            { "Exp", "日本で一番小さなキツツキ。オスの頭は角ばって見えるぞ。" }
        });
        exps.Add("Dendrocopos_kizuki_F", new Hash {
            { "Name", "コゲラ（メス）" },
            { "Sci", "Dendrocopos kizuki" },
            { "Exp", "日本で一番小さなキツツキ。メスには頭の赤い羽毛がない。" }
        });
        exps.Add("Dendrocopos_major_M", new Hash {
            { "Name", "アカゲラ（オス）" },
            { "Sci", "Dendrocopos major" },
            { "Exp", "おしりの赤いキツツキの仲間。オスの後頭部には赤い羽毛がある。" }
        });
        exps.Add("Dendrocopos_major_F", new Hash {
            { "Name", "アカゲラ（メス）" },
            { "Sci", "Dendrocopos major" },
            { "Exp", "おしりの赤いキツツキの仲間。メスには頭の赤い羽毛がない。" }
        });
        exps.Add("Picus_awokera_M", new Hash {
            { "Name", "アオゲラ（オス）" },
            { "Sci", "Picus awokera" },
            { "Exp", "日本にしかいないキツツキの仲間。オスは額から後頭部まで赤い。" }
        });
        exps.Add("Picus_awokera_F", new Hash {
            { "Name", "アオゲラ（メス）" },
            { "Sci", "Picus awokera" },
            { "Exp", "日本にしかいないキツツキの仲間。メスは後頭部にだけ赤い羽毛がある。" }
        });

        // This entry is a _C key, while the Lanius and Monticola entries after it come in _M/_F
        // pairs.
        exps.Add("Cettia_diphone_C", new Hash
        {
            { "Name", "ウグイス" },
            { "Sci", "Cettia diphone" },
            { "Exp", "ウグイスなのに『うぐいす色』をしていない。春の鳥のイメージがあるけど、実は一年中いる。" }
        });
        exps.Add("Lanius_bucephalus_M", new Hash {
            { "Name", "モズ（オス）" },
            { "Sci", "Lanius bucephalus" },
            { "Exp", "小鳥をおそって食べることもあるぞ。長いしっぽをクルクルと回すクセがある。" }
        });
        exps.Add("Lanius_bucephalus_F", new Hash {
            { "Name", "モズ（メス）" },
            { "Sci", "Lanius bucephalus" },
            { "Exp", "モズは漢字で百舌鳥と書くだけに、他の鳥の鳴きまねをすることもあるんだ。" }
        });
        exps.Add("Lanius_cristatus_M", new Hash {
            { "Name", "アカモズ（オス）" },
            { "Sci", "Lanius cristatus" },
            { "Exp", "暖かくなると日本にやってくる珍しいモズの仲間。色以外はモズとそっくり。" }
        });
        exps.Add("Lanius_cristatus_F", new Hash {
            { "Name", "アカモズ（メス）" },
            { "Sci", "Lanius cristatus" },
            { "Exp", "メスはちょっとだけ淡い色をしている。脇腹にさざ波のような模様のあるメスもいるぞ。" }
        });
        exps.Add("Monticola_solitarius_M", new Hash {
            { "Name", "イソヒヨドリ（オス）" },
            { "Sci", "Monticola solitarius" },
            { "Exp", "独特な配色ですぐ見分けがつく。こんな名前だけど、ヒヨドリとはまったく別の種。" }
        });
        exps.Add("Monticola_solitarius_F", new Hash {
            { "Name", "イソヒヨドリ（メス）" },
            { "Sci", "Monticola solitarius" },
            { "Exp", "オスに比べてインパクトに欠ける？さざ波のような模様が特徴的。" }
        });
        exps.Add("Cuculus_poliocephalus_C", new Hash {
            { "Name", "ホトトギス" },
            { "Sci", "Cuculus poliocephalus" },
            { "Exp", "名前だけは有名？他の鳥の巣に托卵（たくらん）するカッコウの仲間だ。体の模様はタカに似せているらしい。" }
        });
        // This is the only key with an _R suffix, and its Name marks a female colour form. Key
        // suffixes in this table therefore take four values: _M, _F, _C and _R. The matching _C
        // entry above shares its Sci string.
        exps.Add("Cuculus_poliocephalus_R", new Hash {
            { "Name", "ホトトギス（メス）赤色型" },
            { "Sci", "Cuculus poliocephalus" },
            { "Exp", "ホトトギスには、たまーに赤い色をしたメスがいるぞ。" }
        });
        exps.Add("Pitta_nympha_C", new Hash {
            { "Name", "ヤイロチョウ" },
            { "Sci", "Pitta nympha" },
            { "Exp", "南国テイストいっぱいの珍しい夏鳥。暖かい地域にやってくるぞ。" }
        });
        // The male and female Alcedo entries share Sci but have separate Exp texts, so Detail
        // returns different descriptions for the two keys.
        exps.Add("Alcedo_atthis_M", new Hash {
            { "Name", "カワセミ（オス）" },
            { "Sci", "Alcedo atthis" },
            { "Exp", "街中の水辺にも意外といる？コバルトブルーの輝く背中。オスはメスより少しだけ鮮やか。" }
        });
        exps.Add("Alcedo_atthis_F", new Hash {
            { "Name", "カワセミ（メス）" },
            { "Sci", "Alcedo atthis" },
            { "Exp", "メスは下のクチバシが赤いんだ。オスよりくすんだ色をしているぞ。" }
        });
        exps.Add("Halcyon_coromando_C", new Hash {
            { "Name", "アカショウビン" },
            { "Sci", "Halcyon coromando" },
            { "Exp", "森の中に住むカワセミの仲間。真っ赤な体はまさに火の鳥。" }
        });
        exps.Add("Eurystomus_orientalis_C", new Hash
        {
            { "Name", "ブッポウソウ" },
            { "Sci", "Eurystomus orientalis" },
            { "Exp", "「仏法僧（ブッポウソウ）」って鳴くありがたい鳥と思われていた。本当は、コノハズクの鳴き声なのは秘密。" }
        });
        exps.Add("Terpsiphone_atrocaudata_M", new Hash {
            { "Name", "サンコウチョウ（オス）" },
            { "Sci", "Terpsiphone atrocaudata" },
            { "Exp", "さえずりが「月・日・星・ホイホイホイ」と聞こえるバードウォッチャー憧れの鳥。" }
        });
        exps.Add("Terpsiphone_atrocaudata_F", new Hash {
            { "Name", "サンコウチョウ（メス）" },
            { "Sci", "Terpsiphone atrocaudata" },
            { "Exp", "メスには長いしっぽがないけれど、オスのようにさえずることがあるよ。" }
        });
        exps.Add("Accipiter_gularis_M", new Hash {
            { "Name", "ツミ（オス）" },
            { "Sci", "Accipiter gularis" },
            { "Exp", "ハトより小さい日本で最小のタカ。小さくてもやっぱり猛禽、小動物をおそって食べるぞ。" }
        });
        exps.Add("Accipiter_gularis_F", new Hash {
            { "Name", "ツミ（メス）" },
            { "Sci", "Accipiter gularis" },
            { "Exp", "他のタカの仲間と同じで、メスはオスより少し大きい。ホトトギスに模様をマネされた？" }
        });
        exps.Add("Hirundo_rustica_C", new Hash
        {
            { "Name", "ツバメ" },
            { "Sci", "Hirundo rustica" },
            { "Exp", "飛ぶのはとっても得意だけど、歩くのはすごく苦手。軒先に巣を作ると縁起が良いとか。" }
        });
        // This is the last Add. When it returns, the Japanese table is complete and stays that way
        // for the component's lifetime, since nothing later clears or refills exps.
        exps.Add("Apus_pacificus_C", new Hash
        {
            { "Name", "アマツバメ" },
            { "Sci", "Apus pacificus" },
            { "Exp", "地面から飛び立てないから飛びながら寝ちゃう不思議ちゃん。でも飛行速度は鳥類最速を争うぞ。ツバメとはまったく別の仲間。" }
        });
	}

	/// <summary>
	/// Mirrors SetExp_JP key for key, with English Name and Exp texts. The Name suffixes (M) and
	/// (F) take the place of （オス） and （メス）, and _C entries carry neither marker.
	/// </summary>
	private void SetExp_EN()
	{
        // Each \" inside these literals puts a literal double quote into the stored text, so the
        // displayed Exp shows the quoted words with quotation marks.
        exps.Add("Passer_montanus_C", new Hash {
            { "Name", "Eurasian Tree Sparrow" },
            { "Sci", "Passer montanus" },
            { "Exp", "In Japan, \"sparrow\"(suzume) means this species, and it's one of the most familiar bird. Fluffy." }
        });
        exps.Add("Passer_rutilans_M", new Hash {
            { "Name", "Russet Sparrow (M)" },
            { "Sci", "Passer rutilans" },
            { "Exp", "Slightly smaller than the Tree Sparrow. We can find it in forest area. Sometimes it joins flock of Tree Sparrow." }
        });
        exps.Add("Passer_rutilans_F", new Hash {
            { "Name", "Russet Sparrow (F)" },
            { "Sci", "Passer rutilans" },
            { "Exp", "Slightly smaller than the Tree Sparrow. The female has white eyebrows as the same as House Sparrows." }
        });
        exps.Add("Sturnus_cineraceus_M", new Hash {
            { "Name", "Gray Starling (M)" },
            { "Sci", "Sturnus cineraceus" },
            { "Exp", "Expanding its habitats in street trees. Sometimes it occurs noise pollution." }
        });
        // The two spaces after the first sentence are part of the literal and are stored as-is;
        // Detail returns the text unchanged.
        exps.Add("Sturnus_cineraceus_F", new Hash {
            { "Name", "Gray Starling (F)" },
            { "Sci", "Sturnus cineraceus" },
            { "Exp", "Expanding its habitats in street trees.  The female is brown compared to the male." }
        });
        exps.Add("Hypsipetes_amaurotis_C", new Hash {
            { "Name", "Brown-eared Bulbul" },
            { "Sci", "Hypsipetes amaurotis" },
            { "Exp", "It sings \"pee-yuk, pee-yuk\". This species is common in Japan, but seldom found in other countries." }
        });
        exps.Add("Parus_minor_M", new Hash {
            { "Name", "Japanese Tit (M)" },
            { "Sci", "Parus minor" },
            { "Exp", "Often comes flying into nest boxes. The male wears a wide necktie." }
        });
        exps.Add("Parus_minor_F", new Hash {
            { "Name", "Japanese Tit (F)" },
            { "Sci", "Parus minor" },
            { "Exp", "Often comes flying into nest boxes. The female wears a narrower necktie than the male." }
        });

        exps.Add("Poecile_montanus_C", new Hash {
            { "Name", "Willow Tit" },
            { "Sci", "Poecile montanus" },
            { "Exp", "One of the Tit family, rather small. It inhabits the forest and wears a short necktie." }
        });
        exps.Add("Poecile_varius_varius_C", new Hash {
            { "Name", "Varied Tit" },
            { "Sci", "Poecile varius varius" },
            { "Exp", "Bird in the tit family. Colorful and friendly.  Japanese people used to have the bird learn tricks." }
        });
        // This Name adds the subspecies word in parentheses after the species name. The Japanese
        // Name for the same key is a separate word, so neither language's Names are derived from
        // the other's.
        exps.Add("Poecile_varius_owstoni_C", new Hash {
            { "Name", "Varied Tit (owstoni)" },
            { "Sci", "Poecile varius owstoni" },
            { "Exp", "Subspecies of varied Tit in Izu Islands. It has dark amber cheek." }
        });

        exps.Add("Zosterops_japonicus_C", new Hash {
            { "Name", "Japanese White-eye" },
            { "Sci", "Zosterops japonicus" },
            { "Exp", "Some Japanese confuse it with Japanese Bush Warbler(Uguisu) because Japanese White-eye's color is often called \"Uguisu-iro\"." }
        });
        exps.Add("Troglodytes_troglodytes_C", new Hash {
            { "Name", "Eurasian Wren" },
            { "Sci", "Troglodytes troglodytes" },
            { "Exp", "One of the most smallest bird in Japan. The song is loud despite its appearance. Sometimes it's called \"The King Of Birds\"." }
        });
        // As in the Japanese table, both Motacilla_cinerea entries here have identical Exp text.
        exps.Add("Motacilla_cinerea_M", new Hash {
            { "Name", "Grey Wagtail (M)" },
            { "Sci", "Motacilla cinerea" },
            { "Exp", "Vivid yellow colored wagtails. It inhabits at water's edge in forest area." }
        });
        exps.Add("Motacilla_cinerea_F", new Hash {
            { "Name", "Grey Wagtail (F)" },
            { "Sci", "Motacilla cinerea" },
            { "Exp", "Vivid yellow colored wagtails. It inhabits at water's edge in forest area." }
        });
        exps.Add("Motacilla_alba_lugens_M", new Hash {
            { "Name", "Black-backed Wagtail (M)" },
            { "Sci", "Motacilla alba lugens" },
            { "Exp", "Subspecies of White Wagtail. Expanding its habitats in Japan. We can find it in urban areas." }
        });
        exps.Add("Motacilla_alba_lugens_F", new Hash {
            { "Name", "Black-backed Wagtail (F)" },
            { "Sci", "Motacilla alba lugens" },
            { "Exp", "Subspecies of White Wagtail. Expanding its habitats in Japan. We can find it in urban areas." }
        });
        exps.Add("Motacilla_alba_leucopsis_M", new Hash {
            { "Name", "Amur Wagtail (M)" },
            { "Sci", "Motacilla alba leucopsis" },
            { "Exp", "Subspecies of White Wagtail, sometimes found in Western Japan. It has white face without eyestripes." }
        });
        exps.Add("Motacilla_alba_leucopsis_F", new Hash {
            { "Name", "Amur Wagtail (F)" },
            { "Sci", "Motacilla alba leucopsis" },
            { "Exp", "Subspecies of White Wagtail, sometimes found in Western Japan. It has white face without eyestripes." }
        });
        exps.Add("Motacilla_grandis_C", new Hash {
            { "Name", "Japanese Wagtail" },
            { "Sci", "Motacilla grandis" },
            { "Exp", "It prefers the water's edge. In some place, it have been declining by Black-backed Wagtail expanding." }
        });

        exps.Add("Ficedula_narcissina_M", new Hash {
            { "Name", "Narcissus Flycatcher (M)" },
            { "Sci", "Ficedula narcissina" },
            { "Exp", "It catches insects in flight. The yellow, black, and white coloration catches the eye." }
        });
        exps.Add("Ficedula_narcissina_F", new Hash {
            { "Name", "Narcissus Flycatcher (F)" },
            { "Sci", "Ficedula narcissina" },
            { "Exp", "It catches insects in flight. The female coloration is dull." }
        });

        exps.Add("Turdus_chrysolaus_M", new Hash {
            { "Name", "Brown-headed Thrush (M)" },
            { "Sci", "Turdus chrysolaus" },
            { "Exp", "It prefers dimly-lit and bushy place. The face looks darker than the female." }
        });
        exps.Add("Turdus_chrysolaus_F", new Hash {
            { "Name", "Brown-headed Thrush (F)" },
            { "Sci", "Turdus chrysolaus" },
            { "Exp", "It prefers dimly-lit and bushy place. The reddish-orange of flanks is paler than the male." }
        });
        exps.Add("Luscinia_akahige_M", new Hash {
            { "Name", "Japanese Robin (M)" },
            { "Sci", "Luscinia akahige" },
            { "Exp", "The literal meaning of its Japanese name \"komadori\" is horse-bird,  because it warbles like horse neigh." }
        });
        exps.Add("Luscinia_akahige_F", new Hash {
            { "Name", "Japanese Robin (F)" },
            { "Sci", "Luscinia akahige" },
            { "Exp", "Duller than the male, but has beautiful warbling. The female is a \"workhorse\" in its nesting and breeding." }
        });
        exps.Add("Tarsiger_cyanurus_M", new Hash {
            { "Name", "Red-flanked Bluetail (M)" },
            { "Sci", "Tarsiger cyanurus" },
            { "Exp", "Eyebrows are sharp! Looks good in tricolor. It is altitudinal migrants in Japan." }
        });
        exps.Add("Tarsiger_cyanurus_F", new Hash {
            { "Name", "Red-flanked Bluetail (F)" },
            { "Sci", "Tarsiger cyanurus" },
            { "Exp", "Female has sober coloration, but the tail is blue. It is altitudinal migrants in Japan." }
        });
        exps.Add("Luscinia_cyane_M", new Hash {
            { "Name", "Siberian Blue Robin (M)" },
            { "Sci", "Luscinia cyane" },
            { "Exp", "The blue is really beautiful. Rare to see it." }
        });
        exps.Add("Luscinia_cyane_F", new Hash {
            { "Name", "Siberian Blue Robin (F)" },
            { "Sci", "Luscinia cyane" },
            { "Exp", "The color is duller than the male, but its tail is slightly blue." }
        });
        exps.Add("Cyanoptila_cyanomelana_M", new Hash {
            { "Name", "Blue-and-white Flycatcher (M)" },
            { "Sci", "Cyanoptila cyanomelana" },
            { "Exp", "The male has attractive plumage and beautiful warble. It is known as one of the Three Major Songbirds of Japan." }
        });
        exps.Add("Cyanoptila_cyanomelana_F", new Hash {
            { "Name", "Blue-and-white Flycatcher (F)" },
            { "Sci", "Cyanoptila cyanomelana" },
            { "Exp", "The female is duller than the male. It sometimes sings." }
        });

        exps.Add("Alauda_arvensis_C", new Hash {
            { "Name", "Eurasian Skylark" },
            { "Sci", "Alauda arvensis" },
            { "Exp", "It sings while hovering at great height." }
        });

        // The ō in these literals is a non-ASCII character, so the source file has to stay in an
        // encoding that preserves it. The escaped quotes around the romanised name work as in the
        // entries above.
        exps.Add("Emberiza_fucata_M", new Hash {
            { "Name", "Chestnut-eared Bunting (M)" },
            { "Sci", "Emberiza fucata" },
            { "Exp", "Japanese name \"hōaka\" means rufous-cheek. The face looks like kabuki actors." }
        });
        exps.Add("Emberiza_fucata_F", new Hash {
            { "Name", "Chestnut-eared Bunting (F)" },
            { "Sci", "Emberiza fucata" },
            { "Exp", "Japanese name \"hōaka\" means rufous-cheek. The coloration of the female face is duller than the male." }
        });
        exps.Add("Emberiza_cioides_M", new Hash {
            { "Name", "Meadow Bunting (M)" },
            { "Sci", "Emberiza cioides" },
            { "Exp", "Japanese name \"hōjiro\" means white-cheek. The male's eyestripe is black." }
        });
        exps.Add("Emberiza_cioides_F", new Hash {
            { "Name", "Meadow Bunting (F)" },
            { "Sci", "Emberiza cioides" },
            { "Exp", "Japanese name \"hōjiro\" means white-cheek. The female's eyestripe is brown." }
        });
        // Sci for the griseiventris keys is "Pyrrhula pyrrhula" here too, so the two fillers agree
        // on it even though it differs from the key's Latin words.
        exps.Add("Pyrrhula_pyrrhula_griseiventris_M", new Hash {
            { "Name", "Common Bullfinch (M)" },
            { "Sci", "Pyrrhula pyrrhula" },
            { "Exp", "The male of Japanese subspecies has the buff colored underparts and red throat. The song is similer to human whistle." }
        });
        exps.Add("Pyrrhula_pyrrhula_griseiventris_F", new Hash {
            { "Name", "Common Bullfinch (F)" },
            { "Sci", "Pyrrhula pyrrhula" },
            { "Exp", "The female has the buff colored underparts. The throat is not red. Its song is similer to  human whistle." }
        });
        exps.Add("Pyrrhula_pyrrhula_cassinii_M", new Hash {
            { "Name", "Cassin's Bullfinch (M)" },
            { "Sci", "Pyrrhula pyrrhula cassinii" },
            { "Exp", "A subspecies of the Bullfinch with a bright red belly. Both the male and the female have white under the tail." }
        });
        exps.Add("Pyrrhula_pyrrhula_cassinii_F", new Hash {
            { "Name", "Cassin's Bullfinch (F)" },
            { "Sci", "Pyrrhula pyrrhula cassinii" },
            { "Exp", "White under the tail tells the female of this subspecies. Hard to tell apart." }
        });
        exps.Add("Aegithalos_caudatus_C", new Hash {
            { "Name", "Long-tailed Tit" },
            { "Sci", "Aegithalos caudatus" },
            { "Exp", "Small bird with long tail. Looks like fluffy puffballs." }
        });
        exps.Add("Cyanopica_cyanus_C", new Hash {
            { "Name", "Azure-winged Magpie" },
            { "Sci", "Cyanopica cyanus" },
            { "Exp", "Bird in the crow family. It has disappeared from Western Japan, but is increasing in some places of Eastern Japan." }
        });
        exps.Add("Sitta_europaea_C", new Hash {
            { "Name", "Eurasian Nuthatch" },
            { "Sci", "Sitta europaea" },
            { "Exp", "It can walk down trees headfirst. There are three subspecies in Japan." }
        });
        exps.Add("Regulus_regulus_M", new Hash {
            { "Name", "Goldcrest (M)" },
            { "Sci", "Regulus regulus" },
            { "Exp", "The smallest bird in Japan. The male has a red crown patch." }
        });
        exps.Add("Regulus_regulus_F", new Hash {
            { "Name", "Goldcrest (F)" },
            { "Sci", "Regulus regulus" },
            { "Exp", "The smallest bird in Japan. Japanese name \"kiku-itadaki\" means daisy-crest." }
        });
        exps.Add("Dendrocopos_kizuki_M", new Hash {
            { "Name", "Japanese Pygmy Woodpecker (M)" },
            { "Sci", "Dendrocopos kizuki" },
            { "Exp", "The smallest woodpecker in Japan. The male has small red patches on each sides of head." }
        });
        exps.Add("Dendrocopos_kizuki_F", new Hash {
            { "Name", "Japanese Pygmy Woodpecker (F)" },
            { "Sci", "Dendrocopos kizuki" },
            { "Exp", "The smallest woodpecker in Japan. The female has no red patch on its head." }
        });
        exps.Add("Dendrocopos_major_M", new Hash {
            { "Name", "Great Spotted Woodpecker (M)" },
            { "Sci", "Dendrocopos major" },
            { "Exp", "Woodpecker that has red buttocks. The male has a red spot on the nape." }
        });
        exps.Add("Dendrocopos_major_F", new Hash {
            { "Name", "Great Spotted Woodpecker (F)" },
            { "Sci", "Dendrocopos major" },
            { "Exp", "Woodpecker that has red buttocks. The female doesn't have a red spot on the nape." }
        });
        exps.Add("Picus_awokera_M", new Hash {
            { "Name", "Japanese Green Woodpecker (M)" },
            { "Sci", "Picus awokera" },
            { "Exp", "It is Japanese Woodpecker. The male has red plumage from the forehead to the nape." }
        });
        exps.Add("Picus_awokera_F", new Hash {
            { "Name", "Japanese Green Woodpecker (F)" },
            { "Sci", "Picus awokera" },
            { "Exp", "It is Japanese Woodpecker. The female has red plumage on the nape." }
        });

        exps.Add("Cettia_diphone_C", new Hash {
            { "Name", "Japanese Bush Warbler" },
            { "Sci", "Cettia diphone" },
            { "Exp", "The Japanese love its breeding call. It is a year-round resident, although many Japanese think it is the bird of spring." }
        });
        exps.Add("Lanius_bucephalus_M", new Hash {
            { "Name", "Bull-headed Shrike (M)" },
            { "Sci", "Lanius bucephalus" },
            { "Exp", "It preys small birds. It frequently spins its long tail while perching on a tree branch." }
        });
        // The Exp texts of an _M/_F pair can be unrelated sentences rather than variants of each
        // other; each entry is looked up on its own.
        exps.Add("Lanius_bucephalus_F", new Hash {
            { "Name", "Bull-headed Shrike (F)" },
            { "Sci", "Lanius bucephalus" },
            { "Exp", "It can mimics other birds' calls." }
        });
        exps.Add("Lanius_cristatus_M", new Hash {
            { "Name", "Brown Shrike (M)" },
            { "Sci", "Lanius cristatus" },
            { "Exp", "Rare shrike. It comes to Japan in summer. Very similar to the Bull-headed Shrike except for the colors." }
        });
        exps.Add("Lanius_cristatus_F", new Hash {
            { "Name", "Brown Shrike (F)" },
            { "Sci", "Lanius cristatus" },
            { "Exp", "The color of the female is slightly duller than the male. Some females have barring pattern at their flanks." }
        });
        exps.Add("Monticola_solitarius_M", new Hash {
            { "Name", "Blue Rock Thrush (M)" },
            { "Sci", "Monticola solitarius" },
            { "Exp", "Easy to distinguish from other birds by its characteristic and striking color pattern." }
        });
        exps.Add("Monticola_solitarius_F", new Hash {
            { "Name", "Blue Rock Thrush (F)" },
            { "Sci", "Monticola solitarius" },
            { "Exp", "The female is quiet color compared to the male. The barring pattern like ripples is impressive." }
        });
        exps.Add("Cuculus_poliocephalus_C", new Hash {
            { "Name", "Lesser Cuckoo" },
            { "Sci", "Cuculus poliocephalus" },
            { "Exp", "It's a brood parasite that lay its eggs in the nests of others, and is said that they mimics the hawk to reduce mobbing by the hosts." }
        });
        // The "/" in this Name is plain text. The English Name combines the sex marker and the
        // colour form as "(F)/Rufous morph", while the key is still the _R one shared with the
        // Japanese table.
        exps.Add("Cuculus_poliocephalus_R", new Hash {
            { "Name", "Lesser Cuckoo (F)/Rufous morph" },
            { "Sci", "Cuculus poliocephalus" },
            { "Exp", "Reddish-brown colored females are found only occasionally." }
        });
        exps.Add("Pitta_nympha_C", new Hash {
            { "Name", "Fairy Pitta" },
            { "Sci", "Pitta nympha" },
            { "Exp", "Rare colorful bird with tropical looking. It migrates to warmer areas of Japan in summer." }
        });
        exps.Add("Alcedo_atthis_M", new Hash {
            { "Name", "Common Kingfisher (M)" },
            { "Sci", "Alcedo atthis" },
            { "Exp", "It has brilliant blue upperparts and orange underparts. Surprisingly found at urban river." }
        });
        exps.Add("Alcedo_atthis_F", new Hash {
            { "Name", "Common Kingfisher (F)" },
            { "Sci", "Alcedo atthis" },
            { "Exp", "The female has a orange lower bill. The body color is slightly duller than the male." }
        });
        exps.Add("Halcyon_coromando_C", new Hash {
            { "Name", "Ruddy Kingfisher" },
            { "Sci", "Halcyon coromando" },
            { "Exp", "It lives in forest. It is sometimes called \"Firebird\" by its crimson body." }
        });
        // This Exp mixes escaped quotes with ō characters, and C# keeps both as ordinary
        // characters of the string.
        exps.Add("Eurystomus_orientalis_C", new Hash
        {
            { "Name", "Oriental Dollarbird" },
            { "Sci", "Eurystomus orientalis" },
            { "Exp", "Japanese name \"Buppōsō\" is from its song. But the bird sing \"bup-pō-sō\"(Buddha-Dharma-Sangha) indeed is the Scops Owl." }
        });
        exps.Add("Terpsiphone_atrocaudata_M", new Hash {
            { "Name", "Japanese Paradise Flycatcher (M)" },
            { "Sci", "Terpsiphone atrocaudata" },
            { "Exp", "It's Idle for Japanese birdwatcher. Japanese name \"Sankōchō\" means bird of three lights." }
        });
        exps.Add("Terpsiphone_atrocaudata_F", new Hash {
            { "Name", "Japanese Paradise Flycatcher (F)" },
            { "Sci", "Terpsiphone atrocaudata" },
            { "Exp", "Unlike the male, the female doesn't have long tail. It sings \"Tsuki-Hi-Hoshi...\" (Moon-Sun-Star) in the same way as the male." }
        });
        exps.Add("Accipiter_gularis_M", new Hash {
            { "Name", "Japanese Sparrowhawk (M)" },
            { "Sci", "Accipiter gularis" },
            { "Exp", "The smallest hawk in Japan.  Even smaller than pigeons. It preys small animals, for it is HAWK!" }
        });
        exps.Add("Accipiter_gularis_F", new Hash {
            { "Name", "Japanese Sparrowhawk (F)" },
            { "Sci", "Accipiter gularis" },
            { "Exp", "Like other hawk family, the female is larger than the male. Cuckoos are said to mimic sparrowhawks coloration." }
        });
        exps.Add("Hirundo_rustica_C", new Hash {
            { "Name", "Barn Swallow" },
            { "Sci", "Hirundo rustica" },
            { "Exp", "It is a great flyer, but weak in a walking. In Japan, tradition says that if sparrows make nest under awning, it is a sign of good luck." }
        });
        // This is the last Add for English. After it, the table answers Detail for all the same
        // keys as the Japanese fill, and nothing later in the class changes exps.
        exps.Add("Apus_pacificus_C", new Hash {
            { "Name", "Pacific Swift" },
            { "Sci", "Apus pacificus" },
            { "Exp", "It sometimes sleep while flighting. One of the fastest airspeed bird. Its nests is used for luxury foodstuff for Chinese food." }
        });
	}

	/// <summary>
	/// The body is empty and nothing in this class calls it, so it has no effect on the table or on
	/// Detail.
	/// </summary>
	public virtual void Main()
	{
	}
}
