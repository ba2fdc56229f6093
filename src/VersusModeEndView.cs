/*
 * Defines the context and view shown at the end of a Duel round. InitOnce finds the WINButtons
 * children and wires restart and menu. Restart pops the view, posts "GameStart" and redraws the
 * fight HUD through FightSceneView.Instance. Menu pops the view and loads "MainGame", and OnExit
 * destroys the view object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class VersusModeEndViewContext : BaseContext
{
    public VersusModeEndViewContext() : base(new UIType("View/FightScene/VersusModeEndView"))
    {}
}

public class VersusModeEndView : BaseView
{
    public Button restartButton;
    public Button returnToMenuButton;
    public Transform title;

    int winText;
    int loseXJText;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);

        GetUIComponent();
        restartButton.onClick.AddListener(Restart);
        returnToMenuButton.onClick.AddListener(ReturnToMenu);
    }

    void ReturnToMenu()
    {
        Singleton<ContextManager>.Instance.Pop();
        SMSceneManager.Instance.LoadScreen("MainGame");
        AudioManager.Instance.PlayTone("ButtonClick");
    }

    void Restart()
    {
        AudioManager.Instance.PlayTone("ButtonClick");
        Singleton<ContextManager>.Instance.Pop();
        Singleton<XJEventManager>.Instance.PostNotification("GameStart", this, new EventArgs());
        // Called directly through the static instance rather than through "NextProcess"; in Duel
        // this only redraws the hearts.
        FightSceneView.Instance.UpdateText(null, new EventArgs());
    }
    
    void GetUIComponent()
    {
        returnToMenuButton = transform.Find("WINButtons/Menu_Button").GetComponent<Button>();
        restartButton = transform.Find("WINButtons/Restart_Button").GetComponent<Button>();
    }
    
    public override void OnExit(BaseContext context)
    {
        Destroy(gameObject);
        base.OnExit(context);
    }
}
