/*
 * Declares the context for the no-ads view and the view itself. In Start the view finds its back
 * and buy buttons by child path, then wires back to play a click sound and pop the context stack.
 */
using System;
using ZendaRa;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

public class NOADSViewContext:BaseContext
{

    public NOADSViewContext():base(new UIType("View/Common/NOADSView"))
    {
    }

}
public class NOADSView : BaseView {
    public Button back;
    public ButtonIap confirm;

    // Use this for initialization
    void Start() {
        GetUIComponent();
        InitUIComponent();
    }

    // Update is called once per frame
    void Update() {
    }

    void GetUIComponent()
    {
        // The paths are relative to this view's transform, so renaming the Back or BuyButton
        // children breaks the lookup.
        back =findComponentInChildren<Button>("Back");
        confirm = findComponentInChildren<ButtonIap>("BuyButton");
    }

    void InitUIComponent()
    {
        back.onClick.AddListener(() => {
            AudioManager.Instance.PlayTone("ButtonClick");
            Singleton<ContextManager>.Instance.Pop();
        });

    }

    void Confirm()
    {
    }

    /// <summary>
    /// Expects args to be IapEventArgs; an unsuccessful result leaves IsBuyAds unchanged.
    /// </summary>
    void SuccessFunc(object sender,EventArgs args)
    {
        IapEventArgs eventArgs = (IapEventArgs)args;
        if (eventArgs.Success)
            GameData.Instance.profileData.IsBuyAds = true;
    }


    T findComponentInChildren<T>(string path) {

        if (transform.Find(path) == null) {
            print("sdfsdf");
        }
        return transform.Find(path).GetComponent<T>();
    }
}
