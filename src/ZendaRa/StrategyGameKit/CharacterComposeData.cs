using System;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Merge recipe: two components produce characterId, with a gold cost and a success rate.
    /// </summary>
    [Serializable]
    public class CharacterComposeData
    {
        /// <summary>
        /// Npc ID
        /// </summary>
        public string characterId;
        /// <summary>
        /// 需要的第一个组件
        /// </summary>
        public string characterCompose1;
        /// <summary>
        /// 需要的第二个组建
        /// </summary>
        public string characterCompose2;

        public int gold;

        public float successRate;

        public int successNeedGold;

    }
}
