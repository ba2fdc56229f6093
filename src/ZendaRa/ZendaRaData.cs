/*
 * A global configuration asset. Init publishes it as Instance, prefixes every IAP key with the
 * application identifier, indexes products by game id, and initializes the scene-transition and
 * font configs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa
{
    public class ZendaRaData : XJScriptableObject
    {
        public static ZendaRaData Instance;

        public ClaimTimerObject [] claimTimerArray;
        public SceneTransitionConfig sceneTransitionConfig;
        public PluginManagerConfig pluginManagerConfig;
        public FontConfig fontConfig;

        public List<IapProduct> iapProductDataList;
        public Dictionary<string, IapProduct> iapProductDataDictionary;

        public List<string> toneNameList;
        public List<string> musicNameList;

        public override void Init()
        {
            Instance = this;
            for (int i = 0; i < iapProductDataList.Count; i++)
            {
                var iapData = iapProductDataList[i];
                // Keys are rewritten in place, so each run of Init adds another prefix. For
                // example, key gems with identifier A becomes A.gems.
                iapData.iapKey = Application.identifier + "." + iapData.iapKey;
            }
            // Throws if two products share an id.
            iapProductDataDictionary = iapProductDataList.ToDictionary(dd => dd.id, dd => dd);
            sceneTransitionConfig.Init();
            fontConfig.Init();
        }
    }
}
