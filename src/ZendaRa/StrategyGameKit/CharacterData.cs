namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 角色配置数据 (ICharacter.CharacterData)。这个游戏的角色用 NPCData 和 WeaponData, 这里没有内容。
    /// </summary>
    public class CharacterData
    {
    }
}
