namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The short aim line: a LineScript of its own type.
    /// </summary>
    public class SmallLineScript : LineScript
    {
    }
}
