namespace GameProtocol
{
    /// <summary>
    /// The new-activity tabs, valued as the indexes of their red dots in MainSceneManager.HasNews
    /// (32-37; 33 is the single-charge tab).
    /// </summary>
    public enum NewActivationCoe
    {
        LEIJI = 32,
        TILIHUAKE = 34,
        QIRI = 35,
        SHOUCHONG = 36,
        MEIRIXUYUAN = 37
    }
}
