/*
 * Bit flags for a touch button: DOWN 1, HELD 2 and UP 4, with ANY 7 holding all three bits.
 */
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// <para>玩家与游戏的交互方式。 </para>
    /// <para>玩家与角色的交互：移动、攻击(也许会有更多的技能释放)、也许会有更多的操作方式。</para>
    /// </summary>

    public enum ButtonState
    {
            NONE = 0,
            DOWN = 1,
            HELD = 1 << 1,
            UP = 1 << 2,

            ANY = 7
    }
    
}
