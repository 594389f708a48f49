/// <summary>
/// What starts a newbie guide (NewbiGuideConfig.ActionType): reaching a stage, reaching a level,
/// or coming back from a battle.
/// </summary>
public enum GuideType
{
    Stage,
    Level,
    Battle
}
