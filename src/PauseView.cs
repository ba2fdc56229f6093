/*
 * Defines the pause dialog's context and view. InitOnce pauses the TimeManager and wires the menu
 * and continue buttons. Continue unpauses and pops the context; menu pops it, resets the process
 * index and loads "MainGame". OnDisable also unpauses and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class PauseViewContext : BaseContext
{
    public PauseViewContext() : base(new UIType("View/FightScene/PauseView"))
    {
    }
}

public class PauseView : BaseView
{
    public Button ReturnMenu_Button;
    public Button KeepGoing_Button;

    void Awake()
    {

    }

    void Start()
    {

    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
        // UnPause runs here as well as in KeepGoing, so leaving by the menu button or being
        // disabled any other way also resumes time.
        TimeManager.Instance.UnPause(true);
        Destroy(gameObject);
    }

    void OnDestroy()
    {

    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        // Time is paused before the buttons are wired, as soon as the view is first set up.
        TimeManager.Instance.Pause(true);
        GetUIComponents();
        InitUIComponents();
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Destroy(gameObject);
    }

    public override void OnResume(BaseContext context)
    {

        base.OnResume(context);
    }

    void GetUIComponents()
    {
        ReturnMenu_Button = findComponentInChildren<Button>("BackToMenu_Button");
        KeepGoing_Button = findComponentInChildren<Button>("Continue_Button");
    }

    void InitUIComponents()
    {
        ReturnMenu_Button.onClick.AddListener(BackToMenu);
        KeepGoing_Button.onClick.AddListener(KeepGoing);
    }

    void BackToMenu()
    {
        AudioManager.Instance.PlayTone("ButtonClick");
        Singleton<ContextManager>.Instance.Pop();
        // Unlike the game-over menu path, currCoinReward is not cleared here.
        GameData.Instance.dataUnion.currEnterProcess = 0;
        SMSceneManager.Instance.LoadScreen("MainGame");
    }

    void KeepGoing(){
        TimeManager.Instance.UnPause(true);
        AudioManager.Instance.PlayTone("ButtonClick");
        Singleton<ContextManager>.Instance.Pop();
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
