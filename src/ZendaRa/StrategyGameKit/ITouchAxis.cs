/*
 * Exposes a single read-only float Value for a touch axis.
 */
namespace ZendaRa.StrategyGameKit
{
    public interface ITouchAxis
    {
        float Value { get; }
    }
}
