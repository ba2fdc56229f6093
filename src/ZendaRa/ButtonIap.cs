using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    /// <summary>
    /// Purchase button: Init shows the product's price tag on the Text below the button and makes
    /// a click buy the product.
    /// </summary>
    public class ButtonIap : MonoBehaviour
    {
        public void Init(IapProduct iapProduct)
        {
            Text priceText = GetComponentInChildren<Text>();
            if (priceText != null)
            {
                priceText.text = iapProduct.priceTag;
            }

            Button button = GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                AudioManager.Instance.PlayTone("ButtonClick");
                XJIAPManager.Instance.BuyProduct(iapProduct.id);
            });
        }
    }
}
