/// <summary>
/// What a task asks for (see TaskPermitConfig.SerializeTarget).
/// </summary>
public enum PermitType
{
    UpgradeCard,
    Evolve,
    Level,
    GetHero,
    Win,
    zhuling,
    AllWin,
    Talent,
    GetNewCard,
    Jjc,
    JjcRank,
    WinToFloor,
    Sociaty,
    Friend,
    Fatigue,
    WinEnemy,
    WinCycle,
    SkillUpdateTimes,
    Combin,
    SkillUpdate,
    Lilian,
    Charge,
    OneCharge
}
