/// <summary>
/// Whether an equipment config is a fragment (0: a whole piece).
/// </summary>
public enum IsFragment
{
    Yes = 1
}
