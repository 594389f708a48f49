/// <summary>
/// 斩 (special skill) button states: the bar fills (UnFull), is full while skills are locked (Idle),
/// can be pressed (Full), and is being used (Active).
/// </summary>
public enum SpecailSkillState
{
    UnFull,
    Idle,
    Full,
    Active
}
