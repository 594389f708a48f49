/// <summary>
/// What a LimitConfig's TargetCount counts before its feature opens.
/// </summary>
public enum LimitType
{
    /// <summary>The role's level.</summary>
    Level = 0
}
