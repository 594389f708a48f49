/// <summary>
/// Kind of a stage (ZhenConfig.ZhenType); ZhouA-ZhouD are the weekly limited stages, 0 any other.
/// </summary>
public enum ZhenType
{
    ZhouA = 1,
    ZhouB = 2,
    ZhouC = 3,
    ZhouD = 4
}
