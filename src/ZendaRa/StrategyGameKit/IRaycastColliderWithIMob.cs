/*
 * Lets a collider hold, read and replace the IMob it is tied to.
 */
namespace ZendaRa.StrategyGameKit
{
    public interface IRaycastColliderWithIMob
    {
        IMob Mob { get; set; }
    }
}
