/// <summary>
/// The platform SDK that a build signs in and pays with.
/// </summary>
public enum SDKTab
{
    None,
}
