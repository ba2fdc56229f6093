/*
 * Binds a button to a cost in watched videos. Init shows adsNeed in green or red against the
 * profile's video count. A click then either plays a reward ad that adds one video, or spends
 * adsNeed videos and calls successEvent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
	public class ButtonAds : MonoBehaviour {
		public Text adsText;
		private ZendaRaObject zendaRaObject;

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

		//初始化点击事件,失败后事件
		public void Init(ZendaRaObject zendaRaObject, System.Action successEvent)
		{
			this.zendaRaObject = zendaRaObject;
			//绑定点击事件
			Button button = GetComponent<Button>();

			if (button == null)
			{
				Debug.LogError("CoinButton 为空");
				return;
			}

			if (adsText != null) {
				int currentAds = GameData.Instance.profileData.VideoNum;
				adsText.text = string.Empty + zendaRaObject.adsNeed;

				// For example, adsNeed 3 with VideoNum 5 shows green, and a click spends 3,
				// leaving 2. The colour is set only in Init.
				if (currentAds >= zendaRaObject.adsNeed)
				{
					adsText.color = Color.green;
				}
				else {
					adsText.color = Color.red;
				}
			}

			// Clearing the listeners first keeps repeated Init calls from stacking click handlers.
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
				AudioManager.Instance.PlayTone("ButtonClick");

				// With too few videos only PlayAdsFunc runs: nothing is spent and the ad adds one.
				if (GameData.Instance.profileData.VideoNum < zendaRaObject.adsNeed)
				{
					//播放视频,成功后的事件
					PlayAdsFunc();
				}
				else
				{
					// With a null successEvent, nothing is spent.
					if (successEvent != null)
					{
						GameData.Instance.profileData.VideoNum -= zendaRaObject.adsNeed;
						successEvent(); 
					}
				}
			});
		}

	   

		//播放广告
		private void PlayAdsFunc()
		{
			PluginManager.Instance.ShowRewardAds(() => GameData.Instance.profileData.VideoNum++);
		}


	}
}
