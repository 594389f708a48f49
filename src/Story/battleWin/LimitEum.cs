/// <summary>
/// The LimitType values under the name the battle-win screen uses.
/// </summary>
public static class LimitEum
{
    public const LimitType Level = LimitType.Level;
}
