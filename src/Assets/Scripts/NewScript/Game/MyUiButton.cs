/*
 * Holds the state of a button inside a UiEmbattle: its type, the current card and mode, and a
 * commit flag that is cleared whenever the object is disabled.
 */
using Spine;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using AnimationState = Spine.AnimationState;

public class MyUiButton : MonoBehaviour
{
    #region 主城战力按钮

    public GameObject guide;
    public CardItem CurrentCard;
    public int CurrentMode;
    public GameObject CurrentOb;
    public bool HasCommit;
    private UiEmbattle _uiEmbattle;

    public UILabel MyLabel;

    public enum ButtonType
    {
        /// <summary>
        /// 提交
        /// </summary>
        Commit,

        /// <summary>
        /// 详情
        /// </summary>
        Details,

        /// <summary>
        /// 切换式神
        /// </summary>
        ChangeMode
    }

    public int step;
    public ButtonType MyButtonType;

    void Start()
    {
        // Reads the tutorial step from the role info, which must already be loaded; only step 3
        // shows the guide object.
        step = UIDataManager.Instance.role.RoleInfo.TutorialStep;
        _uiEmbattle = NGUITools.FindInParents<UiEmbattle>(transform.parent);
        switch (step)
        {
            case 3:
                guide.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Gathers the _id of every hero in every enemy wave, then the CardId of each player team hero;
    /// duplicates are kept.
    /// </summary>
    private List<string> GetResMs()
    {
        var listIds = new List<string>();

        foreach (var waveConfig in DataSource.CurrentEnemyZhen.Waves)
        {
            listIds.AddRange(waveConfig.Heros.Select(heroInfo => heroInfo.Value._id));
        }
        foreach (var hero in DataSource.CurrentPlyaerTeam)
        {
            var uuid = hero.hero.CardId;
            listIds.Add(uuid);
        }

        return listIds;
    }

    void OnDisable()
    {
        // Cleared on disable, so the button starts uncommitted each time it is shown again.
        HasCommit = false;
    }

    #endregion
}
