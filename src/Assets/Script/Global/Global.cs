using System.Collections.Generic;

/// <summary>
/// What the whole game shares: the chosen game server, the signed-in user and role, and the opponent chosen
/// for the next fight.
/// </summary>
public class Global
{
    /// <summary>
    /// The address of the chosen game server.
    /// </summary>
    public static string ServerSource = string.Empty;

    /// <summary>
    /// Set to the signed-in user and the role played. As static reference fields, both are null
    /// until assigned.
    /// </summary>
    public static User CurrentUser;
    public static Role CurrentRole;

    /// <summary>
    /// The strong enemy chosen for the next fight.
    /// </summary>
    public static StrongEnimyCreateConfig enimyCreateConfig;

    /// <summary>
    /// The arena opponent chosen for the next fight, and its line-up.
    /// </summary>
    public static JjcRole ChallengeRole;
    /// <summary>
    /// The line-up of ChallengeRole. Replace it together with ChallengeRole so the opponent and its
    /// heroes match.
    /// </summary>
    public static Dictionary<int, HeroSimpleConfig> ChallengeRoleZhenConfig;

    /// <summary>
    /// The Android package whose GameSdk class the platform calls go to.
    /// </summary>
    public const string PackageForAndroid = "com.cardgame.sanguo";

    /// <summary>
    /// Whether the main scene may be turned by touch.
    /// </summary>
    public static bool SceneCanTouch = true;
}
