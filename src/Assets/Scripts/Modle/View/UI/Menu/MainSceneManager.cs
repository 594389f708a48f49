/*
 * Keeps the main scene's red-dot flags and new-feature guide state and routes them to the UI. The
 * static HasNews table maps integer keys to flags; SetHasNews writes a flag and, by key range,
 * forwards it to this scene's Sprites, to MainMenuMediator or to MainUIMediator, while other code
 * reads the table directly. Awake registers the singleton Instance and pairs each Sprites entry
 * with a clickable button, so a button's index in Btns is also its red-dot key; OnClickBtn uses
 * that index to open a view by PureMVC notification and clear the dot. Role limits at value 1 show
 * guide markers until CloseAllTips reports them and sets them to 2. InitStart also captures the
 * camera home position that ReplaceCamera returns to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class MainSceneManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the static methods check it for null because they can run before this scene
    /// object has woken.
    /// </summary>
    public static MainSceneManager Instance;
    /// <summary>
    /// Clickable objects paired with Sprites: Btns[i] belongs to Sprites[i], which OnClickBtn
    /// relies on through IndexOf.
    /// </summary>
    List<GameObject> Btns;

    public GameObject MainSenceCamera;
    public DragRotationObject Map;

    /// <summary>
    /// 地图中需要显示新手引导的物体（0：pve  1：国家  2：竞技场 3：抽卡）
    /// </summary>
    public GameObject[] GuideList;

    public UILabel[] GuidelistLabels;

    /// <summary>
    /// 菜单按钮小红点
    /// </summary>
    public UISprite[] Sprites;

    /// <summary>
    /// 新手引导表
    /// </summary> 
    public GameObject[] newGuideList;
    string tips;
    /// <summary>
    /// Shared flags keyed by integer slot; keys 30 and 32 to 37 exist from the start, others are
    /// added on first SetHasNews. Being static, the table keeps its values across scene loads, and
    /// Awake reads it to restore dots.
    /// </summary>
    public static Dictionary<int, bool> HasNews = new Dictionary<int, bool> { { 30, false }, { 32, false }, { 33, false }, { 34, false }, { 35, false }, { 36, false }, { 37, false } };
    public static Dictionary<LimitIdEum, int> GuideDictionary = new Dictionary<LimitIdEum, int>();

    int limitConfig;

    public LimitIdEum LimitIdEum;
    /// <summary>
    /// 需要控制的小红点
    /// </summary>
    /// <param name="index"></param>
    public static void SetHasNews(int index, bool isHas = true)
    {
        // The flag is stored before any UI routing, so the early returns below still leave HasNews
        // updated.
        if (!HasNews.ContainsKey(index))
        {
            HasNews.Add(index, false);
        }
        HasNews[index] = isHas;

        //MainSceneMediator菜单小红点
        if (index > 0 && index <= 10)
        {
            // Keys 1 to 10 light Sprites[key] on this scene, so Sprites must hold at least key + 1
            // entries; key 0 is stored but never routed.
            if (Instance != null)
            {
                Instance.Sprites[index].alpha = (isHas ? 1 : 0);
            }

            //挑战的挑战次数小红点
            if (index == 3 && MainUIMediator.Instance != null)
            {
                // Key 3 is also copied to the challenge view's record tip, only while
                // MainUIMediator exists and the challenge view is open.
                if (ChallengeMediator.Instance.view != null)
                    ChallengeMediator.Instance.view.setRecordTips = (isHas ? 1 : 0);
            }

        }

        //新菜单界面小红点
        else if (index >= 11 && index <= 15)
        {
            // Keys 11 to 15 become menu tips 0 to 4, e.g. key 12 from MainMenuView.SetTaskData
            // becomes tip 1.
            if (MainMenuMediator.Instance != null)
            {
                MainMenuMediator.Instance.ShowNewsTips(index - 11, isHas);
            }
        }

        else if (index >= 16 && index <= 19
            || index == 30)
        {
            // Keys 16 to 19 become MainUI tips 0 to 3 and key 30 becomes tip 14; nothing is shown
            // without a role, and key 19 only once the role has a GoToEnemy limit entry.
            if (MainUIMediator.Instance != null)
            {
                if (UIDataManager.Instance.role == null)
                    return;
                if (index == 19 && (!UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.GoToEnemy)))
                    return;

                MainUIMediator.Instance.ShowNewsTips(index - 16, isHas);
            }

        }
        else if (index == 20)
        {
            if (Instance != null)
            {
                // Key 20 lights Sprites[12] (20 - 8).
                Instance.Sprites[index - 8].alpha = (isHas ? 1 : 0);
            }
        }
        else if (index == 31)//回归大礼包
        {
            // Key 31 is passed to MainUIMediator without an offset. Keys outside all these ranges,
            // such as 21 or 32 to 37, are only stored in the table.
            if (Instance != null)
            {
                MainUIMediator.Instance.ShowNewsTips(index, isHas);
            }
        }
    }

    public static void SetNewGuide(LimitIdEum type, int isOpen)
    {
        // Acts only when the scene singleton exists and the role's limit for type equals 1.
        if (Instance != null && UIDataManager.Instance.role.LimitDic.ContainsKey(type))
        {
            if (UIDataManager.Instance.role.LimitDic[type] == 1)
            {
                // Jjc, Floor, LimitStage, Talent and LiLian activate newGuideList entries 0, 1, 2,
                // 3 and 5; StrongeEnemy is handed to MainUIMediator with its limit value; the
                // other listed types do nothing here.
                switch (type)
                {
                    case LimitIdEum.Jjc:
                        {
                            Instance.newGuideList[0].SetActive(true);
                            break;
                        }
                    case LimitIdEum.Floor:
                        {
                            Instance.newGuideList[1].SetActive(true);
                            break;
                        }
                    case LimitIdEum.LimitStage:
                        {
                            Instance.newGuideList[2].SetActive(true);
                            break;
                        }
                    case LimitIdEum.StrongeEnemy:
                        {
                            MainUIMediator.Instance.ShowNewGuide(type, UIDataManager.Instance.role.LimitDic[type]);
                            break;
                        }
                    case LimitIdEum.Helper:
                        {

                            break;
                        }
                    case LimitIdEum.DailyTask:
                        {
                            break;
                        }
                    case LimitIdEum.Friend:
                        {
                            break;
                        }
                    case LimitIdEum.GoToEnemy:
                        {
                            break;
                        }
                    case LimitIdEum.Talent:
                        {
                            Instance.newGuideList[3].SetActive(true);
                            break;
                        }
                    case LimitIdEum.Sociaty:
                        {
                            break;
                        }
                    case LimitIdEum.LiLian:
                        {
                            Instance.newGuideList[5].SetActive(true);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// 移动镜头
    /// </summary>
    public void MoveCamera(Vector3 pos1)
    {
        Debug.Log("原来的镜头位置是" + MainSenceCamera.transform.localPosition);
        // Tweens the camera to pos1 over 1.5 s after a 1 s delay, then ReplaceCamera sends it back
        // over another 1.5 s, about 4 s in total.
        LeanTween.moveLocal(MainSenceCamera, pos1, 1.5f).setOnComplete(ReplaceCamera).setDelay(1.0f);
    }


    /// <summary>
    /// 镜头复位
    /// </summary>
    public void ReplaceCamera()
    {
        Debug.Log("原来的镜头位置是" + MainSenceCamera.transform.localPosition);
        // posBegin is captured in InitStart; before that, the camera returns to the serialized
        // posBegin value, or zero.
        LeanTween.moveLocal(MainSenceCamera, posBegin, 1.5f);

    }


    /// <summary>
    /// 移动相机后地图镜头有问题调用的方法
    /// </summary>
    /// <param name="rotationZ"></param>
    public void RotateMap(float rotationZ)
    {
        // Callers pass a fixed z angle per guide, for example -58 for Jjc and -40 for the first
        // adventure guide.
        Map.RotationTo(new Vector3(0, 0, rotationZ), null);
    }

    public Vector3 posBegin;
    public Vector3 posEnd;
    void Awake()
    {
        tips = "Tips:完成任务能获得大量经验";
        Instance = this;
        Btns = new List<GameObject>();
        // Sprites must be assigned before Awake; each dot's starting alpha reads HasNews at the
        // same index, so flags set earlier reappear when the scene loads.
        for (int i = 0; i < Sprites.Length; i++)
        {
            Sprites[i].alpha = (HasNews.ContainsKey(i) && HasNews[i] == true) ? 1 : 0;

            // For slots 1, 3, 5, 6 and 13 the click target is the Icon child beside the sprite, so
            // code that needs the whole button uses Btns[i].transform.parent.
            if (i == 3 || i == 6 || i == 1 || i == 5 || i == 13)
            {
                Btns.Add(Sprites[i].transform.parent.Find("Icon").gameObject);
            }
            else
            {
                Btns.Add(Sprites[i].transform.parent.gameObject);
            }
            // Adding to Btns in the same pass keeps Btns[i] paired with Sprites[i].
            MouseClickEvent.Get(Btns[i]).onClick = OnClickBtn;
        }
    }

    public void InitStart()
    {
        // Captured before the role check, so ReplaceCamera has a home position even without a
        // role.
        posBegin = MainSenceCamera.transform.localPosition;

        // Without a role no guide is restored and the OpenEffect repeat below is never started.
        if (UIDataManager.Instance.role == null)
            return;

        // Each limit at 1 restores its guide: hides the battle level view if open, closes the
        // other displays, shows its newGuideList marker and turns the map to a fixed angle. If
        // several are at 1, all run and the map ends at the angle of the last one enumerated.
        foreach (var item in UIDataManager.Instance.role.LimitDic.Keys)
        {
            switch (item)
            {
                case LimitIdEum.Jjc:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc] == 1)
                        {
                            if (BattleMediator.Instance.isOpen)
                            {
                                BattleMediator.Instance.view.levelView.Show(false);
                            }

                            Log.Cly("LimitIdEum.Jjc..........", string.Empty);
                            Instance.newGuideList[0].SetActive(true);
                            UIManager.Instance.UnRegisterAllDisplay(false);
                            Instance.RotateMap(-58);
                            SceneControl.Instance.openLastView = false;
                        }

                        break;
                    }
                case LimitIdEum.Floor:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor] == 1)
                        {
                            if (BattleMediator.Instance.isOpen)
                            {
                                BattleMediator.Instance.view.levelView.Show(false);
                            }




                            UIManager.Instance.UnRegisterAllDisplay(false);
                            Instance.newGuideList[1].SetActive(true);
                            Instance.RotateMap(-60);
                            SceneControl.Instance.openLastView = false;
                        }
                        break;
                    }
                case LimitIdEum.LiLian:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.LiLian] == 1)
                        {
                            if (BattleMediator.Instance.isOpen)
                            {
                                BattleMediator.Instance.view.levelView.Show(false);
                            }

                            UIManager.Instance.UnRegisterAllDisplay(false);
                            Instance.newGuideList[5].SetActive(true);
                            Instance.RotateMap(-20);
                            SceneControl.Instance.openLastView = false;

                        }
                        break;
                    }
                case LimitIdEum.LimitStage:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage] == 1)
                        {
                            if (BattleMediator.Instance.isOpen)
                            {
                                BattleMediator.Instance.view.levelView.Show(false);
                            }



                            UIManager.Instance.UnRegisterAllDisplay(false);
                            Instance.newGuideList[2].SetActive(true);
                            Instance.RotateMap(-32f);
                            SceneControl.Instance.openLastView = false;
                        }
                        break;
                    }
                case LimitIdEum.StrongeEnemy:
                    {
                        // StrongeEnemy is forwarded whatever its value, and MainUIMediator
                        // receives that value.
                        MainUIMediator.Instance.ShowNewGuide(LimitIdEum.StrongeEnemy, UIDataManager.Instance.role.LimitDic[LimitIdEum.StrongeEnemy]);
                        break;
                    }
                case LimitIdEum.Helper:
                    {

                        break;
                    }
                case LimitIdEum.DailyTask:
                    {
                        break;
                    }
                case LimitIdEum.Friend:
                    {
                        break;
                    }
                case LimitIdEum.GoToEnemy:
                    {
                        break;
                    }
                case LimitIdEum.Talent:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Talent] == 1)
                        {
                            if (BattleMediator.Instance.isOpen)
                            {
                                BattleMediator.Instance.view.levelView.Show(false);
                            }


                            Instance.newGuideList[3].SetActive(true);
                            UIManager.Instance.UnRegisterAllDisplay(false);
                            Instance.RotateMap(-62f);
                            SceneControl.Instance.openLastView = false;
                        }
                        break;
                    }
                case LimitIdEum.Sociaty:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Sociaty] == 1)
                        {
                            if (BattleMediator.Instance.isOpen)
                            {
                                BattleMediator.Instance.view.levelView.Show(false);
                            }

                            Instance.newGuideList[4].SetActive(true);
                            UIManager.Instance.UnRegisterAllDisplay(false);
                            Instance.RotateMap(-3f);
                            SceneControl.Instance.openLastView = false;
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        // OpenEffect runs at once and then every 15 seconds.
        base.InvokeRepeating("OpenEffect", 0, 15);
    }

    /// <summary>
    /// 去掉相应位置小红点 
    /// </summary>
    /// <param name="index"></param>
    public void RemoveNewsTips(int index)
    {
        // Clears only a flag that is present and true; the index is also used for Sprites, so it
        // must then be below Sprites.Length.
        if (HasNews.ContainsKey(index) && HasNews[index] == true)
        {
            HasNews[index] = false;
            Sprites[index].alpha = 0;
        }
    }

    private void OnClickBtn(GameObject source)
    {
        // IndexOf returns -1 for an object not in Btns; that matches no case, so only this flag is
        // set.
        DataSource.Map_isShowCenter = true;
        int index = Btns.IndexOf(source);
        switch (index)
        {
            // Cases follow Btns order, which is Sprites order: each sends a PureMVC notification
            // for a mediator to open its view, and most also clear their red dot and call
            // CloseAllTips.
            case 0://冒险
                GuideList[0].SetActive(false);
                ((Facade)Facade.Instance).SendNotification("OPEN_BATTLE");
                SceneControl.Instance.battleType = SceneControl.BattleType.Level;
                DataSource.Map_isShowCenter = true;
                RemoveNewsTips(index);
                NewGuildManager.Instance.removeGuild(Btns[0], true);
                CloseAllTips();
                break;
            case 1://商店
                GuideList[1].SetActive(false);
                ((Facade)Facade.Instance).SendNotification("OPEN_STORE");
                // Btns[1] is the Icon child, so the guide is removed from its parent, the same
                // object addNewGuild highlights.
                NewGuildManager.Instance.removeGuild(Btns[1].transform.parent.gameObject, true);
                RemoveNewsTips(index);
                CloseAllTips();
                break;
            case 2://邮箱
                ((Facade)Facade.Instance).SendNotification("OPEN_MAIL");
                RemoveNewsTips(index);
                CloseAllTips();
                break;
            case 3://挑战
                ((Facade)Facade.Instance).SendNotification("OPEN_CHALLENGE");
                CloseAllTips();
                break;
            case 4://抽卡
                ((Facade)Facade.Instance).SendNotification("OPEN_NEWSHOP");
                RemoveNewsTips(index);
                break;
            case 5:

                CloseAllTips();
                ((Facade)Facade.Instance).SendNotification("OPEN_NEWVALENT");
                RemoveNewsTips(index);
                break;
            case 6:
                Instance.newGuideList[1].SetActive(true);
                ((Facade)Facade.Instance).SendNotification("OPEN_DUP", DupView.Tab.PataDup);
                CloseAllTips();
                break;
            case 7:

                ((Facade)Facade.Instance).SendNotification("OPEN_GUID");
                RemoveNewsTips(index);
                break;
            case 8:
                // Slot 8 opens nothing and only shows a floating notice.
                UITool.ShowFloatMsg(Localization.Get("该系统暂未开放"));
                break;
            case 9:
                ((Facade)Facade.Instance).SendNotification("OPEN_NATIONAL_VIEW");
                break;
            case 10:
                ((Facade)Facade.Instance).SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
                RemoveNewsTips(index);
                CloseAllTips();
                break;
            case 11://7天活动
                CloseAllTips();
                ((Facade)Facade.Instance).SendNotification("OPEN_EXPERICENCE_VIEW");
                RemoveNewsTips(index);
                break;
            case 12://神谕
                ((Facade)Facade.Instance).SendNotification("OPEN_NOTELING_VIEW");
                break;

            case 13://排行榜

                ((Facade)Facade.Instance).SendNotification("OPEN_Rank");
                break;

        }
    }


    /// <summary>
    /// 添加新手引导
    /// </summary>
    public void addNewGuild()
    {
        // The four listed guide steps highlight the adventure button Btns[0] and preload stage
        // info; ZHAOMU_Step1 highlights the parent of Btns[1]; other steps do nothing.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step8
            || NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step1
            || NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step7
            || NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EQUIMENT_STEP6)
        {
            UIManager.Instance.ShowMainUI(true);
            Instance.RotateMap(-40f);
            NewGuildManager.Instance.addGuild(Btns[0], new Vector3(194, -91, 0), 3, .8f);
            PreLoadData.Instance.GetStageInfo();
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step1)
        {
            Instance.RotateMap(-30f);
            NewGuildManager.Instance.addGuild(Btns[1].transform.parent.gameObject, new Vector3(211, -63, 0), 3, .8f);
        }
    }
    public GameObject Effect;
    private void OpenEffect()
    {
        // Turning the object off and on re-runs its enable logic, restarting the effect every 15
        // s.
        Effect.SetActive(false);
        Effect.SetActive(true);
        // Queue 3050 draws these two fire renderers after Unity's default Transparent queue
        // (3000); reading .material gives each renderer its own material instance.
        Btns[7].transform.Find("fire_r_003").GetComponent<Renderer>().material.renderQueue = 3050;
        Btns[7].transform.Find("fire_r_004").GetComponent<Renderer>().material.renderQueue = 3050;

    }

    /// <summary>
    /// 关闭所有的引导按钮
    /// </summary>
    public void CloseAllTips()
    {
        // Every guide marker is hidden, not only those of limits at 1.
        foreach (var item in newGuideList)
        {
            item.SetActive(false);
        }

        // Limits at 1 are collected first and set to 2 afterwards, because changing a Dictionary
        // value while enumerating its Keys invalidates the enumerator. Each is reported once
        // through SetLimitOpen and then marked 2, so a second call finds nothing at 1.
        var removeList = new List<LimitIdEum>();
        foreach (var item in UIDataManager.Instance.role.LimitDic.Keys)
        {
            if (UIDataManager.Instance.role.LimitDic[item] == 1)
            {
                removeList.Add(item);
                Cmds1.SetLimitOpen(item, null, null);
            }
        }

        foreach (var item in removeList)
        {
            UIDataManager.Instance.role.LimitDic[item] = 2;
        }
    }
}
