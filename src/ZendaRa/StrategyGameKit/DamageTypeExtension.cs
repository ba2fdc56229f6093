/*
 * Returns a DamageType's member name through the enum's ToString.
 */
namespace ZendaRa.StrategyGameKit
{
    public static class DamageTypeExtension
    {
        public static string AsString(this DamageType type)
        {
            return type.ToString();
        }
    }
}
