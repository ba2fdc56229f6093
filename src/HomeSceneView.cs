/*
 * Home screen that waits for the framework's successful load before collecting its mode, settings,
 * shop and rank buttons. It then locks modes the profile has not unlocked and shows the sum of the
 * player's best stage numbers across four modes. Clicking a mode stores that button's list index
 * as GameData's gameMode and loads the "FightGame" screen. Settings and shop push their contexts,
 * and rank opens the plugin leaderboard. Escape opens the quit dialog, or pops the top context
 * while that dialog is showing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZendaRa;

//负责返回与进入

public class HomeSceneView : BaseView
{
    public Button rank_Button;
    public List<Button> Modes_Button_List = new List<Button>();
    public Text point;
    public GameObject adsAndCoinDisplay;
    public Button Setting_Button;
    public Button Shop_Button;

    public int currentChooseMode;

    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// UI setup waits for the framework. If none exists yet, it is created from its prefab with
    /// LoadEventSuccess as its load callback. Otherwise the existing instance counts as loaded and
    /// setup runs at once.
    /// </summary>
    private void Start()
    {
        if (ZendaRaFramework.Instance == null)
            ZendaRaFramework.Create("Prefab/FrameWork").loadEvent = LoadEventSuccess;
        else
        {
            LoadEventSuccess(LoadEvenetType.SUCCESS);
        }
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    private void ShowRankEvent()
    {
        AudioManager.Instance.PlayTone("ButtonClick");
        PluginManager.Instance.ShowLeaderBoard();
    }

    private void Update()
    {
        // QuitGameView.Instance is non-null only while the dialog is enabled. So the first Escape
        // pushes the dialog, and the next one pops whatever context is on top.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AudioManager.Instance.PlayTone("ButtonClick");
            if (QuitGameView.Instance == null)
                ContextManager.Instance.Push(new QuitGameContext());
            else
                ContextManager.Instance.Pop();
        }
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    private void GetUIComponents()
    {
        Setting_Button = findComponentInChildren<Button>("Setting_Button");
        Shop_Button = findComponentInChildren<Button>("Shop_Button");
        rank_Button = findComponentInChildren<Button>("Rank_Button");
        point = findComponentInChildren<Text>("Rank_Text");
        // Each child of "Modes" supplies its second child's Button, so the children's order fixes
        // each button's list index and therefore the GameMode it starts.
        Transform father = transform.Find("Modes");
        foreach (Transform child in father)
        {
            Modes_Button_List.Add(child.GetChild(1).GetComponent<Button>());
        }
    }

    private void InitUIComponents()
    {
        // Index 0 is never masked. A later mode i is locked when i exceeds the profile's
        // CurrUnlockMode. For example, with CurrUnlockMode 1 and four modes, indices 2 and 3 show
        // the mask with the point requirement from stageDataList[i] and are made non-interactable.
        int index = 0;
        foreach (var item in Modes_Button_List)
        {
            item.onClick.AddListener(ToFightScene);
            if (index > 0)
            {
                GameObject mask = item.transform.Find("LockMask").gameObject;
                if (index > GameData.Instance.profileData.CurrUnlockMode)
                {
                    mask.SetActive(true);
                    mask.transform.Find("Point").GetComponent<Text>().text = string.Format("Get {0} points", GameData.Instance.stageDataList[index].demandTotalPoint);
                    Modes_Button_List[index].interactable = false;
                }
                else
                {
                    mask.SetActive(false);
                    Modes_Button_List[index].interactable = true;
                }
            }
            index++;
        }

        Setting_Button.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("ButtonClick");
            ContextManager.Instance.Push(new SettingViewContext());
        });
        rank_Button.onClick.AddListener(ShowRankEvent);
        Shop_Button.onClick.AddListener(ToShopView);

        ProfileData data = GameData.Instance.profileData;

        // The displayed score is the sum of the four per-mode best stage numbers; for example, 3 +
        // 5 + 0 + 2 shows "10".
        point.text = "" + (data.MaxObstacleStageNum + data.MaxClassicalStageNum + data.MaxEscapeStageNum + data.MaxMoveStageNum);
    }

    private void ToFightScene()
    {
        AudioManager.Instance.PlayTone("ButtonClick");
        // All mode buttons share this listener, so the clicked one is recovered from the
        // EventSystem's current selection. Its list index is cast straight to GameMode, so list
        // order must match the enum order, and an object not in the list gives -1.
        Button clickedButton = EventSystem.current.currentSelectedGameObject.GetComponent<Button>();
        int index = Modes_Button_List.IndexOf(clickedButton);
        SMSceneManager.Instance.LoadScreen("FightGame");
        GameData.Instance.gameMode = (GameMode)index;
    }

    private void ToShopView()
    {
        AudioManager.Instance.PlayTone("ButtonClick");
        ContextManager.Instance.Push(new ShopViewContext());
    }

    private T findComponentInChildren<T>(string path)
    {
        var found = transform.Find(path);
        if (found == null)
        { print("sdfsdf"); }
        return transform.Find(path).GetComponent<T>();
    }

    private void LoadEventSuccess(LoadEvenetType type)
    {
        // Only SUCCESS wires the UI; any other load result leaves the screen without listeners.
        switch (type)
        {
            case LoadEvenetType.SUCCESS:
                GetUIComponents();
                InitUIComponents();
                break;
        }
    }
}
