/// <summary>
/// An ability that holds state and does not act by itself.
/// </summary>
public class PassiveAbility : Ability
{
}
