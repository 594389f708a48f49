/*
 * Mediates the level-reward activity panel. Its notification handler opens or closes the panel.
 * Init loads the activity list, from the server on first use and from UIDataManager afterwards. It
 * keeps the entries of Type 2 or -1, orders them by level and marks the ones already claimed.
 * Clicks arrive from the panel as GameObject names and are matched in a lazily built name table.
 * Each reward slot sends a claim request once the role's level is high enough, and the reply greys
 * that slot.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using Object = UnityEngine.Object;

public class LevelActivityMediator : BaseMediator
{
    private LevelActivityPanel view;
    public const string MEDIATOR_NAME = "LevelActivityMediator";
    public static LevelActivityMediator Instance;
    /// <summary>
    /// Lazily built map from notification name to a case number used by HandleNotification.
    /// </summary>
    private static Dictionary<string, int> bin;
    private static Predicate<ActivityConfig> bio; 
    /// <summary>
    /// Lazily built map from clicked GameObject name to a case number used by OnBtnClicked.
    /// </summary>
    private static Dictionary<string, int> bip; 
    private static Predicate<ActivityConfig> biq;
    private static Predicate<ActivityConfig> bir;

    public LevelActivityMediator()
        : base(MEDIATOR_NAME)
    {
        // Exposes the most recently constructed mediator through the static Instance.
        Instance = this;
        _uiLayer = UIManager.Layer.First;
    }

    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add("OPEN_LEVELACTIVITY");
        list.Add("CLOSE_LEVELACTIVITY");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string str = notification.Name;
        if (str != null)
        {
            // The table is created on the first notification and then reused by every instance.
            if (bin == null)
            {
                var dictionary = new Dictionary<string, int>(2);
                dictionary.Add("OPEN_LEVELACTIVITY", 0);
                dictionary.Add("CLOSE_LEVELACTIVITY", 1);
                bin = dictionary;
            }
            int arg;
            if (bin.TryGetValue(str, out arg))
            {
                switch (arg)
                {
                    case 0:
                        OpenView();
                        break;
                    case 1:
                        CloseView();
                        break;
                }
            }
        }
    }


    protected override void Init()
    {
        go = UITool.FindUIGameObject("LevelActivity", UITool.PanelType.Center);
        baseView = view = new LevelActivityPanel(go);
        base.Init();
        // The list is requested only when not cached; the callback stores it so later opens skip
        // the request.
        if (UIDataManager.Instance.activtyConfigList == null)
            Cmds1.GetActivityList((List<ActivityConfig> list) =>
            {
                UIDataManager.Instance.activtyConfigList = list;
                show(list.FindAll(a => a.Type == 2 || a.Type == -1));
            });
        else
            show(UIDataManager.Instance.activtyConfigList.FindAll(a => a.Type == 2 || a.Type == -1));
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        string a = btnName;
        if (a == null)
        {
            return;
        }
        Dictionary<string, int> dictionary;
        if ((dictionary = bip) == null)
        {
            dictionary = new Dictionary<string, int>(9);
            dictionary.Add("Btn_Close", 0);
            dictionary.Add("EDBtn", 1);
            dictionary.Add("Panel_bg", 2);
            dictionary.Add("textureSprite1", 3);
            dictionary.Add("textureSprite2", 4);
            dictionary.Add("textureSprite3", 5);
            dictionary.Add("textureSprite4", 6);
            dictionary.Add("textureSprite5", 7);
            dictionary.Add("textureSprite6", 8);
            bip = dictionary;
        }
        int arg;
        if (!dictionary.TryGetValue(a, out arg))
        {
            return;
        }
        switch (arg)
        {
            case 0:
                Close();
                break;
            case 1:
                if (view != null)
                {
                    // EDBtn shows panel_bg, and a click on panel_bg itself hides it again.
                    NGUITools.SetActive(view.panel_bg, true);
                }
                break;
            case 2:
                if (view != null)
                {
                    NGUITools.SetActive(view.panel_bg, false);
                }
                break;
            // Slots 1 to 6 pass their slot number, reward id and required level, running from
            // level 5 up to level 50.
            case 3:
                OnBtnClicked(1, "H002", 5);
                break;
            case 4:
                OnBtnClicked(2, "H003", 10);
                break;
            case 5:
                OnBtnClicked(3, "H004", 20);
                break;
            case 6:
                OnBtnClicked(4, "H005", 30);
                break;
            case 7:
                OnBtnClicked(5, "H006", 40);
                break;
            case 8:
                OnBtnClicked(6, "H007", 50);
                break;
         }
    }

    private void OnBtnClicked(int num, string id, int level)
    {
        // Below the required level, only a message is shown and no request is sent.
        if (level > UIDataManager.Instance.role.RoleInfo.Level)
        {
            UITool.ShowFloatMsg(Localization.Get("达到指定的等级后可领取"), 2f);
            return;
        }
        UITool.ShowLoading(true, true, string.Empty);
        // GoldType is set before the request, ahead of the LogUserGold call in the reply.
        StatisticsManager.Instance.GoldType = 6;
        Cmds1.AcitivtyReward(id, delegate(RewardConfig list)
        {
            // Slot num - 1 lines up with show, which lists the rewards by ascending level.
            view.vociltextureList[num - 1].color = Color.gray;
            // An alpha of 1 shows the slot's marker sprite, the same as show uses for a reward
            // that is already claimed.
            view.SpriteList[num - 1].alpha = 1f;
            UITool.ShowLoading(false, true, string.Empty);
            UIDataManager.Instance.AddRewardData(list, false, true);
            UITool.ShowFloatMsg(Localization.Get("奖励领取成功"), 2f);
            Update();
            StatisticsManager.Instance.LogUserGold();
        });
    }

    private void show(List<ActivityConfig> data)
    {
        // The comparer sorts by descending level, and Reverse turns the result to ascending, so
        // index 0 is the lowest level.
        data.Sort(SortlevelActivity);
        data.Reverse();
        // With seven entries, the one labelled at level 50 is removed, leaving six for the six
        // slots of the panel.
        if (data.Count == 7)
        {
            ActivityConfig item = data.Find(a => a.GetForStr == "等级(50)");
            data.Remove(item);
        }
        for (int i = 0; i < data.Count; i++)
        {
            // An IsRewardCanGet of 1 is drawn as claimed: the texture is grey and the marker is
            // visible, otherwise white with the marker hidden.
            if (data[i].IsRewardCanGet == 1)
            {
                view.vociltextureList[i].color = Color.gray;
                view.SpriteList[i].alpha = 1f;
            }
            else
            {
                view.vociltextureList[i].color = Color.white;
                view.SpriteList[i].alpha = 0f;
            }
        }
    }

    public static int SortlevelActivity(ActivityConfig a, ActivityConfig b)//降序
    {
        if (a != null && b != null)
        {
            // Splitting on full-width and ASCII parentheses and dropping empty parts turns a label
            // like X(30) into [X, 30], so element 1 holds the level.
            string[] va = a.GetForStr.Split(new[] {"（", "）", "(", ")"}, StringSplitOptions.RemoveEmptyEntries);
            string[] vb = b.GetForStr.Split(new[] { "（", "）", "(", ")" }, StringSplitOptions.RemoveEmptyEntries);
            if (int.Parse(va[1]) < int.Parse(vb[1]))
            {
                // Returns 1 when a has the lower level, so higher levels sort first; equal levels
                // or a null argument give 0.
                return 1;
            }
            if (int.Parse(va[1]) > int.Parse(vb[1]))
            {
                return -1;
            }
        }
        return 0;
    }
}
