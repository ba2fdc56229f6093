/*
 * Quit confirmation dialog. InitOnce fills its texts from localization keys, wires confirm to end
 * the process and wires cancel to pop the context. Entering and exiting only show and hide the
 * GameObject, so the same instance is reused. The static Instance tracks whether the dialog is
 * currently enabled, which HomeSceneView checks on Escape.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class QuitGameView : BaseView
{
    private Button quitYes;
    private Button quitNo;
    private Text describe;
    private Text quitYesText;
    private Text quitNoText;
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so it is non-null exactly while the dialog's
    /// GameObject is active.
    /// </summary>
    public static QuitGameView Instance;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        quitYes = transform.Find("confirm").GetComponent<Button>();
        quitNo = transform.Find("cancel").GetComponent<Button>();
        describe = transform.Find("Image/Image/Text").GetComponent<Text>();
        quitYesText = transform.Find("confirm/Text").GetComponent<Text>();
        quitNoText = transform.Find("cancel/Text").GetComponent<Text>();
        describe.text = LTLocalization.GetText("67");
        quitYesText.text = LTLocalization.GetText("92");
        quitNoText.text = LTLocalization.GetText("49");
        quitYes.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("ButtonClick");
            Process.GetCurrentProcess().Kill(); //点击之后直接退出应用
        });
        // Cancel's listeners are cleared first, so only this pop handler stays attached.
        quitNo.onClick.RemoveAllListeners();
        quitNo.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("ButtonClick");
            ContextManager.Instance.Pop();
        });
    }

    private void OnEnable()
    {
        Instance = this;
    }

    private void OnDisable()
    {
        Instance = null;
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
}
