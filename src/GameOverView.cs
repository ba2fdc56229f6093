/*
 * Defines the context that loads the game-over prefab and the view shown when a round is lost. On
 * Start the view requests an interstitial, looks up its buttons, coin text and four title objects,
 * and shows the title chosen by dataUnion.specialTrigger. Duel gets the versus restart and menu
 * buttons and zero coins. Other modes get continue-by-ad, restart and menu buttons plus the
 * current coin reward. Every button handler pops this context first, and OnExit destroys the
 * view's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class GameOverViewContext : BaseContext
{
    /// <summary>
    /// Prefab path handed to UIType for this view.
    /// </summary>
    public GameOverViewContext() : base(new UIType("View/FightScene/GameOverView"))
    {
    }
}

public class GameOverView : BaseView
{
    public GameObject shootPeopleTitle;
    public GameObject peopleFallTitle;
    public GameObject versusLoseTitle;
    public GameObject eatAppleTitle;
    public Button ReturnMenu_Button_LOSE;
    public Button ReturnMenu_Button_LOSE_VERSUSMODE;
    public Button WatchAds_Button;
    public Button Restart_Button_LOSE;
    public Button Restart_Button_LOSE_VERSUSMODE;
    public Text GetCoins_Text;

    void Awake()
    {

    }

    /// <summary>
    /// All setup is done here, since InitOnce only calls the base.
    /// </summary>
    void Start()
    {
        PluginManager.Instance.RequestInterstitial(AdsPosition.GameMiddle);
        GetUIComponents();
        InitUIComponents();
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    void OnDestroy()
    {

    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }

    /// <summary>
    /// The object is destroyed before the base exit runs.
    /// </summary>
    public override void OnExit(BaseContext context)
    {
        Destroy(gameObject);
        base.OnExit(context);
    }

    public override void OnResume(BaseContext context)
    {

        base.OnResume(context);
    }

    void GetUIComponents()
    {
        WatchAds_Button = findComponentInChildren<Button>("LOSEButtons/Continue_Button");

        Restart_Button_LOSE = findComponentInChildren<Button>("LOSEButtons/Restart_Button");
        Restart_Button_LOSE_VERSUSMODE = findComponentInChildren<Button>("LOSEButtons/Restart_Button_VersusMode");
        ReturnMenu_Button_LOSE = findComponentInChildren<Button>("LOSEButtons/Menu_Button");
        ReturnMenu_Button_LOSE_VERSUSMODE = findComponentInChildren<Button>("LOSEButtons/Menu_Button_VersusMode");

        GetCoins_Text = findComponentInChildren<Text>("Icon_Gold/CoinText");

        shootPeopleTitle = MONOExtraFunc.findCompontInChild<Transform>(transform, "TitleLose/SHOOTPEOPLE").gameObject;
        peopleFallTitle = MONOExtraFunc.findCompontInChild<Transform>(transform, "TitleLose/PEOPLEFALL").gameObject;
        versusLoseTitle = MONOExtraFunc.findCompontInChild<Transform>(transform, "TitleLose/VERSUSLOSE").gameObject;
        eatAppleTitle = MONOExtraFunc.findCompontInChild<Transform>(transform, "TitleLose/EATAPPLE").gameObject;
    }

    void InitUIComponents()
    {
        
        // A specialTrigger of 0 to 3 shows one of four titles and hides the other three; any other
        // value leaves every title as the prefab has it.
        switch (GameData.Instance.dataUnion.specialTrigger)
        {
            case 0:
                shootPeopleTitle.SetActive(true);
                peopleFallTitle.SetActive(false);
                versusLoseTitle.SetActive(false);
                eatAppleTitle.SetActive(false);
                break;
            case 1:
                shootPeopleTitle.SetActive(false);
                peopleFallTitle.SetActive(true);
                versusLoseTitle.SetActive(false);
                eatAppleTitle.SetActive(false);
                break;
            case 2:
                shootPeopleTitle.SetActive(false);
                peopleFallTitle.SetActive(false);
                versusLoseTitle.SetActive(true);
                eatAppleTitle.SetActive(false);
                break;
            case 3:
                shootPeopleTitle.SetActive(false);
                peopleFallTitle.SetActive(false);
                versusLoseTitle.SetActive(false);
                eatAppleTitle.SetActive(true);
                break;
            default:
                break;
        }

        // In Duel only the versus buttons get listeners, the three normal buttons are hidden, and
        // continue-by-ad is not offered.
        if (GameData.Instance.gameMode == GameMode.Duel)
        {
            print("Is versus mode");

            GetCoins_Text.text = "0";

            Restart_Button_LOSE_VERSUSMODE.onClick.AddListener(RestartGame);
            ReturnMenu_Button_LOSE_VERSUSMODE.onClick.AddListener(BackToMenu);

            WatchAds_Button.gameObject.SetActive(false);
            ReturnMenu_Button_LOSE.gameObject.SetActive(false);
            Restart_Button_LOSE.gameObject.SetActive(false);
        }
        else
        {
            print("Is normal mode");

            // Continue is offered only outside Duel; the earned coin reward is shown here without
            // being reset.
            WatchAds_Button.onClick.AddListener(ContinueGame);
            ReturnMenu_Button_LOSE.onClick.AddListener(BackToMenu);
            Restart_Button_LOSE.onClick.AddListener(RestartGame);

            ReturnMenu_Button_LOSE_VERSUSMODE.gameObject.SetActive(false);
            Restart_Button_LOSE_VERSUSMODE.gameObject.SetActive(false);

            GetCoins_Text.text = GameData.Instance.dataUnion.currCoinReward.ToString();
        }
    }

    void ContinueGame()
    {
        AudioManager.Instance.PlayTone("ButtonClick");
        // AdsSuccess is the callback passed to the ad plugin.
        PluginManager.Instance.ShowRewardAds(AdsSuccess);
    }

    /// <summary>
    /// Pops the game-over view and posts "GameStart" then "NextProcess" without resetting
    /// currEnterProcess or currCoinReward, so play resumes at the same process with coins kept;
    /// FightSceneView answers "NextProcess" by refreshing its texts.
    /// </summary>
    public void AdsSuccess()
    {
        Singleton<ContextManager>.Instance.Pop();
        Singleton<XJEventManager>.Instance.PostNotification("GameStart", this, new System.EventArgs());
        Singleton<XJEventManager>.Instance.PostNotification("NextProcess", this, new System.EventArgs());
    }

    /// <summary>
    /// Posts the same notifications as AdsSuccess, but zeroes the process index and coin reward
    /// first, so the level shows 1 again.
    /// </summary>
    void RestartGame()
    {
        Singleton<ContextManager>.Instance.Pop();
        GameData.Instance.dataUnion.currEnterProcess = 0;
        GameData.Instance.dataUnion.currCoinReward = 0;
        Singleton<XJEventManager>.Instance.PostNotification("GameStart", this, new System.EventArgs());
        Singleton<XJEventManager>.Instance.PostNotification("NextProcess", this, new System.EventArgs());
    }

    /// <summary>
    /// Clears the same progress values as RestartGame, then loads the "MainGame" scene instead of
    /// posting notifications.
    /// </summary>
    void BackToMenu()
    {
        Singleton<ContextManager>.Instance.Pop();
        GameData.Instance.dataUnion.currEnterProcess = 0;
        GameData.Instance.dataUnion.currCoinReward = 0;
        SMSceneManager.Instance.LoadScreen("MainGame");
    }

    T findComponentInChildren<T>(string path)
    {
        var pathTransform = transform.Find(path);
        if (pathTransform == null)
        {
            print("sdfsdf");
        }
        return transform.Find(path).GetComponent<T>();
    }
}
