/*
 * Start screen. Awake keeps the screen from sleeping, finds the tip text and start button, and
 * creates the framework with LoadEventSuccess as its load callback. A successful load shows a
 * localized tip and arms the start button, which then requests a game-start interstitial and loads
 * the "MainGame" screen. A network timeout only shows a different tip and leaves the button
 * without a listener.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class StartSceneView : MonoBehaviour
{
    private Text tipText;
    private Button startButton;

    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        tipText = transform.Find("startSceneView/describe").GetComponent<Text>();
        startButton = transform.Find("startSceneView/startgameButton").GetComponent<Button>();
        ZendaRaFramework.Create("Prefab/FrameWork").loadEvent = LoadEventSuccess;
    }

    private void LoadEventSuccess(LoadEvenetType type)
    {
        switch (type)
        {
            case LoadEvenetType.SUCCESS:
                tipText.gameObject.SetActive(true);
                tipText.text = LTLocalization.GetText("162");
                startButton.onClick.AddListener(LoadFightScene);
                break;

            case LoadEvenetType.NETWORK_TIMEOUT:
                tipText.gameObject.SetActive(true);
                tipText.text = LTLocalization.GetText("2");
                break;
        }
    }

    private void LoadFightScene()
    {
        // Disabling the Button component blocks further clicks, so the ad request and scene load
        // run once.
        startButton.enabled = false;
        tipText.gameObject.SetActive(false);
        PluginManager.Instance.RequestInterstitial(AdsPosition.GameStart);
        SMSceneManager.Instance.LoadScreen("MainGame");
    }
}
