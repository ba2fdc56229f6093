using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Text table, a data asset at Resources/Localization: keys[i] names texts[i]. GetText gives
    /// the key itself for a key that is not in the table.
    /// </summary>
    public class LTLocalization : ScriptableObject
    {
        private const string TABLE_PATH = "Localization";

        private static Dictionary<string, string> textDictionary;

        public string[] keys;
        public string[] texts;

        public static string GetText(string key)
        {
            if (textDictionary == null)
            {
                LTLocalization table = Resources.Load<LTLocalization>(TABLE_PATH);
                textDictionary = new Dictionary<string, string>();
                for (int i = 0; i < table.keys.Length; i++)
                {
                    textDictionary[table.keys[i]] = table.texts[i];
                }
            }

            string text;
            if (textDictionary.TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }
    }
}
