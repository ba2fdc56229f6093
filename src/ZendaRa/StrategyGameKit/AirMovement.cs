namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The movement that takes control while the character is in the air.
    /// </summary>
    public class AirMovement : Movement
    {
        public override Movement Init(Character character)
        {
            characterState = CharacterState.Air;
            return base.Init(character);
        }
    }
}
