/*
 * Settings screen opened through its context. Start finds its buttons by child path, then wires
 * the sound and music toggles, share, rate, email and back, and sets up the no-ads purchase
 * button. The two flags mirror AudioManager and drive the "off" overlay objects. A static instance
 * lets the static iap_event handler, registered while the view is enabled, disable the no-ads
 * button once that product is bought.
 */
using ZendaRa;
using ZendaRa.StrategyGameKit;
using UnityEngine;
using UnityEngine.UI;
using System;

public class SettingViewContext:BaseContext
{
    public SettingViewContext():base(new UIType("View/HomeScene/SettingView"))
    {
    }

}
public class SettingView : BaseView
{


    /// <summary>
    /// Set only by the first SettingView to wake; later ones leave it pointing at the first, and
    /// Success reaches the view through it.
    /// </summary>
    public static SettingView instance;

    #region Button属性

    public Button soundOnOrOff;
    public Button musicOnOrOff;
    public Button sendMessage;

    public Button share;
    public Button myFavourite;
    public ButtonIap noAds;
    public Button backBtn;

    public GameObject musicOff;
    public GameObject soundOff;

    
    #endregion

    private bool isMusicOn;
    private bool isSoundOn;

    #region 状态


    /// <summary>
    /// The setter also toggles musicOff, so GetUIComponent must assign musicOff before the setter
    /// first runs.
    /// </summary>
    public bool IsMusicOn
    {
        set
        {
            isMusicOn = value;
            musicOff.SetActive(!IsMusicOn);
        }

        get { return isMusicOn; }
    }

    public bool IsSoundOn
    {
        set
        {
            isSoundOn = value;
            soundOff.SetActive(!IsSoundOn);
        }

        get { return isSoundOn; }
    }
    #endregion

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
    }

    // Use this for initialization
    void Start()
    {
        GetUIComponent();
        InitUIComponent();
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // Destroying the view object also fires OnDisable, which removes the iap_event listener.
        Destroy(gameObject);
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void InitUIComponent()
    {
        backBtn.onClick.AddListener(() => {
            Singleton<ContextManager>.Instance.Pop();
            AudioManager.Instance.PlayTone("ButtonClick");
        });

        soundOnOrOff.onClick.AddListener(SoundOnOrOff);
        musicOnOrOff.onClick.AddListener(MusicOnOrOff);
        share.onClick.AddListener(Share);
        myFavourite.onClick.AddListener(Favourite);

        // When ads are already disabled, the button is only made non-interactable and never
        // receives product data.
        if (PluginManager.Instance.AdsDisable == true)
        {
            //关闭按钮
            noAds.GetComponent<Button>().interactable = false;
        }
        else
        {
            //开启购买购物按钮
            noAds.Init(ZendaRaData.Instance.iapProductDataDictionary["1000"]);
            noAds.GetComponent<Button>().interactable = true;
        }

        sendMessage.onClick.AddListener(SendMessages);

        // The toggles start from AudioManager's stored state; the setters already set the
        // overlays, and the next two lines set them again.
        IsMusicOn = AudioManager.Instance.MusicStatus;
        IsSoundOn = AudioManager.Instance.SoundStatus;


        soundOff.SetActive(!IsSoundOn);
        musicOff.SetActive(!IsMusicOn);
    }

    void OnEnable()
    {
        // Registered in OnEnable, which runs before Start, and removed in OnDisable, so purchases
        // are handled only while the view is active.
        Singleton<XJEventManager>.Instance.AddListener("iap_event", Success);
    }

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener("iap_event", Success);
    }
    #region button function Event

    void SoundOnOrOff()
    {

        IsSoundOn = !IsSoundOn;
        AudioManager.Instance.SoundStatus = IsSoundOn;
        AudioManager.Instance.PlayTone("ButtonClick");
        
    }

    void MusicOnOrOff()
    {
        IsMusicOn = !IsMusicOn;
        AudioManager.Instance.MusicStatus = IsMusicOn;
        AudioManager.Instance.PlayTone("ButtonClick");
    }

    void Share()
    {
        AudioManager.Instance.PlayTone("ButtonClick");
        Utility.Share();
    }
    void Favourite()
    {
        ZendaRa.Utility.RateUs();
        AudioManager.Instance.PlayTone("ButtonClick");
    }

    void SendMessages()
    {
        ZendaRa.Utility.SendEmail(ZendaRa.ZendaRaData.Instance.pluginManagerConfig.developerEmail);
        AudioManager.Instance.PlayTone("ButtonClick");
    }

    void GetUIComponent()
    {
        soundOnOrOff = findComponentInChildren<Button>("SoundOnOrOff");
        musicOnOrOff = findComponentInChildren<Button>("MusicOnOrOff");
        myFavourite = findComponentInChildren<Button>("MyFavourite");
        share = findComponentInChildren<Button>("Share");
        sendMessage = findComponentInChildren<Button>("Message");
        noAds = findComponentInChildren<ButtonIap>("NoAds");
        backBtn = findComponentInChildren<Button>("Back");

        // Each toggle's first child is its "off" overlay, so the hierarchy must keep that child at
        // index 0.
        musicOff = musicOnOrOff.transform.GetChild(0).gameObject;
        soundOff = soundOnOrOff.transform.GetChild(0).gameObject;

    }

    #endregion

        T findComponentInChildren<T>(string path)
    {
        if (transform.Find(path) == null)
        {
            print("sdfsdf");
        }
        return transform.Find(path).GetComponent<T>();
    }


    //无广告购买成功
    public static void Success(object sender, EventArgs args)
    {
        IapEventArgs eventArgs = (IapEventArgs)args;
        // Only a successful purchase of the product stored under key "1000" counts; other products
        // arriving on iap_event are ignored.
        if (eventArgs.Success==true && eventArgs.iapProductId== ZendaRaData.Instance.iapProductDataDictionary["1000"].id)
        {
            // Goes through the static instance, so the button disabled is the one on the first
            // SettingView.
            instance.noAds.GetComponent<Button>().interactable = false;
            PluginManager.Instance.SetDontShowAds();
        }
    }
}
