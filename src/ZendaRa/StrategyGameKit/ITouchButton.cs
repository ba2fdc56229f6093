namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Touch Button
    /// 触碰
    /// </summary>
    /// <remarks>触发--控制角色的移动</remarks>
    public interface ITouchButton
    {
        /// <summary>
        /// The states are separate bits, so a mask test against ANY matches any of them.
        /// </summary>
        ButtonState ButtonState { get; }
    }
}
