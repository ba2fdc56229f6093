using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

//广告和钻石展示
public class AdsAndCoinDisplay : MonoBehaviour {
	/// <summary>
	/// When true both buttons get click handlers; when false they are hidden and the panel only
	/// shows the counts.
	/// </summary>
	public bool OperateOrOnlyShow;
	public Button AdsButton;//广告按钮
	public Button CoinButton;//价钱按钮


	public Text adsText;//广告的广告数
	public Text coinText;//价钱的钻石数

	// Use this for initialization
	void Start () {
		InitButton();
		// Subscribed after InitButton so coinText is already found when the first refresh runs.
		GameData.Instance.profileData.goldRefreshEvent += refresh;
		
	}

	void refresh() {
		
		adsText.text = GameData.Instance.profileData.VideoNum.ToString();
		
		StartCoroutine(goldRefresh());
	
	}

	// Update is called once per frame
	void Update () {
		
	}

	//初始化所有按钮
	void InitButton() {
		AdsButton = findComponentInChildren<Button>("Ads/WatchAds");
		CoinButton = findComponentInChildren<Button>("Coin/BuyCoin");
		adsText = findComponentInChildren<Text>("Ads/AdsText");
		coinText = findComponentInChildren<Text>("Coin/CoinText");

		coinText.text = GameData.Instance.profileData.Coin.ToString();
		adsText.text = GameData.Instance.profileData.VideoNum.ToString();
		if (OperateOrOnlyShow)
		{
			AdsButton.onClick.AddListener(WatchAds);
			CoinButton.onClick.AddListener(Purchase);
		}
		else {
			AdsButton.gameObject.SetActive(false);
			CoinButton.gameObject.SetActive(false);
		}
	}

	//购买价钱
	void Purchase() {
		Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
	}

	//看广告购买
	void WatchAds() {

	}



	/// <summary>
	/// The path is relative to this transform; a missing child is logged, then the second Find
	/// returns null and GetComponent throws.
	/// </summary>
	T findComponentInChildren<T>(string path) {

		if (transform.Find(path) == null) {
			print("sdfsdf");
		}
		return transform.Find(path).GetComponent<T>();
	}

	// Enabled again after OnDisable: subscribes again and shows the counts missed meanwhile. The
	// first time, coinText is not yet found and Start subscribes.
	void OnEnable() {
		if (coinText != null) {
			GameData.Instance.profileData.goldRefreshEvent += refresh;
			refresh();
		}
	}

	void OnDisable() {
		GameData.Instance.profileData.goldRefreshEvent -= refresh;
	}

	//成功后滚动
	IEnumerator goldRefresh() {
		for (int i = 0; i < 100; i++)
		{
			yield return null;
			int currentNum = int.Parse(coinText.text);
			// Moves a Time.deltaTime share of the gap and truncates, e.g. 0 toward 1000 at 60 fps
			// gives (int)16.7 = 16.
			currentNum = (int)Mathf.Lerp(currentNum, GameData.Instance.profileData.Coin, Time.deltaTime);
			coinText.text = currentNum.ToString();
		}
		// Snap to the exact value, since truncated steps may stop short of it.
		coinText.text = GameData.Instance.profileData.Coin.ToString();
	}
}
