/// <summary>
/// The override has an empty body, so applying this option leaves the ability unchanged.
/// </summary>
public class KOption_IGNORE_DEF : KOption
{
    public override void ApplyAbility()
    {

    }
}
