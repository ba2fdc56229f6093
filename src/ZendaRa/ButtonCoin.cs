/*
 * Binds a button to a coin price. Init shows goldNeed in green or red depending on whether the
 * profile's coins cover it. A click either deducts goldNeed and runs successEvent, or pushes the
 * buy-coin context.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    public class ButtonCoin : MonoBehaviour
    {

        public Text coinText;
        private ZendaRaObject zendaRaObject;

        //初始化点击事件,失败后事件
        public void Init(ZendaRaObject zendaRaObject, System.Action successEvent)
        {
            this.zendaRaObject = zendaRaObject;

            //绑定点击事件
            Button button = GetComponent<Button>();
            // coinText is written before the button check, so it must be assigned even when no
            // Button is present.
            coinText.text = string.Empty + zendaRaObject.goldNeed;
            if (GameData.Instance.profileData.Coin >= zendaRaObject.goldNeed)
            {
                coinText.color = Color.green;
            }
            else
            {
                coinText.color = Color.red;
            }

            if (button == null)
            {
                Debug.LogError("CoinButton 为空");
                return;
            }
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                // For example, goldNeed 50 with 120 coins deducts to 70. successEvent is called
                // without a null check, so callers must supply one.
                if (GameData.Instance.profileData.Coin >= zendaRaObject.goldNeed)
                {
                    GameData.Instance.profileData.Coin -= zendaRaObject.goldNeed;
                    successEvent();
                }

                else
                {
                    //打开钻石界面
                    Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
                }

            });
        }



    }
}
