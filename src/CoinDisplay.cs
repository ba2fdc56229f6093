/*
 * Shows the profile's coin count in coinText, redrawn on enable and whenever goldRefreshEvent
 * fires; the button only plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinDisplay : MonoBehaviour {
	public Text coinText;
	public Button coinBtn;

	// Use this for initialization
	void Start () {
		coinBtn.onClick.RemoveAllListeners();
		coinBtn.onClick.AddListener(CoinButtonClick);
		Refresh();
	}

	void CoinButtonClick() {
		ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
	}

	void OnEnable()
	{ 
		Refresh();
		GameData.Instance.profileData.goldRefreshEvent += Refresh;

	}

	void OnDisable()
	{ 
		// The display is subscribed only between OnEnable and OnDisable, and OnEnable's Refresh
		// catches up on missed changes.
		if (GameData.Instance != null)
		{
			GameData.Instance.profileData.goldRefreshEvent -= Refresh;
		}

	}

	void Refresh()
	{
		coinText.text = GameData.Instance.profileData.Coin.ToString();
	}
}
