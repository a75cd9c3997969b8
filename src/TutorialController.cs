/*
 * Runs the opening tutorial, the ending speech and a short notice speech as a dialogue driven by
 * one step counter, cnt. StartTutorial locks the HUD buttons, opens the tutorial panel and calls
 * Speech, which picks the speech array by mode and language. Each later Speech call shows one more
 * line through speechNext. In the prologue, a switch on the advanced counter starts a coroutine
 * that points the arrow at a control, waits for the player to use it, and then advances the speech
 * itself. When an array runs out, buttonFree unlocks the buttons, and the prologue and ending
 * report completion to GameController.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class TutorialController : MonoBehaviour {
	//public prefab
    public GameObject tutorialPanel, speechLabel;
    /// <summary>
    /// The tutorial locks these by disabling their colliders, so the buttons stay visible but
    /// cannot be tapped.
    /// </summary>
    public BoxCollider birdBookButton, trophyButton, itemShopButton, feedButton, nextButton, mixButton, optionButton;
    public BoxCollider[] snsButtons;
    public GameObject arrow;
    public GameObject shake;
    public GameObject birdsFolder, bird, spawnPoint;
    /// <summary>
    /// Six slots for birds the tutorial spawns; spawnBird fills the first empty slot and passes the
    /// array to the bird name list.
    /// </summary>
    private GameObject[] birds = new GameObject[6];
    // script instance
    private ViewController vc;
    private GameController gc;
    private BirdFactory bf;
    // speech label
    private UILabel label;
    // step number
    private int cnt;
    /// <summary>
    /// Only "BirdTap" changes behaviour: while it is set, Update keeps the arrow above the spawned
    /// bird.
    /// </summary>
    private string state;
    /// <summary>
    /// Set by StartTutorial. Speech maps "Start" and "Tutorial" to the prologue, "Ending" to the
    /// epilogue and "Update1.2.0" to the notice speech; any other value shows nothing.
    /// </summary>
    private string mode;
    // speech
    // language
    private int language;
    /// <summary>
    /// Holds speech_jp when language is 0, speech_en otherwise, or a notice array in Update_120.
    /// Both tutorial arrays have 33 entries. Entries 6 and 7 are identical, and so are 26 and 27,
    /// so the advance between them leaves the text unchanged: FeedExp shows entry 7 when the tray
    /// is filled, and the call that shows entry 27 starts the shake step.
    /// </summary>
    private string[] speech;
    /// <summary>
    /// Four lines per language. Epilogue runs no per-line actions, so these only need to be shown
    /// in order.
    /// </summary>
    private string[] ending;
    // 日本語
    private string[] speech_jp = {"やあ、よく来たね。私は[FF6633]アトリ[-]。\nこの鳥類園で教授をやってるんだ。",
        "先日ついうっかり小鳥たちのデータを消してしまってね。\nいやマイッタ。",
        "というわけでキミを呼んだのは他でもない、鳥類園にいる小鳥のデータの収集を手伝ってほしいんだ。",
        "デジスコを用意しておいたから、これで頼むよ。",
        "で、どうするかっていうと、まずは鳥たちが食べるバードケーキを作るんだけど、……。",
        "バードケーキの元は作ってあるから、あとは[FF6633]トレー[-]に材料を追加して[FF6633]調合する[-]だけだ。",
        "よし、さっさとやっちまおうぜ。\nまずは[FF6633]調合ボタン[-]をタップだ。",
        "よし、さっさとやっちまおうぜ。\nまずは[FF6633]調合ボタン[-]をタップだ。",
        "よし、調合できたね。\nしばらく待ってると小鳥がやってくる。",
        "キタキタ。\n[FF6633]小鳥をタップ[-]して、データ収集イッチョ上がりだ。",
        "うむ。「スズメ」だったね。",
        "収集した小鳥のデータは[FF6633]図鑑[-]に登録されるんだ。\nせっかくだから見てみよう。",
        "（かなり消しちゃってるな…）",
        "画面にいる小鳥は、右上のここに名前が表示される。",
        "まだデータを取ってない小鳥は\n「[FF6633]？？？[-]」って表示されてるから、気をつけて見ておくといいぞ。",
        "それから、小鳥がやってくると[FF6633]ウォッチポイント（WP）[-]がたまっていくんだ。",
        "えさはこの[FF6633]WPと引き換え[-]ってわけだね。",
        "[FF6633]エサゲージ[-]が空になると小鳥は来ないから、ときどきバードケーキの補充は必要だからね。",
        "今はパンくずしかないけど、材料の種類を増やしたいときは、……",
        "私の[FF6633]研究室[-]でWPと交換して手に入れることができるぜ。",
        "小鳥によって材料の組み合わせの好みが違うから、ころあいを見て増やしていくといい。",
        "材料のほかにも[FF6633]観察アイテム[-]と[FF6633]設置オブジェ[-]があるからね。",
        "どれも[FF6633]各リストの上から順に交換[-]するよ。",
        "あとこれは[FF6633]観察記録[-]だ。データ収集のついでに、観察に挑戦してみてはどうかな。",
        "のんびり見ているうちに小鳥たちに愛着がわくってもんだ。",
        "おっと忘れてた。",
        "小鳥たちは警戒心が強いから、物音を立てたりしないように気をつけて。",
        "小鳥たちは警戒心が強いから、物音を立てたりしないように気をつけて。",
        "ちなみにこのデジスコは、ゲームをやっていない間も[FF6633]自動で観察[-]を続けてくれるんだ。",
        "といっても10羽までしか記録できないし、未確認の小鳥のデータまではとってくれないけどね。",
        "あとは…ゲーム中にデジスコのアイコンをタップすると、[FF6633]オプションメニュー[-]が開くぞ。",
        "操作音を消したり、未確認の鳥に？（はてなマーク）を表示させたりできるからね。",
        "よし、もう1つトレーを使えるようにしておくよ。\nそれじゃよろしく！"
        };
    // English
    private string[] speech_en = {"Hello! Thank you for visiting. My name is [FF6633]ATORI[-], a professor of this Bird Park.",
        "I accidentaly deleted birds' data from my bird guide.\nGood grief!",
        "So, please help me with collecting the birds' data in this park.",
        "Here is a digital scope. I'll leave the rest to you.",
        "Well, first of all, cook bird cakes.",
        "Materials of the bird cakes are prepared.Then put them on [FF6633]the Trays[-] and [FF6633]mix up[-] them.",
        "OK, Let's go ahead!\nTap [FF6633]a mixing button[-] first.",
        "OK, Let's go ahead!\nTap [FF6633]a mixing button[-] first.",
        "Ok, good job!\nBirds will come soon.",
        "Here comes a bird. \nNow, [FF6633]tap it[-]! You did it!",
        "Hmmm, it's a Tree Sparrow.",
        "Collected data is registered in [FF6633]the bird guide[-].\nLet's see it.",
        "(Uh-oh, most data had gone...)",
        "The name list of the birds come in here are displayed top right of the screen.",
        "\"[FF6633]???[-]\" on the list means first appearance.",
        "You can get [FF6633]watch points (WP)[-] when birds come in.",
        "Food materials are available in [FF6633]exchange for your WP[-].",
        "If [FF6633]food gauge[-] becomes empty, birds don't come in. So add the bird cake.",
        "Now, there are only bread crumbs. If you want to add new food materials...",
        "Use WP for them at [FF6633]my laboratory[-].",
        "Each bird has their own favorite material combo. Try to add materials timely.",
        "Besides the food materials, [FF6633]Birding Items[-] and [FF6633]Field Objects[-] are available.",
        "You can get them [FF6633]from the top of each lists[-].",
        "And this is [FF6633]a observation record[-]. Let's watch birds behavior with collecting data.",
        "Relax and enjoy a bird watching. You will feel affection for them.",
        "Oops! I almost forgot.",
        "Be careful not to make a sound because the birds are very cautious.",
        "Be careful not to make a sound because the birds are very cautious.",
        "By the way, this digital scope [FF6633]continues to record[-] as camera trap even you don't play.",
        "It just records up to 10 birds. The birds you haven't seen cannot be recorded.",
        "And...[FF6633]a setting window[-] opens by tapping the degital scope.",
        "You can control sound mode and display unknown mark on the birds.",
        "OK! I prepared one more tray. Good to see you!"
        };
    // 終了メッセージ
    private string[] ending_jp = {"ありがとう！",
        "これですべての鳥のデータを収集できたね。助かったよ。",
        "さて、これでおしまいだけど、まだ観察をしたかったらそのまま続けてもらってもかまわないよ。",
        "それでは、また機会があったらよろしく頼むね！"
        };
    private string[] ending_en = {"Thank you!",
        "Now, all the data has been collected. You really saved me.",
        "That's all for now, but you can continue bird watching if you like.",
        "I hope to see you again!"
        };
    /// <summary>
    /// Japanese notice lines for the "Update1.2.0" mode. Index 1 is on screen when Update_120
    /// reaches case 2 and starts OptionExp.
    /// </summary>
    private string[] additional_120 = {"ちょっと失礼。",
        "左上のデジスコのアイコンをタップすると、オプションメニューが開くようになったぞ。",
        "操作音を消したり、未確認の鳥に？（はてなマーク）を表示させたりできるからね。",
        "それじゃぁ引き続きよろしく！"};
    /// <summary>
    /// Same four-line length as the Japanese array; the switch in Update_120 hides the arrow at
    /// count 4.
    /// </summary>
    private string[] additional_120_en = {"Excuse me.",
        "Now a setting window opens by tapping the digital scope icon at the top left.",
        "You can control sound mode and display unknown mark on the birds.",
        "Well then, keep up the good work!"};
	// Use this for initialization
	public virtual void Start () {
		// ViewController instanceの取得
        vc = (ViewController)gameObject.GetComponent (typeof(ViewController));
		// GameController and BirdFactory must sit on this same GameObject. Otherwise GetComponent
		// returns null and gc.getLanguage below throws.
		gc = (GameController)gameObject.GetComponent (typeof(GameController));
		bf = (BirdFactory)gameObject.GetComponent (typeof(BirdFactory));
		// arrowを消しておく
		arrow.SetActive(false);
		// 言語の取得
		language = gc.getLanguage();
		// フェーズのセット
		state = "Start";
	}
	// Update is called once per frame
	public virtual void Update () {
		// 鳥がいたら視差を精算する
		Vector3 pos = Vector3.zero;
		// A destroyed bird also tests false here, so the arrow target falls back to the origin
		// once the bird is gone.
		if (bird) {
			// Converts the bird's position from the main camera to the second entry of allCameras
			// through viewport coordinates, so the point lands on the same screen spot in both
			// cameras. At least two cameras must exist.
			pos = Camera.main.WorldToViewportPoint(bird.transform.position);
			pos = Camera.allCameras[1].ViewportToWorldPoint (pos);
			pos.z = 0;
		}
		// 鳥タッチ待機中のアローの動作
		if (state == "BirdTap") {
			arrow.transform.position = pos;
			// Lifts the arrow 50 local units above the bird, every frame, so it follows a moving
			// bird.
			arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y + 50, arrow.transform.localPosition.z);
		}
	}
	// チュートリアル開始メソッド
	public virtual IEnumerator StartTutorial(string m){
		mode = m;
		// ボタンをはじめてから押せないようにする
		birdBookButton.enabled = false;
		trophyButton.enabled = false;
		itemShopButton.enabled = false;
		optionButton.enabled = false;
		mixButton.enabled = false;
		// Outside Start mode the feed button stays usable.
		if(mode == "Start")
		feedButton.enabled = false;
		foreach(BoxCollider collider in snsButtons)
			collider.enabled = false;
		// トップページ用の画面をactiveにする
		vc.gameStage.SetActive(true);
		vc.hud.SetActive(true);
		// 揺らすイベント処理を殺す
		((OnShakeEvent)gc.GetComponent(typeof(OnShakeEvent))).enabled = false;
		// スタートパネルをnon activeにする
		vc.startPanel.SetActive(false);
		// speech labelの取得
		label = (UILabel)speechLabel.GetComponent(typeof(UILabel));
		// チュートリアルパネルがnon activeならactiveにする
		int cnt;
		// The setup below runs only when the panel is closed. If it is already open, no line is
		// shown and the counter is left as it was.
		if(!tutorialPanel.activeInHierarchy) {
			// A speech that opens the panel starts from its first line, whether the next button or
			// the Speech call below shows it.
			this.cnt = 0;
			// Waits 20 frames, about a third of a second at 60 fps, before showing the panel.
			for(cnt = 0; cnt < 20; cnt++)
				yield return 0;
			tutorialPanel.SetActive(true);
			BoxCollider nbCollider = (BoxCollider)nextButton.GetComponent(typeof(BoxCollider));
			print(nbCollider.size);
			// The next button's collider grows to nearly fill the screen, so a tap almost anywhere
			// advances the speech. For example, on a 1136×640 screen it becomes 1136×440.
			nbCollider.size = new Vector3(Screen.width, Screen.height - 200, 0);
			nbCollider.center = new Vector3(-175, 100, -1.5f);
			yield return new WaitForSeconds(.15f);
			// speech処理
			Speech();
		}
		// This assignment sets only the local cnt declared above, which shadows the field; the
		// field's step counter was reset when the panel opened above.
		if(mode == "Start")
		cnt = 1;
		else if(mode == "Epi")
		cnt = 1;
	}
	
	public virtual void SpeechLabelOpened() {
		
	}
	/// <summary>
	/// Called once by StartTutorial and again for each further line; every call advances by exactly
	/// one line.
	/// </summary>
	public virtual void Speech() {
		if(mode == "Start" || mode == "Tutorial") 
			StartCoroutine(Prologue());
		else if(mode == "Ending")
			Epilogue();
		else if(mode == "Update1.2.0")
			StartCoroutine(Update_120());
	}
	public virtual IEnumerator Prologue() {
		// 言語設定が日本語だったら、それらしいやつで
		if(language == 0) speech = speech_jp;
		else speech = speech_en;
		// speechを進める
		if(cnt < speech.Length)
			speechNext(speech);
		else {
			// チュートリアルを終了する
			gc.setTutorial(1);
			// Reached when cnt equals 33. Besides closing the tutorial, this branch makes the
			// EMPTY feed slot tappable again, since FeedExp locked it. The switch below still runs
			// with 33 and hides the arrow.
			Resources.UnloadUnusedAssets();
			StartCoroutine(((SaveSettingController)gameObject.GetComponent(typeof(SaveSettingController))).DataSave());
			// ボタンを触れるようにする
			buttonFree();
			// 餌の色を添える
			GameObject empty = vc.feedPanel.transform.FindChild("EMPTY").gameObject;
			((BoxCollider)empty.GetComponent(typeof(BoxCollider))).enabled = true;
			StartCoroutine(vc.EnterGame());
		}
		switch(cnt){
		case 0:
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			break;
		case 6:
			break;
		case 7:
			// Two seconds of scaled game time pass between the feeding and the bird's arrival.
			yield return StartCoroutine(FeedExp());
			yield return new WaitForSeconds(2);
			yield return StartCoroutine(spawnBird());
			yield return StartCoroutine(birdTap());
			break;
		case 8:
			break;
		case 9:
			break;
		case 10:
			break;
		case 11:
			break;
		case 12:
			yield return StartCoroutine(birdBookExp());
			break;
		case 13:
			break;
		case 14:
			yield return StartCoroutine(birdLabelExp());
			break;
		case 15:
			break;
		case 16:
			// This step does not activate the arrow; it relies on the arrow still being on from
			// birdLabelExp at step 14.
			yield return StartCoroutine(watchPointExp());
			break;
		case 17:
			break;
		case 18:
			// Moves the arrow relative to where watchPointExp left it, not to a fixed control.
			yield return StartCoroutine(feedGageExp());
			break;
		case 19:
			break;
		case 20:
			yield return StartCoroutine(itemShopExp());
			break;
		case 21:
			break;
		case 22:
			break;
		case 23:
			break;
		case 24:
			yield return StartCoroutine(trophyExp());
			break;
		case 25:
			break;
		case 26:
			break;
		case 27:
			break;
		case 28:
			yield return StartCoroutine(shakeExp());
			break;
		case 29:
			break;
		case 30:
			break;
		case 31:
			yield return StartCoroutine(OptionExp());
			break;
		case 32:
			break;
		case 33:
			// Hides the arrow that OptionExp left on after the final line.
			arrow.SetActive(false);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Unlike Prologue this is not a coroutine, so each call only shows a line or finishes.
	/// </summary>
	public virtual void Epilogue() {
		print("Epi");
		// 言語設定が日本語だったら、それらしいやつで
		if(language == 0) ending = ending_jp;
		else ending = ending_en;
		// speechを進める
		if(cnt < ending.Length)
			speechNext(ending);
		else {
			// ボタンを触れるようにする
			buttonFree();
			// チュートリアルを終了する
			gc.setEnding(1);
		}
	}
	public virtual IEnumerator Update_120() {
		// 言語設定が日本語だったら、それらしいやつで
		if(language == 0) speech = additional_120;
		else speech = additional_120_en;
		// speechを進める
		if(cnt < speech.Length) {
			// Game time is paused while any notice line is showing, and is restored only once all
			// four lines have been shown.
			Time.timeScale = 0;
			speechNext(speech);
		} else {
			Time.timeScale = 1;
			// ボタンを触れるようにする
			buttonFree();
		}
		// Case 2 follows the line about the option menu.
		switch(cnt){
		case 0:
			break;
		case 1:
			break;
		case 2:
			yield return StartCoroutine(OptionExp());
			break;
		case 3:
			break;
		case 4:
			arrow.SetActive(false);
			break;
		default:
			break;
		}
	}
	// ボタンを使えるようにする
	public virtual void buttonFree() {
		// Undoes every lock that StartTutorial and the steps applied, and closes the tutorial
		// panel.
		tutorialPanel.SetActive(false);
		birdBookButton.enabled = true;
		trophyButton.enabled = true;
		itemShopButton.enabled = true;
		feedButton.enabled = true;
		mixButton.enabled = true;
		optionButton.enabled = true;
		foreach(BoxCollider collider in snsButtons)
			collider.enabled = true;
		// Each off-on toggle runs the button object's OnDisable and OnEnable again, the same
		// pattern the steps use when they unlock a single button. feedButton is enabled but not
		// toggled.
		birdBookButton.gameObject.SetActive(false);
		birdBookButton.gameObject.SetActive(true);
		trophyButton.gameObject.SetActive(false);
		trophyButton.gameObject.SetActive(true);
		itemShopButton.gameObject.SetActive(false);
		itemShopButton.gameObject.SetActive(true);
		mixButton.gameObject.SetActive(false);
		mixButton.gameObject.SetActive(true);
		optionButton.gameObject.SetActive(false);
		optionButton.gameObject.SetActive(true);
	}
	// オプションボタンチュートリアル
	public virtual IEnumerator OptionExp(){
		// あろーを活性化する
		arrow.SetActive(true);
		// アローを初期化する
		arrow.transform.localPosition = Vector3.zero;
		// optionButtonの位置からだんだんボタンに近づいていく
		arrow.transform.position = optionButton.transform.position;
		// Places the arrow 20 local units below the option button; the next line turns it half a
		// turn around z.
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y - 20, arrow.transform.localPosition.z);
		// アローボタンの左下に配置
		arrow.transform.localEulerAngles = new Vector3(0, 0, 180);
		// The next button is shown again, so the player continues by tapping instead of waiting on
		// a control.
		nextButton.gameObject.SetActive(true);
		yield return null;
	}
	// エサボタンチュートリアル
	public virtual IEnumerator FeedExp(){
		// Never reassigned, so the check in the loop is simply whether the feed panel is open.
		bool feedCond = true;
		GameObject bread = vc.feedPanel.transform.FindChild("BREAD_CRUMB").gameObject;
		GameObject empty = vc.feedPanel.transform.FindChild("EMPTY").gameObject;
		arrow.SetActive(true);
		arrow.transform.position = mixButton.transform.position;
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y + 30, arrow.transform.localPosition.z);
		
		// The mix button is the only control unlocked, and the next button is hidden, so the step
		// moves on only when the player opens the feed dialog.
		mixButton.enabled = true;
		mixButton.gameObject.SetActive(false);
		mixButton.gameObject.SetActive(true);
		nextButton.gameObject.SetActive(false);
		
		while(!vc.feedDialogPanel.activeInHierarchy) {
			yield return 0;
		}
		// Locks mix again once the dialog is open, so it cannot be reopened during the step.
		mixButton.enabled = false;
		mixButton.gameObject.SetActive(false);
		mixButton.gameObject.SetActive(true);
		
		feedButton.enabled = true;
		arrow.transform.localPosition = feedButton.transform.localPosition;
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y + 30, arrow.transform.localPosition.z);
		// As in the other steps, z is forced to -3 after the 30-unit lift.
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y, -3);
		
		// Locks OK, dialog close and panel close, so the player cannot leave before putting feed
		// on the tray.
		GameObject[] tray = vc.getFeedOnTray();
		Transform okButton = vc.feedDialogPanel.transform.FindChild("OkButton");
		((BoxCollider)okButton.GetComponent(typeof(BoxCollider))).enabled = false;
		okButton.gameObject.SetActive(false);
		okButton.gameObject.SetActive(true);
		
		Transform closeDialogButton = vc.feedDialogPanel.transform.FindChild("CloseFeedDialogButton");
		((BoxCollider)closeDialogButton.GetComponent(typeof(BoxCollider))).enabled = false;
		
		Transform closeButton = vc.feedPanel.transform.FindChild("CloseFeedButton");
		((BoxCollider)closeButton.GetComponent(typeof(BoxCollider))).enabled = false;
		
		// Polls every frame until the first tray slot holds an object. While the feed panel is
		// open, the EMPTY entry is locked and the arrow marks the bread crumb.
		while(tray[0] == null){
			if(vc.feedPanel.activeInHierarchy == feedCond){
				((BoxCollider)empty.GetComponent(typeof(BoxCollider))).enabled = false;
				arrow.transform.position = bread.transform.position;
				arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y + 30, arrow.transform.localPosition.z);
				arrow.transform.position = new Vector3(arrow.transform.position.x, arrow.transform.position.y, -3);
			}
			tray = vc.getFeedOnTray();
			yield return 0;
		}
		okButton.gameObject.SetActive(false);
		okButton.gameObject.SetActive(true);
		speechNext(speech);
		
		string[] feed = gc.getCurrentFeed();
		// feedButtonを使用できなくする
		feedButton.enabled = false;
		// Waits until GameController reports bread crumb as the first current feed, keeping the
		// arrow 20 units above OK.
		while(feed[0] != "BREAD_CRUMB") {
			arrow.transform.position = okButton.position;
			arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y + 20, arrow.transform.localPosition.z);
			arrow.transform.position = new Vector3(arrow.transform.position.x, arrow.transform.position.y, -3);
			feed = gc.getCurrentFeed();
			yield return 0;
		}
		((BoxCollider)closeDialogButton.GetComponent(typeof(BoxCollider))).enabled = true;
		((BoxCollider)closeButton.GetComponent(typeof(BoxCollider))).enabled = true;
		print(feed[0]);
		feedButton.enabled = true;
		speechNext(speech);
		arrow.SetActive(false);
		yield return null;
	}
	// 鳥を発生させる
	public virtual IEnumerator spawnBird(){
		// Object取得
		bird = (GameObject)Instantiate (Resources.Load("Birds/Passer_montanus/Passer_montanus_C"),
		                                spawnPoint.transform.position, Quaternion.identity);
		// components
		Destroy(bird.GetComponent (typeof(BirdController)));
		// Destroy takes effect at the end of the frame, so for that frame both bird controllers
		// exist.
		bird.AddComponent(typeof(TutorialBirdController));
		BirdStatus birdStatus = (BirdStatus)bird.GetComponent (typeof(BirdStatus));
		bird.name = "Passer_montanus_C_0";
		//setting
		bird.layer = 10;
		bird.tag = "Bird";
		bird.transform.parent = birdsFolder.transform;
		gc.setWatchPoint(5);

		//生成，管理
		bf.addBirdsListTutorial(bird);
		// 新しいbirdリストを用意する
		GameObject[] newBirds = new GameObject[6];
		int newIndex = 0;
		// Stores the bird in the first empty slot of six. If all six are full it is not stored,
		// but it is still passed below as the current bird.
		for (int i = 0; i < birds.Length; i++) {
			if(birds[i] == null) {
				birds[i] = bird;
				break;
			}
			
		}
		for (int i = 0; i < newBirds.Length; i++, newIndex++) {
			if(birds[i] != null){
				newBirds[newIndex] = birds[i];
			}
		}
		
		vc.BirdNameListUpdate (birds, bird);
		speechNext(speech);
		yield return null;
	}
	// 鳥タップチュートリアル
	public virtual IEnumerator birdTap() {
		// From the next frame, Update places the arrow over the bird, replacing the feed-button
		// position set just below.
		state = "BirdTap";
		arrow.SetActive(true);
		arrow.transform.position = feedButton.transform.position;
		while(!vc.capturePanel.activeInHierarchy)
			yield return 0;
		((OnTouchEvent)gc.GetComponent(typeof(OnTouchEvent))).enabled = false;
		bird.name = "Passer_montanus_T_0";
		arrow.SetActive(false);
		state = "Tapped";
		while(vc.capturePanel.activeInHierarchy)
			yield return 0;
		speechNext(speech);
		nextButton.gameObject.SetActive(true);
	}
	// バードネームチュートリアル
	public virtual IEnumerator birdLabelExp(){
		// あろーを活性化する
		arrow.SetActive(true);
		// アローを初期化する
		arrow.transform.localPosition = Vector3.zero;
		// birdNameListの位置からだんだんボタンに近づいていく
		arrow.transform.position = vc.birdNameList.transform.position;
		// Places the arrow 80 left of and 20 below the bird name list.
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x - 80, arrow.transform.localPosition.y, arrow.transform.localPosition.z);
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y - 20, arrow.transform.localPosition.z);
		// アローボタンの左下に配置
		arrow.transform.localEulerAngles = new Vector3(0, 0, 180);
		nextButton.gameObject.SetActive(true);
		yield return null;
	}
	// ワッチポイントチュートリアル
	public virtual IEnumerator watchPointExp() {
		// アローを初期化する
		arrow.transform.localPosition = Vector3.zero;
		// そこから移動する
		arrow.transform.position = gc.wpCounter.transform.position;
		// Places the arrow 25 below the WP counter; the 180 degree turn around x flips it
		// vertically.
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y - 25, arrow.transform.localPosition.z);
		// アローボタンの左下に配置
		arrow.transform.position = new Vector3(arrow.transform.position.x, arrow.transform.position.y, -3);
		arrow.transform.localEulerAngles = new Vector3(180, 0, 0);
		yield return null;
	}
	// エサのゲージチュートリアル
	public virtual IEnumerator feedGageExp() {
		// For example, if watchPointExp left the arrow at local (x, y), it moves to (x-40, y-25).
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x - 40, arrow.transform.localPosition.y, arrow.transform.localPosition.z);
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y - 25, arrow.transform.localPosition.z);
		yield return null;
	}
	// アイテムインベントリチュートリアル
	public virtual IEnumerator itemShopExp() {
		// The next button stays hidden until the shop has been opened and closed.
		nextButton.gameObject.SetActive(false);
		arrow.transform.localPosition = Vector3.zero;
		arrow.transform.position = itemShopButton.transform.position;
		arrow.transform.position = new Vector3(arrow.transform.position.x, arrow.transform.position.y, -3);
		itemShopButton.enabled = true;
		itemShopButton.gameObject.SetActive(false);
		itemShopButton.gameObject.SetActive(true);
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y + 30, arrow.transform.localPosition.z);
		// アローボタンの左下に配置
		arrow.transform.localEulerAngles = new Vector3(0, 0, 0);
		while(!vc.itemShopPanel.activeInHierarchy)
			yield return 0;
		arrow.SetActive(false);
		// 離脱待ち
		while(vc.itemShopPanel.activeInHierarchy)
			yield return 0;
		speechNext(speech);
		nextButton.gameObject.SetActive(true);
		Time.timeScale = 1;
		yield return null;
	}
	// 図鑑チュートリアル
	public virtual IEnumerator birdBookExp() {
		// Same pattern as the shop step, but with an extra wait for the detail view inside the
		// book.
		nextButton.gameObject.SetActive(false);
		arrow.SetActive(true);
		arrow.transform.position = birdBookButton.transform.position;
		arrow.transform.position = new Vector3(arrow.transform.position.x, arrow.transform.position.y, -3);
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y + 30, arrow.transform.localPosition.z);
		birdBookButton.enabled = true;
		birdBookButton.gameObject.SetActive(false);
		birdBookButton.gameObject.SetActive(true);
		while(!vc.birdBook.activeInHierarchy)
			yield return 0;
		// While it sits inside the book, the arrow object itself gets layer 16 (its children keep
		// their layer). It goes back to layer 8 when reparented.
		arrow.layer = 16;
		// This local shadows the spawned-bird field. GameObject.Find matches only active objects
		// named exactly Passer_montanus_C, so that entry must be active once the book is open, or
		// the next line throws.
		GameObject bird = GameObject.Find("Passer_montanus_C");
		arrow.transform.parent = bird.transform.parent;
		arrow.transform.position = bird.transform.position;
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y + 35, arrow.transform.localPosition.z);
		// A local z of -125 is set under the book's hierarchy.
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y, -125);
		arrow.SetActive(false);
		arrow.SetActive(true);
		// The first BoxCollider on the book or its active children is taken as the back button,
		// and it stays locked until the detail view has closed.
		BoxCollider backButton = (BoxCollider)vc.birdBook.transform.GetComponentInChildren(typeof(BoxCollider));
		backButton.enabled = false;
		
		// 詳細描画待ち
		while(!vc.detailPanel.activeInHierarchy)
			yield return 0;
		// Returns the arrow to the layer and parent it had before entering the book.
		arrow.layer = 8;
		arrow.transform.parent = tutorialPanel.transform.parent;
		arrow.SetActive(false);
		while(vc.detailPanel.activeInHierarchy)
			yield return 0;
		backButton.enabled = true;
		// 描画待ち
		while(vc.birdBook.activeInHierarchy)
		yield return 0;
		speechNext(speech);
		nextButton.gameObject.SetActive(true);
		Time.timeScale = 1;
		yield return null;
	}
	// トロフィーチュートリアル
	public virtual IEnumerator trophyExp() {
		nextButton.gameObject.SetActive(false);
		arrow.SetActive(true);
		arrow.transform.localPosition = Vector3.zero;
		arrow.transform.position = trophyButton.transform.position;
		arrow.transform.position = new Vector3(arrow.transform.position.x, arrow.transform.position.y, -3);
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y + 30, arrow.transform.localPosition.z);
		trophyButton.enabled = true;
		trophyButton.gameObject.SetActive(false);
		trophyButton.gameObject.SetActive(true);
		// 描画待ち
		while(!vc.trophyPanel.activeInHierarchy)
			yield return 0;
		arrow.SetActive(false);
		// 離脱待ち
		while(vc.trophyPanel.activeInHierarchy)
			yield return 0;
		speechNext(speech);
		nextButton.gameObject.SetActive(true);
		Time.timeScale = 1;
		yield return null;
	}
	// シェイクイベントチュートリアル
	public virtual IEnumerator shakeExp() {
		nextButton.gameObject.SetActive(false);
		// Turns on shake and touch handling, both of which the tutorial had switched off, so the
		// player can scare the bird away.
		shake.SetActive(true);
		((OnShakeEvent)gc.GetComponent(typeof(OnShakeEvent))).enabled = true;
		((OnTouchEvent)gc.GetComponent(typeof(OnTouchEvent))).enabled = true;
		print("SHAKE");
		float elapsed = 0;
		BirdStatus birdStatus = null;
		// birdがいる限りは待つ
		while(bird){
			elapsed += Time.deltaTime; print(elapsed);
			// After 30 seconds of scaled time (about 1800 frames at 60 fps), the bird is shaken
			// once for the player. The null check on birdStatus keeps this from repeating.
			if(elapsed > 30f && birdStatus == null){
				// Random.Range with integers excludes its upper bound, so this picks flyAwayPos[0]
				// or flyAwayPos[1].
				gc.setFlyAwayPos(((OnTouchEvent)gc.GetComponent(typeof(OnTouchEvent))).flyAwayPos[Random.Range(0, 2)].transform.position);
				birdStatus = (BirdStatus)bird.GetComponent(typeof(BirdStatus));
				birdStatus.setShaked(true);
			}
			yield return null;
		}
		// birdList破壊
		bf.removeBirdsListTutorial();
		shake.SetActive(false);
		// Clears the field, so Update stops tracking a bird.
		bird = null;
		speechNext(speech);
		nextButton.gameObject.SetActive(true);
		Time.timeScale = 1;
		yield return null;
	}

	public virtual void endTutorial() {
		
	}
	// speechを始める
	public virtual void speechNext(string[] word) {
		// Shows word[cnt] and then advances; for example, cnt 6 shows speech[6] and leaves 7.
		// Prologue, Epilogue and Update_120 check the bound first. The step coroutines call this
		// unchecked and rely on the counter still being inside the array.
		label.text = word[cnt];
		cnt++;
	}
	public virtual void Main () {
	}
}
