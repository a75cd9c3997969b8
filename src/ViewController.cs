/*
 * Runs the screen flow of the game: it tracks the current view in a state string and switches
 * panels behind a curtain fade. A view change such as OnViewChange or OnViewBack sets ViewState
 * and calls OnSetCurtain, which adds a TweenAlpha to the curtain. When that fade ends, the tween
 * calls OnBlackOut, which opens the view that matches the state and then clears the curtain and
 * removes the tween. While that tween exists, any new fade or view change is ignored. Start
 * gathers inventories and controllers from the same GameObject, fills the feed tray, and runs the
 * first fade with state "START".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class ViewController : MonoBehaviour {
    
    public GameObject curtain;
    public GameObject hud;
    public GameObject startPanel;
    public GameObject feedPanel;
    public GameObject feedUnlockPanel;
    public GameObject feedDialogPanel;
    public GameObject detailPanel;
    public GameObject birdBook;
    public GameObject capturePanel;
    public GameObject trophyPanel;
    public GameObject trophyGrid;
    public GameObject trophyAchievePanel;
    public UILabel trophyAchievePanelLabel;
    public GameObject itemShopPanel;
    public GameObject itemShopGrid;
    public GameObject autoWatchPanel;
    public GameObject autoWatchGrid;
    public GameObject gameQuitPanel;
    public GameObject helpPanel;
	public GameObject lineBanner;
    public GameObject itemHelpPanel;
    public UILabel itemHelpLabel;
    public GameObject wallpaper;
    public GameObject versionLabel;
    public GameObject birdNameList;
    public GameObject gameStage;
    public GameObject[] sceneryObjects;
    public GameObject birdBookRoot;
    public GameObject birdBookGrid;
    public GameObject[] bookPages;
    public BirdDetail birdDetail;
    public GameObject indicator;
    public GameObject[] indicateButtons;
    private int currentBookPage = 0;
    private bool bookCreation;
    /// <summary>
    /// OnBlackOut and OnViewBack switch on this string; it starts as "START" so the first fade in
    /// Start shows the start panel.
    /// </summary>
    private string ViewState = "START";
    /// <summary>
    /// Parent of the button that last caused a view change, or a panel chosen by OnViewBack;
    /// EnterGame and the "TutorialBack" case hide it after the fade.
    /// </summary>
    private GameObject clickedPanel;
    public GameObject bird;
    public GameObject bookCompRate;
    public GameObject selectFeedSlot;
    public GameObject[] feedButton;
    public GameObject[] feedDialogButtons;
    public BoxCollider empty;
    public GameObject feedInfoPanel;
    public BoxCollider[] guiButtons;
    private BirdFactory birdFactory;
    private BirdInventory bi;
    private int[] birds;
    private ItemInventory ii;
    private int[] items;
    private ItemController itemController;
    private GameObject[] itemRows;
    private TrophyInventory ti;
    private int[] trophies;
    private TrophyController trophyController;
    private GameObject[] trophyRows;
    public GameObject trophyCompRate;
    private GameObject[] currentBirds = new GameObject[6];
    public GameObject[] nameLabels = new GameObject[6];
    private int[] nameLabelPos = new int[]{-10, -28, -46, -64, -82, -100};
    private UILabel birdDetailName;
    private UILabel birdDetailSci;
    private UILabel birdDetailExp;
    private UILabel birdDetailFeed;
    private UILabel birdDetailWatch;
    private UILabel birdDetailWP;
    private UISprite birdDetailRare;
    private UILabel birdDetailSeason;
    public GameObject birdVoiceButton;
    private GameObject[] preloadBirds;
    private string birdResourcePath;
    private Texture2D[] birdTexture;
    private Texture2D blackTexture;
    private FeedInventory fi;
    private int[] feeds;
    private GameObject[] feedOnTray = new GameObject[3];
    private bool microphone;
    private UnityScript.Lang.Array[] birdFeed;
    private GameController gameController;
    private OnSwipe onSwipe;
    private SaveSettingController ssc;
    private int wallpaperShowed;
    public GameObject completeButton;
    public float delta;
    /// <summary>
    /// Whole seconds since the saved "datetime" ticks, set in Start; EnterGame uses it and then
    /// resets it to 0, so the elapsed time counts only on the first entry.
    /// </summary>
    private long diff = 0;
    private int extraBirdNum = 6;
    private bool updateExp;
    public GameObject loadingIcon;
    public string platform = "";
    private int language;
    private BirdThumbController btc;
        
    public virtual void setExtraBirdNum(int n){
        extraBirdNum = n;
    }
    
    public virtual int getExtraBirdNum(){
        return extraBirdNum;
    }
    
    public virtual void setUnlockMicrophone(){
        microphone = true;
    }
    
    public virtual GameObject[] getBookPages(){
        return bookPages;
    }
    
    public virtual string getViewState(){
        return ViewState;
    }
    
    public virtual void setViewState(string state){
        ViewState = state;
    }
    
    public virtual GameObject[] getFeedOnTray(){
        return feedOnTray;
    }
    
    /// <summary>
    /// Coroutine run by Unity on enable; it fills the fields that later methods use, so they assume
    /// Start has passed its lookups.
    /// </summary>
    public virtual IEnumerator Start(){
        if (Application.platform == RuntimePlatform.Android) {
            platform = "Android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            platform = "iPhone";
        }
        // BundleVersion and every component fetched below must be on this same GameObject, or the
        // casts give null and the next access fails.
        string version = (gameObject.GetComponent(typeof(BundleVersion))as BundleVersion).version;
        (versionLabel.GetComponent(typeof(UILabel))as UILabel).text = "version " + version;
        // The saved value is read as DateTime ticks; for example, ticks saved 150 seconds ago give
        // diff = 150 * TicksPerSecond / TicksPerSecond = 150. With no saved value, diff stays 0.
        string dateString = PlayerPrefs.GetString("datetime");
        if (!System.String.IsNullOrEmpty(dateString)) {
            long oldTicks = System.Convert.ToInt64(dateString);
            long newTicks = System.DateTime.Now.Ticks;
            diff = (newTicks - oldTicks) / System.TimeSpan.TicksPerSecond;
        }
        // A nonzero flag shows the complete button at launch; CheckWallpaper checks the same flag
        // before it opens the wallpaper view.
        wallpaperShowed = PlayerPrefs.GetInt("wallpaperShowed");
        if (wallpaperShowed != 0) {
            completeButton.SetActive(true);
        }
        ssc = transform.GetComponent(typeof(SaveSettingController))as SaveSettingController;
        gameController = transform.GetComponent(typeof(GameController))as GameController;
        language = gameController.getLanguage();
        bi = transform.GetComponent(typeof(BirdInventory))as BirdInventory;
        birds = bi.birdInventory;
        ii = transform.GetComponent(typeof(ItemInventory))as ItemInventory;
        items = ii.itemInventory;
        itemController = transform.GetComponent(typeof(ItemController))as ItemController;
        ti = transform.GetComponent(typeof(TrophyInventory))as TrophyInventory;
        trophies = ti.trophyInventory;
        trophyController = transform.GetComponent(typeof(TrophyController))as TrophyController;
        birdDetail = transform.GetComponent(typeof(BirdDetail))as BirdDetail;
        // Only direct children of detailPanel are checked, and each label is matched by its exact
        // object name; a renamed child leaves its field null.
        foreach (Transform detail in detailPanel.transform) {
            if (detail.name == "BirdName") {
                birdDetailName = detail.GetComponent(typeof(UILabel))as UILabel;
            }
            else if (detail.name == "SciName") {
                birdDetailSci = detail.GetComponent(typeof(UILabel))as UILabel;
            }
            else if (detail.name == "Explain") {
                birdDetailExp = detail.GetComponent(typeof(UILabel))as UILabel;
            }
            else if (detail.name == "Feed") {
                birdDetailFeed = detail.GetComponent(typeof(UILabel))as UILabel;
            }
            else if (detail.name == "Watch") {
                birdDetailWatch = detail.GetComponent(typeof(UILabel))as UILabel;
            }
            else if (detail.name == "WP") {
                birdDetailWP = detail.GetComponent(typeof(UILabel))as UILabel;
            }
            else if (detail.name == "RareIcon") {
                birdDetailRare = detail.GetComponent(typeof(UISprite))as UISprite;
            }
            else if (detail.name == "Season") {
                birdDetailSeason = detail.GetComponent(typeof(UILabel))as UILabel;
            }
        }
        preloadBirds = gameController.getPreloadBirds();
        // The texture array has one more slot than there are preloaded birds.
        birdTexture = new Texture2D[preloadBirds.Length + 1];
        int bLength = birds.Length - 1;
        // One page per eight entries of the bird inventory minus its first entry, rounded up; for
        // example, 41 entries give 40 / 8 = 5 pages and 42 give ceil(41 / 8) = 6. indicateButtons
        // gets one slot per page.
        bookPages = new GameObject[(int)Mathf.Ceil(bLength / 8f)];
        indicateButtons = new GameObject[bookPages.Length];
        onSwipe = birdBookGrid.GetComponent(typeof(OnSwipe))as OnSwipe;
        birdFeed = new UnityScript.Lang.Array[bi.birdInventory.Length];
        fi = transform.GetComponent(typeof(FeedInventory))as FeedInventory;
        feeds = fi.feedInventory;
        // The third feed slot, in both the tray and the dialog, accepts touches only when the VAT
        // has the value 2. loadViewData reads this collider state to choose between the EMPTY and
        // lock sprites.
        if (items[(int)InventoryItem.VAT] == 2) {
            (feedButton[2].GetComponent(typeof(BoxCollider))as BoxCollider).enabled = true;
            (feedDialogButtons[2].GetComponent(typeof(BoxCollider))as BoxCollider).enabled = true;
        }
        else {
            (feedButton[2].GetComponent(typeof(BoxCollider))as BoxCollider).enabled = false;
            (feedDialogButtons[2].GetComponent(typeof(BoxCollider))as BoxCollider).enabled = false;
        }
        // The fade starts first and the tray is filled while it runs; the tray must be set before
        // the 0.3 second fade ends, when OnBlackOut shows the start panel.
        yield return StartCoroutine(OnSetCurtain());
        yield return StartCoroutine(loadViewData());
        blackTexture = Instantiate(Resources.Load("Birds/blackout"))as Texture2D;
    }
    
    public virtual void Update(){
    }
    
    /// <summary>
    /// Sets the sprite and tray object of each feed slot from the current feed names. The loop runs
    /// over feedDialogButtons, so feedButton, the current feed list and feedOnTray need at least
    /// that many entries.
    /// </summary>
    public virtual IEnumerator loadViewData(){
        var currentFeed = gameController.getCurrentFeed();
        int fb = 0;
        while (fb < feedDialogButtons.Length){
            UISprite sprite = feedButton[fb].transform.FindChild("Background").GetComponent(typeof(UISprite))as UISprite;
            UISprite dialogSprite = feedDialogButtons[fb].transform.FindChild("Background").GetComponent(typeof(UISprite))as UISprite;
            // A filled slot takes the feedPanel child named after the feed, and the sprite names
            // come from that name; for a feed named "Seed" they are "feed_s_Seed" and, in the
            // dialog, "feed_Seed" when language is 0 and "feed_Seed_eng" otherwise.
            if (!System.String.IsNullOrEmpty(currentFeed[fb])) {
                feedOnTray[fb] = feedPanel.transform.FindChild(currentFeed[fb]).gameObject;
                sprite.spriteName = "feed_s_" + currentFeed[fb];
                if (language == 0){
                    dialogSprite.spriteName = "feed_" + currentFeed[fb];
                }
                else {
                    dialogSprite.spriteName = "feed_" + currentFeed[fb] + "_eng";
                }
            }
            else {
                feedOnTray[fb] = null;
                // For an empty slot, the collider that Start set decides the sprite: an enabled
                // slot shows EMPTY and a disabled one shows lock. The lock sprite has no language
                // variant.
                if ((feedButton[fb].GetComponent(typeof(BoxCollider))as BoxCollider).enabled) {
                    sprite.spriteName = "feed_s_EMPTY";
                    if (language == 0){
                        dialogSprite.spriteName = "feed_EMPTY";
                    }
                    else {
                        dialogSprite.spriteName = "feed_EMPTY_eng";
                    }
                }
                else {
                    sprite.spriteName = "feed_s_lock";
                    dialogSprite.spriteName = "feed_lock";
                }
            }
            fb++;
        }
        // Scenery object 0 is shown only when the POND_WATER item has the value 2.
        if (ii.itemInventory[(int)InventoryItem.POND_WATER] == 2) {
            ShowSceneryObject(0);
        }
        yield return null;
    }
    
    /// <summary>
    /// Only turns on the MeshRenderer; the index must be within sceneryObjects.
    /// </summary>
    public virtual void ShowSceneryObject(int index){
        (sceneryObjects[index].GetComponent(typeof(MeshRenderer))as MeshRenderer).enabled = true;
    }
    
    /// <summary>
    /// Turns the listed GUI button colliders on or off, but does nothing while the tutorial value
    /// is 0. Turning each object off and on again runs the OnDisable and OnEnable callbacks of its
    /// components after the collider change.
    /// </summary>
    public virtual void enabledButtons(bool @bool){
        if (gameController.getTutorial() == 0) {
            return;
        }
        for (int b = 0; b < guiButtons.Length; b++) {
            guiButtons[b].enabled = @bool;
            guiButtons[b].gameObject.SetActive(false);
            guiButtons[b].gameObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// The TweenAlpha on the curtain acts as a lock: one already present means a fade is running,
    /// so this call adds nothing. The new tween fades from 0 to 1 in 0.3 seconds with EaseIn and
    /// then sends "OnBlackOut" to this object.
    /// </summary>
    public virtual IEnumerator OnSetCurtain(){
        if (curtain.GetComponent(typeof(TweenAlpha))as TweenAlpha) {
            yield break;
        }
        TweenAlpha ta = curtain.AddComponent(typeof(TweenAlpha))as TweenAlpha;
        ta.method = UITweener.Method.EaseIn;
        ta.duration = .3f;
        ta.eventReceiver = gameObject;
        ta.callWhenFinished = "OnBlackOut";
        ta.from = 0f;
        ta.to = 1f;
        yield return null;
    }
    
    /// <summary>
    /// Called by the curtain tween at full black; it opens the view for the current ViewState. The
    /// lines after the switch clear the curtain alpha, hide the loading icon and remove the tween,
    /// so the next view change can run.
    /// </summary>
    public virtual IEnumerator OnBlackOut(TweenAlpha e){
        Resources.UnloadUnusedAssets();
        // "Tutorial" builds and then destroys the bird book before the tutorial starts, which is
        // the same step EnterGame takes on its first entry. "TutorialBack" hides the panel that
        // held the back button.
        switch (ViewState){
            case "Tutorial":
            yield return StartCoroutine(createBirdBook());
            yield return StartCoroutine(destroyBirdBook());
            gameObject.SendMessage("StartTutorial", "Start");
            break;
            case "TutorialBack":
            gameObject.SendMessage("StartTutorial", "Tutorial");
            clickedPanel.SetActive(false);
            break;
            case "Help":
            yield return StartCoroutine(EnterHelp());
            break;
            case "Game":
            startPanel.SetActive(false);
            yield return StartCoroutine(EnterGame());
            break;
            case "Book":
            yield return StartCoroutine(EnterBook());
            break;
            case "Trophy":
            yield return StartCoroutine(EnterTrophy());
            break;
            case "Shop":
            yield return StartCoroutine(EnterItemShop());
            break;
            case "Title":
            startPanel.SetActive(true);
            helpPanel.SetActive(false);
            break;
            case "Wallpaper":
            showWallpaper();
            break;
            case "START":
            startPanel.SetActive(true);
            break;
            // An unknown state still leads somewhere when the stage is not yet active: into the
            // game if the tutorial value is 1, or else into the tutorial with the same bird book
            // steps as the "Tutorial" case.
            default:
            if (!gameStage.activeInHierarchy) {
                if (gameController.getTutorial() == 1) {
                    ViewState = "Game";
                    yield return StartCoroutine(EnterGame());
                }
                else {
                    ViewState = "Tutorial";
                    yield return StartCoroutine(createBirdBook());
                    yield return StartCoroutine(destroyBirdBook());
                    gameObject.SendMessage("StartTutorial", "Start");
                }
            }
            print("ERROR!");
            break;
        }
        // These reset steps run after every case that ends with break. They wait for any view
        // coroutine yielded above, so the curtain stays black until that view is built.
        UISprite color = curtain.transform.GetComponent(typeof(UISprite))as UISprite;
        color.alpha = 0;
        loadingIcon.SetActive(false);
        Destroy(color.gameObject.GetComponent(typeof(TweenAlpha))as TweenAlpha);
    }
    
    /// <summary>
    /// Maps the touched object's name to the next ViewState, records its parent as clickedPanel,
    /// and starts the fade that leads to OnBlackOut. Matching is by GameObject name, so renaming a
    /// button changes which case runs.
    /// </summary>
    public virtual IEnumerator OnViewChange(GameObject e){
        // When time is paused, for example by the quit dialog, only the back button passes.
        if (Time.timeScale == 0 && e.name != "BackButton") {
            yield break;
        }
        // A view change during a fade is ignored before it touches the state or the panel.
        if (curtain.GetComponent(typeof(TweenAlpha))as TweenAlpha) {
            yield break;
        }
        switch (e.name){
            case "StartButton":
            // The start button's collider is turned off so it cannot be pressed twice. The
            // lineBanner component is turned on, and the item and trophy tables are built before
            // the state is set.
            e.collider.enabled = false;
			(lineBanner.GetComponent(typeof(LineStickerBanner))as LineStickerBanner).OnEnableAdMob();
            yield return StartCoroutine(createItemTable());
            yield return StartCoroutine(createTrophyTable());
            if (gameController.getTutorial() == 1) {
                ViewState = "Game";
            }
            else {
                ViewState = "Tutorial";
            }
            break;
            case "HelpButton":
            ViewState = "Help";
            break;
            case "BookButton":
            ViewState = "Book";
            break;
            case "TrophyButton":
            ViewState = "Trophy";
            break;
            case "ItemShopButton":
            ViewState = "Shop";
            break;
            case "BackButton":
            if (gameController.getTutorial() == 1) {
                ViewState = "Game";
            }
            else {
                ViewState = "TutorialBack";
            }
            break;
            case "BackTitleButton":
            ViewState = "Title";
            break;
            // Both names lead to the wallpaper view; only CompleteButton builds the item and
            // trophy tables first.
            case "Wallpaper":
            case "CompleteButton":
            if (e.name == "CompleteButton") {
                yield return StartCoroutine(createItemTable());
                yield return StartCoroutine(createTrophyTable());
            }
            ViewState = "Wallpaper";
            break;
            default:
            // An unknown button name picks Game or Tutorial only while the stage is inactive;
            // otherwise ViewState stays as it was, but the fade still runs.
            if (!gameStage.activeInHierarchy) {
                if (gameController.getTutorial() == 1) {
                    ViewState = "Game";
                }
                else {
                    ViewState = "Tutorial";
                }
            }
            print("No Value!");
            break;
        }
        // This uses the parent of the object that was passed in; for CheckWallpaper, that is the
        // wallpaper object's parent.
        clickedPanel = (e.transform.parent).gameObject;
        yield return StartCoroutine(OnSetCurtain());
    }
    
    /// <summary>
    /// Handles the back action for each view. On the top-level views it opens the quit dialog, or
    /// quits if the dialog is already open. Overlays are closed directly, with no fade. Full views
    /// set clickedPanel to their panel, then fade back to Title (from Help) or to Game.
    /// </summary>
    public virtual IEnumerator OnViewBack(){
        Resources.UnloadUnusedAssets();
        switch (ViewState){
            case "START":
            case "Game":
            case "Title":
            case "Tutorial":
            // A second back action while the quit dialog is showing quits the application.
            if (gameQuitPanel.activeInHierarchy) {
                OnGameQuit();
            }
            else {
                GameQuitDialogue();
            }
            yield break;
            // Help sets the panel to hide, and the state becomes "Title" after the switch, so
            // OnBlackOut's Title case hides helpPanel and shows the start panel.
            case "Help":
            clickedPanel = helpPanel;
            break;
            case "Feed":
            OnCloseFeed();
            yield break;
            case "FeedDialog":
            OnCloseFeedDialog();
            OnCloseFeedUnlock();
            yield break;
            case "FeedUnlock":
            OnCloseFeedUnlock();
            yield break;
            case "AutoWatch":
            OnCloseAutoWatch();
            yield break;
            // The OK button is passed in as if it had been touched, so the capture panel closes
            // the same way as when the button is pressed.
            case "Capture":
            GameObject btn = capturePanel.transform.FindChild("OkButton").gameObject;
            StartCoroutine(OnCloseBirdCapture(btn));
            yield break;
            case "Detail":
            OnCloseDetail();
            yield break;
            case "Book":
            clickedPanel = birdBook;
            break;
            case "Trophy":
            clickedPanel = trophyPanel;
            break;
            case "Shop":
            clickedPanel = itemShopPanel;
            break;
            case "Wallpaper":
            clickedPanel = wallpaper;
            break;
            default:
            print("ERROR " + ViewState);
            break;
        }
        // Every case that reaches this line except Help goes to "Game". In EnterGame, clickedPanel
        // is the panel that gets hidden.
        if (ViewState == "Help") {
            ViewState = "Title";
        }
        else {
            ViewState = "Game";
        }
        yield return StartCoroutine(OnSetCurtain());
    }
    
    /// <summary>
    /// Pausing time here makes OnViewChange ignore every button except BackButton until
    /// OnCloseQuitPanel sets time back to 1.
    /// </summary>
    public virtual void GameQuitDialogue(){
        Time.timeScale = 0;
        gameQuitPanel.SetActive(true);
        addPanelScaleTween(gameQuitPanel);
    }
    
    /// <summary>
    /// Turns on the OK button's collider and toggles its object off and on; OnCloseQuitPanel turns
    /// the collider off again, so OK takes touches only between these two calls.
    /// </summary>
    public virtual void GameQuitPanelShowed(){
        GameObject btn = gameQuitPanel.transform.FindChild("OkButton").gameObject;
        (btn.GetComponent(typeof(BoxCollider))as BoxCollider).enabled = true;
        btn.SetActive(false);
        btn.SetActive(true);
    }
    
    /// <summary>
    /// Returns to "START" if the start panel is still showing, or to "Game" otherwise, then hides
    /// the dialog and restores time.
    /// </summary>
    public virtual void OnCloseQuitPanel(){
        if (startPanel.activeInHierarchy) {
            ViewState = "START";
        }
        else {
            ViewState = "Game";
        }
        gameQuitPanel.SetActive(false);
        (gameQuitPanel.transform.FindChild("OkButton").GetComponent(typeof(BoxCollider))as BoxCollider).enabled = false;
        Time.timeScale = 1;
    }
    
    public virtual void OnGameQuit(){
        Application.Quit();
    }
    
    /// <summary>
    /// On the first entry the stage is inactive, so the bird book is built and destroyed once and
    /// the stage is turned on; later entries skip this.
    /// </summary>
    public virtual IEnumerator EnterGame(){
        ViewState = "Game";
        if (!gameStage.activeInHierarchy) {
            yield return StartCoroutine(createBirdBook());
            yield return StartCoroutine(destroyBirdBook());
            gameStage.SetActive(true);
        }
        hud.SetActive(true);
        feedPalletUnlock(1);
        // The dialog panel is made active for this loop because GetComponentInChildren skips
        // inactive objects; it is turned off again after the loop.
        feedDialogPanel.SetActive(true);
        var currentFeed = gameController.getCurrentFeed();
        // Starting from the second slot, an unlocked empty slot gets the EMPTY sprites, with the
        // "_eng" dialog variant when language is not 0.
        for (int fb = 1; fb < feedButton.Length; fb++){
            if ((feedButton[fb].GetComponent(typeof(BoxCollider))as BoxCollider).enabled && System.String.IsNullOrEmpty(currentFeed[fb])) {
                (feedButton[fb].GetComponentInChildren(typeof(UISprite))as UISprite).spriteName = "feed_s_EMPTY";
                if (language == 0){
                    (feedDialogButtons[fb].GetComponentInChildren(typeof(UISprite))as UISprite).spriteName = "feed_EMPTY";
                }
                else {
                    (feedDialogButtons[fb].GetComponentInChildren(typeof(UISprite))as UISprite).spriteName = "feed_EMPTY" + "_eng";
                }
            }
        }
        feedDialogPanel.SetActive(false);
        clickedPanel.SetActive(false);
        birdBook.SetActive(false);
        // BirdFactory is fetched and enabled only once; later entries keep the same instance
        // running.
        if (birdFactory == null) {
            birdFactory = transform.GetComponent(typeof(BirdFactory))as BirdFactory;
            birdFactory.enabled = true;
        }
        Time.timeScale = 1;
        // More than 99 seconds away runs AutoWatcher, if an auto-watch panel exists. Otherwise the
        // feed count is set to diff * -0.02; for example, 50 seconds gives -1.0. Then the info is
        // updated and the wallpaper check runs.
        if (diff > 99) {
            if (autoWatchPanel != null) {
                yield return StartCoroutine(AutoWatcher());
            }
        }
        else {
            Time.timeScale = 1;
            gameController.setFeedCount(diff * -0.02f);
            UpdateInfo();
            CheckWallpaper();
        }
        // Clearing diff here keeps later calls from using the elapsed time again.
        blackTexture = null;
        diff = 0;
        yield return null;
    }
    
    /// <summary>
    /// Opens the wallpaper view through OnViewChange when it has not been shown yet and the
    /// AllTrophyAchieve value is above 2. The wallpaper object must be named "Wallpaper" to match
    /// that case.
    /// </summary>
    public virtual void CheckWallpaper(){
        if (wallpaperShowed == 0 && ti.getTrophyValue(InventoryTrophy.AllTrophyAchieve) > 2) {
            StartCoroutine(OnViewChange(wallpaper));
        }
    }
}
