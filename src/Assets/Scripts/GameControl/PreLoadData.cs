/// <summary>
/// Data read ahead once the main scene is entered: the stage the role has reached, the heroes that the
/// store shows, the stage records (stars and times left) that the dungeons read, and the systems opened by a
/// new level.
/// </summary>
public class PreLoadData
{
    static PreLoadData instance;

    public static PreLoadData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PreLoadData();
            }
            return instance;
        }
    }

    // The role level for which the open systems are known.
    private int checkedLevel;

    public void Init()
    {
        Role role = UIDataManager.Instance.role;
        if (role != null && role.RoleInfo != null)
        {
            checkedLevel = role.RoleInfo.Level;
        }
        GetStageInfo();
        Cmds1.GetShowCard(data => UIDataManager.Instance.ShowCardConfig = data);
        Cmds1.GetMapStarList(record => UIDataManager.Instance.stageClearRecord = record);
    }

    /// <summary>
    /// Reads the stage that the role has reached, so that the battle screen has it at hand.
    /// </summary>
    public void GetStageInfo()
    {
        Role role = UIDataManager.Instance.role;
        if (role == null || role.RoleInfo == null || role.RoleInfo.LastChapter <= 0)
        {
            return;
        }
        UIDataManager.Instance.GetStageInfo(role.RoleInfo.LastChapter, role.RoleInfo.LastStage, stage => { });
    }

    /// <summary>
    /// After the role's level changed, asks the server which systems are open now.
    /// </summary>
    public void CheckSystemOpen()
    {
        Role role = UIDataManager.Instance.role;
        if (role == null || role.RoleInfo == null || role.RoleInfo.Level == checkedLevel)
        {
            return;
        }
        checkedLevel = role.RoleInfo.Level;
        Cmds1.GetLimitDic(limitDic =>
        {
            role.LimitDic = limitDic;
        });
    }
}
