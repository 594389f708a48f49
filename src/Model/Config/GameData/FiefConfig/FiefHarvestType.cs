/// <summary>
/// Kinds of goods a fief yields (keys of FiefCountyLogConfig.FiefHarvest); the server numbers them,
/// the client only carries them.
/// </summary>
public enum FiefHarvestType
{
}
