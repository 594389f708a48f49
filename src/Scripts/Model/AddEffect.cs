/// <summary>
/// Attribute that an EffectAdd raises; each name is the AddEffectConfig field that gets the value.
/// </summary>
public enum AddEffect
{
    AddAttack,
    AddLife,
    AddMethod,
    AddDefense,
    AddDodge,
    AddCrit,
    AddHit,
    AddAntiknock,
    AddSunderArmor,
    AddAbsorption,
    AddAttackPpercentage,
    AddLifePpercentage,
    AddMethodPpercentage,
    AddDefensePpercentage,
    AddDodgePpercentage,
    AddCritPpercentagePpercentage,
    AddHitPpercentage,
    AddAntiknockPpercentage,
    AddSunderArmorPpercentage,
    AddAbsorptionPpercentage,
    AddRecoveryPpercentage
}
