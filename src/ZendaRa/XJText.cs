using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    /// <summary>
    /// Sets the Text on this object to the LTLocalization text of textKey at Start.
    /// </summary>
    public class XJText : MonoBehaviour
    {
        public int textKey;

        private void Start()
        {
            GetComponent<Text>().text = LTLocalization.GetText(textKey.ToString());
        }
    }
}
