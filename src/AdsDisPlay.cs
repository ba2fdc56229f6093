/*
 * Shows the profile's video count and lets the player watch a reward ad; the ad adds one to that
 * count and redraws the text through adsFinished.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsDisPlay : MonoBehaviour {
	public Text adsText;
	public Button watchAdsButton;

	// Use this for initialization
	void Start() {
		watchAdsButton.onClick.RemoveAllListeners();
		watchAdsButton.onClick.AddListener(watchAds);
	}


	void OnEnable() {
		Refresh();

		GameData.Instance.profileData.adsRefreshEvent += Refresh;
	}


	void OnDisable() {
		if (ZendaRa.StrategyGameKit.StrategyGameData.Instance != null)
		{
			GameData.Instance.profileData.adsRefreshEvent -= Refresh;
		}
	}

	public void Refresh() {
		if (adsText != null) {
			adsText.text = GameData.Instance.profileData.VideoNum.ToString();
		}
	}

	void watchAds() {
		ZendaRa.AudioManager.Instance.PlayTone("UI_Click");

		// adsFinished is only the callback handed to the ad plugin, so the count grows when the
		// plugin invokes it.
		ZendaRa.PluginManager.Instance.ShowRewardAds(adsFinished);
	}

	void adsFinished() {
		GameData.Instance.profileData.VideoNum++;
		Refresh();
	}
}
