/*
 * Static UI helper layer that other code calls to reach shared UI objects, gate navigation and
 * purchases on the role's progress and currencies, and style icon sprites. Init must run first: it
 * caches the UI root, both cameras, nine anchor containers indexed by PanelType, the loading
 * overlay, the mask panel and the icon atlases. Most other members depend on that state, because
 * FindUIGameObject indexes panelContainer and ShowLoading uses the loading objects. Lookups follow
 * a find-or-instantiate pattern and lazily cache what they find. Actions mostly set fields on
 * UIDataManager or a mediator and then send a PureMVC notification through Facade.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using static Test;

public class UITool {

    public static GUIDebug panel;
    public static UIRoot uiRoot;

    private static GameObject _startTexture;
    private static ChouZhuangBei _chouZhuangBei = null;
    private static JinHuaManager _jinHua = null;
    private static SelectCharacter _selectCharacter = null;
    private static ShengJI _shengJi = null;
    private static Camera _camera3D;

    private static GameObject _main;
    private static GameObject _root;
    private static UICamera _camera;
    /// <summary>
    /// Filled by Init with exactly nine anchors, in the same order as the PanelType values Center
    /// through BottomRight. A PanelType cast to int indexes it directly.
    /// </summary>
    private static GameObject[] panelContainer;

    private static GameObject loading;
    private static GameObject loadingMask;
    private static UILabel LoadingTips;
    private static UIPlayTween loadTween;
    private static TweenAlpha loadTweenAlpha;
    private static UIPanel maskPanel;

    public static UIAtlas itemAtlas;
    public static UIAtlas cardIconAtlas;
    private static UIAtlas cardNameAtlas;
    private static UIAtlas equipIconAtlas;

    private static UIPlayTween tipsTween;
    private static UILabel tipsMsg;
    private static TweenAlpha tipsTweenAlpha;

    /// <summary>
    /// Lazily resolved through FindUIEffect and then cached. If the cached reference compares equal
    /// to null, it is looked up again on the next access.
    /// </summary>
    public static ChouZhuangBei chouZhuangBei
    {
        get
        {
            if (_chouZhuangBei == null)
            {
                _chouZhuangBei = FindUIEffect("ChouZhuangBei").GetComponent<ChouZhuangBei>();
            }
            return _chouZhuangBei;
        }
    }
    public static JinHuaManager jinHua
    {
        get
        {
            if (_jinHua == null)
            {
                _jinHua = FindUIEffect("JinHua").GetComponent<JinHuaManager>();
            }
            return _jinHua;
        }
    }
    public static SelectCharacter selectCharacter
    {
        get
        {
            if (_selectCharacter == null)
            {
                // The effect is looked up under the name "SelectCharcter", spelled as written. The
                // component sits on its child named "GameObject", not on the effect root.
                _selectCharacter = FindUIEffect("SelectCharcter").transform.Find("GameObject").GetComponent<SelectCharacter>();
            }
            return _selectCharacter;
        }
    }

    public static ShengJI shengJi
    {
        get
        {
            if (_shengJi == null)
            {
                // First access activates the LevelUp panel as a side effect. Later accesses return
                // the cached component and leave the panel's active state alone.
                GameObject obj = FindUIGameObject("LevelUp", PanelType.Center);
                obj.SetActive(true);
                _shengJi = obj.transform.Find("ShengJi").GetComponent<ShengJI>();
            }
            return _shengJi;
        }
    }


    public static Camera camera3D
    {
        get
        {
            return _camera3D;
        }
    }
    public static UICamera UIcamere
    {
        get
        {
            return _camera;
        }
    }
    public static GameObject startTexture
    {
        get
        {
            if (_startTexture == null)
            {
                _startTexture = FindUIGameObject("StartTexture", PanelType.Center);
            }
            return _startTexture;
        }
    }

    /// <summary>
    /// Order matters here. panelContainer must be filled before the FindUIGameObject calls below,
    /// because they index it. The root must contain a "Camera" child holding all nine anchors and a
    /// "Camera3DUi" child. "Main" is found scene-wide and is later searched by FindUIEffect.
    /// </summary>
    public static void Init(GameObject root)
    {
        _main = GameObject.Find("Main");
        _root = root;
        uiRoot = root.GetComponent<UIRoot>();
        _camera = _root.transform.Find("Camera").GetComponent<UICamera>();
        _camera3D = _root.transform.Find("Camera3DUi").GetComponent<Camera>();

        // The index order must match PanelType: 0 is Center, 8 is BottomRight.
        panelContainer = new GameObject[9];
        panelContainer[0] = _camera.transform.Find("CenterAnchor").gameObject;
        panelContainer[1] = _camera.transform.Find("LeftAnchor").gameObject;
        panelContainer[2] = _camera.transform.Find("RightAnchor").gameObject;
        panelContainer[3] = _camera.transform.Find("TopAnchor").gameObject;
        panelContainer[4] = _camera.transform.Find("TopLeftAnchor").gameObject;
        panelContainer[5] = _camera.transform.Find("TopRightAnchor").gameObject;
        panelContainer[6] = _camera.transform.Find("BottomAnchor").gameObject;
        panelContainer[7] = _camera.transform.Find("BottomLeftAnchor").gameObject;
        panelContainer[8] = _camera.transform.Find("BottomRightAnchor").gameObject;

        // The Loading panel is expected to have "Mask" and "Tips" children. ShowLoading toggles
        // the mask and writes the tips text.
        loading = FindUIGameObject("Loading", PanelType.Center);
        loadTween = loading.GetComponent<UIPlayTween>();

        loadingMask = loading.transform.Find("Mask").gameObject;
        loadTweenAlpha = loading.transform.Find("Mask").GetComponent<TweenAlpha>();
        LoadingTips = loading.transform.Find("Tips").GetComponent<UILabel>();

        maskPanel = FindUIGameObject("Mask", PanelType.Center).GetComponent<UIPanel>();

        // Each atlas is taken from the UISprite on a template object under the Center anchor, so
        // those objects must exist or load from Resources.
        itemAtlas = FindUIGameObject("ItemIcon", PanelType.Center).GetComponent<UISprite>().atlas;
        equipIconAtlas = FindUIGameObject("EquipIcon", PanelType.Center).GetComponent<UISprite>().atlas;
        cardIconAtlas = FindUIGameObject("CardIcon", PanelType.Center).GetComponent<UISprite>().atlas;
    }

    /// <summary>
    /// Chapters above 50 are checked against the hard-mode progress fields. Both positions are
    /// encoded as chapter*10+stage and compared. Example: chapter 3 stage 4 gives 34; with last
    /// cleared 3,5 (35), 34 &lt;= 35 returns true. The encoding orders positions correctly only
    /// while stage values stay below 10.
    /// </summary>
    public static bool IsLevelDupPass(int chapter, int stage)
    {
        int currChapter;
        int currStage;
        if (chapter > 50)
        {
            currChapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
            currStage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
        }
        else
        {
            currChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
            currStage = UIDataManager.Instance.role.RoleInfo.LastStage;
        }
        return chapter * 10 + stage <= currChapter * 10 + currStage;
    }
    /// <summary>
    /// Battle_Type is set before any check, so it changes even when the jump is later refused. Task
    /// jumps skip the progress check and open the battle view. Ordinary jumps go to the map only
    /// when the stage is at most one step past the last cleared one and the role level meets the
    /// stage's LevelLimit.
    /// </summary>
    public static void ToLevelMap(int chapter, int stage, bool isTask = false)
    {
        Log.Wsy(String.Format("跳转到关卡{0},{1}", chapter, stage));
        int currChapter;
        int currStage;
        if (chapter > 50)
        { // 进入困难关
            currChapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
            currStage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
            UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Hard;
        }
        else
        {  // 普通关
            currChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
            currStage = UIDataManager.Instance.role.RoleInfo.LastStage;
            UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Normal;
        }

        if (isTask)
        {  // 来自任务的跳转
            // 对于困难关卡有特殊检查（关卡开启时间，普通关卡数量）
            if (UIDataManager.Instance.Battle_Type == UIDataManager.BattleType.Hard)
            {
                // A missing HardStage entry in LimitDic is treated as -1. That value blocks the
                // jump and shows the limit config's description.
                int hardLevel = UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.HardStage) ?
                    UIDataManager.Instance.role.LimitDic[LimitIdEum.HardStage] : -1;
                if (hardLevel <= 0)
                {
                    UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.HardStage).Discribe);
                    return;
                }
            }

            UIDataManager.Instance.isTask = true;
            UIDataManager.Instance.taskChapter = chapter;
            Facade.Instance.SendNotification("OPEN_BATTLE");
        }
        else
        {
            // Allows at most one stage beyond the last cleared one. Example: last cleared 2,3
            // gives 23+1=24. Target 2,4 (24) passes, while target 2,5 (25) is refused, and
            // Battle_Type is then reset to Normal.
            if (chapter * 10 + stage > currChapter * 10 + currStage + 1)
            {
                ShowFloatMsg(Localization.Get("关卡尚未开启"));
                UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Normal;
            }
            else
            {
                // Loading is shown before the asynchronous GetStageInfo request and hidden first
                // thing in its callback. The level check can only run after the stage config
                // arrives.
                UITool.ShowLoading(true, true);
                    UIDataManager.Instance.GetStageInfo(chapter, stage, delegate(ZhenConfig param)
                    {
                            UITool.ShowLoading(false);
                            int openLvl = param.LevelLimit;
                            if (UIDataManager.Instance.role.RoleInfo.Level < openLvl)
                            {
                                ShowFloatMsg(string.Format(Localization.Get("开启关卡"), openLvl.ToString()));
                            }
                            else
                            {
                                DataSource.Map_isShowCenter = false;
                                UIDataManager.Instance.chapterSelected = chapter;
                                UIDataManager.Instance.sectionSelected = stage;
                                SceneControl.Instance.battleType = SceneControl.BattleType.Level;
                                Facade.Instance.SendNotification("OPEN_MAP_MESSAGE");
                            }
                        });
            }
        }
    }

    /// <summary>
    /// 查找进化素材卡
    /// </summary>
    public static HeroConfig FindEvolveMaterial(HeroConfig vo, out string failTips)
    {
        // failTips starts as the generic missing-material message and is overwritten with the
        // reason each candidate is rejected. When every candidate fails, the caller gets null plus
        // the reason from the last one checked. A null list from FindEvolveMaterials returns null
        // with the generic message; an empty list does the same.
        HeroConfig result = null;
        failTips = string.Format("缺少{0}的素材卡", "进化");
        List<HeroConfig> arr = FindEvolveMaterials(vo);
        if (arr == null)
        {
            return result;
        }

        //找到等级最高的材料卡
        DataSort.SortHeroCard(arr, HeroCardSortType.Level);
        // Walks from the end of the Level-sorted list backward and stops at the first card that is
        // not locked, not the head card and not above the main card's level.
        for (int i = arr.Count - 1; i >= 0; --i)
        {
            HeroConfig t = arr[i];
            if (t.Locked)
            {
                failTips = string.Format("素材卡已锁定，请前往解锁");
            }
            else if (UIDataManager.Instance.HeadCard == t)
            {
                failTips = string.Format("头像卡不可作为进化素材");
            }
            else if (t.Level > vo.Level)
            {
                failTips = string.Format("进化素材卡等级大于主卡等级");
            }
            else
            {
                result = t;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// 查找背包中可用的进化素材卡
    /// </summary>
    public static List<HeroConfig> FindEvolveMaterials(HeroConfig vo)
    {
        // Returns null, not an empty list, when the main card's quality is below 3, has reached
        // max quality, or its Leadership exceeds 900. Otherwise it returns bag cards that are a
        // different instance, have OnZhen equal to 0, and share the same CardId and quality. That
        // list may be empty.
        CardsQualityDataConfig qd = vo.LvData;
        if (qd.Quality < 3 || UIDataManager.Instance.GetCardReachMaxQuailty(vo) || qd.Leadership > 900)
        {
            return null;
        }

        //与主卡相同武将并且有相同品质
        List<HeroConfig> arr = UIDataManager.Instance.Bag
            .FindAll(t => (t._id != vo._id && t.OnZhen == 0 && t.CardId == vo.CardId && t.LvData.Quality == vo.LvData.Quality));
        return arr;
    }

    /// <summary>
    /// 检查金钱是否足够，不足的话弹窗,true表示钻石不足
    /// </summary>
    public static bool CheckGoldLack(int needCount, string failTips)
    {
        // Despite the method name, this compares Diamond. Having exactly needCount is enough. It
        // returns true as soon as the dialog is shown, and the player's choice is handled later in
        // the callback, which only acts when state is false.
        if (UIDataManager.Instance.role.RoleInfo.Diamond < needCount)
        {
            MsgBox.Instance.Show(
                (state) =>
                {
                    if (!state)
                    {
                    Facade.Instance.SendNotification("OPEN_VIP_VIEW");
                    }
                },
                string.Empty,
                failTips,
                Localization.Get("关闭"),
                Localization.Get("果断充值"), false
            );
            return true;
        }
        return false;
    }
	
	
	/// <summary>
    /// 检查游戏币是否足够，不足的话弹窗,true表示游戏币不足
    /// </summary>
    public static bool CheckCoinLack(int needCount, string failTips)
    {
        // Same pattern as CheckGoldLack but against Coin. A false result from the dialog opens the
        // buy-gold view.
        if (UIDataManager.Instance.role.RoleInfo.Coin < needCount)
        {
            MsgBox.Instance.Show(
                (state) =>
                {
                    if (!state)
                    {
                    Facade.Instance.SendNotification("OPEN_BUYGOLD_VIEW");
                    }
                },
                string.Empty,
                failTips,
                Localization.Get("关闭"),
                Localization.Get("购买金币"), false
            );
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检查次数是否足够，不足的话弹窗,true表示次数不足
    /// </summary>
    public static bool CheckFrequencyLack(int currentCount, int totalCount, string failTips)
    {
        // The count is exhausted once currentCount reaches totalCount. Example: 5 used of 5
        // returns true and shows the dialog. A false dialog result opens the VIP view with
        // VipType.TWO as the notification body.
        if (currentCount >= totalCount)
        {
            MsgBox.Instance.Show(
                (state) =>
                {
                    if (!state)
                    {
                        Facade.Instance.SendNotification("OPEN_VIP_VIEW",VipView.VipType.TWO);
                    }
                },
                string.Empty,
                failTips,
                Localization.Get("关闭"),
                Localization.Get("查看特权"), false
            );
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares free bag slots with needCount. In the dialog, a true state opens the character view
    /// on its Bag tab. A false state buys the BuyMaxBag shop item, showing loading until the
    /// success callback adds the reward and hides it.
    /// </summary>
    public static bool CheckBagFull(int needCount)
    {
        if (UIDataManager.Instance.GetBagRemainNum() < needCount)
        {
            MsgBox.Instance.Show(
                (state) =>
                {
                    if (state)
                    {
                        Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
                    }
                    else
                    {
                        UITool.ShowLoading(true);
                        ShopConfig sc = DataReader.GetShopConfig(BuyShopItemType.BuyMaxBag.ToString());
                        BuyData buyData = new BuyData()
                        {
                            BuyShopItemType = sc._id
                        };
                        Cmds1.BuyShopItem(buyData, delegate(RewardConfig param)
                        {
                            UIDataManager.Instance.AddRewardData(param, false, true);
                            UITool.ShowLoading(false);
                            UITool.ShowFloatMsg(Localization.Get("购买成功"));
                        }, null);
                    }
                },
                string.Empty,
                Localization.Get("背包剩余位置不足"),
                Localization.Get("强化武将"),
                Localization.Get("购买背包"), false
            );
            return true;
        }
        return false;
    }

    /// <summary>
    /// depth is applied only when showing; hiding leaves the previous depth on the panel.
    /// </summary>
    public static void ShowMask(bool isShow, int depth = 0)
    {
        NGUITools.SetActive(maskPanel.cachedGameObject, isShow);
        if (isShow)
        {
            maskPanel.depth = depth;
        }
    }

    /// <summary>
    /// The lookup key is the hero name plus a fixed suffix. The method returns an empty string when
    /// the dictionary is null or lacks the key.
    /// </summary>
    public static string GetSkillKillUpDesc(string heroName)
    {
        string killName = heroName + "的必杀技";
        if (DataReader.SkillUpDesDic != null && DataReader.SkillUpDesDic.ContainsKey(killName))
        {
            return DataReader.SkillUpDesDic[killName];
        }
        return string.Empty;
    }

    /// <summary>
    /// Reads the captain skill from the first LvData entry of the base config. It returns an empty
    /// string when no config matches the name.
    /// </summary>
    public static string GetSkillCaptainDesc(string heroName)
    {
        var foe = UIDataManager.Instance.GetHeroBaseConfigByName(heroName);
        if (foe != null)
        {
            return foe.LvData[0].SkillCaptain.Desc;
        }
        return string.Empty;
    }

    public static string GetSkillViceDesc(string heroName)
    {
        HeroConfig hero = UIDataManager.Instance.GetHeroBaseConfigByName(heroName).CardsToSimple().GetHeroConfigFromSimple(true, 0);
        if (hero != null)
        {
            return hero.LvData.SkillVice.Desc;
        }
        return string.Empty;
    }

    /// <summary>
    /// Each overload stores the tab on its mediator before sending the open notification, so the
    /// mediator can read it when the view opens.
    /// </summary>
    public static void ShowCardDetail(object vo, CardAttributelView.Tab tab = CardAttributelView.Tab.Equipment)
    {
        CardAttributeMediator.Instance.currTab = tab;
        Facade.Instance.SendNotification("OPEN_CARD_DETAIL", vo);        

    }

    public static void ShowCardDetail(object vo, CardDetailView.Tab tab = CardDetailView.Tab.BagCard)
    {
        CardDetailMediator.Instance.currTab = tab;
        Facade.Instance.SendNotification("OPEN_DEBRIS_DETAIL", vo);
    }

    /// <summary>
    /// Active state is changed only when it differs from the requested one. Showing also replays
    /// the tween, sets the mask's visibility, sets the alpha tween delay to 10 and replaces the
    /// tips text. Hiding touches only the panel's active state.
    /// </summary>
    public static void ShowLoading(bool isShow = true,bool showMask = true,string showTips = "")
    {
        if (isShow != loading.activeSelf)
        {
            loading.SetActive(isShow);
        }
        if (isShow)
        {
            loadTween.Play(true);
            if (showMask != loadingMask.activeSelf)
            {
                loadingMask.SetActive(showMask);
            }
            loadTweenAlpha.delay = 10;
            LoadingTips.text = showTips;
        }
    }

    /// <summary>
    /// With a frame, the icon is sized to 70% of it. Diamond then switches to a free aspect ratio
    /// and uses 61% height, so a 100x100 frame gives a 70x61 icon. Types other than Diamond and
    /// Fatigue leave the sprite name empty.
    /// </summary>
    public static void SetDiamondOrFatigueIcon(RewardType type, UISprite iconSprite, UISprite iconBg)
    {
        string rootPath = string.Empty;

        if (iconBg != null)
        {
            iconBg.alpha = 1f;
            iconBg.spriteName = "kuang1";
            iconSprite.width = (int)(iconBg.width * 0.7f);
            iconSprite.height = (int)(iconBg.height * 0.7f);
        }

        switch (type)
        {
            case RewardType.Diamond:
                rootPath = "gold";
                iconSprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
                if (iconBg != null)
                {
                    iconSprite.height = (int)(iconBg.height * 0.61f);
                }
                break;
            case RewardType.Fatigue:
                rootPath = "tili";
                break;
            default:
                break;
        }

        if (iconSprite != null)
        {
            iconSprite.alpha = 1f;
            iconSprite.atlas = itemAtlas;
            iconSprite.spriteName = rootPath;
        }
    }

    /// <summary>
    /// Delegates by the config's _id, then applies the 70% sizing against the frame.
    /// </summary>
    public static void SetZhuLingStoneIcon(UISprite iconSprite, UISprite iconBg, ZhuLingStoneConfig config)
    {
        SetZhuLingStoneIcon(iconSprite, iconBg, config._id);

        if (iconBg != null)
        {
            iconSprite.width = (int)(iconBg.width * 0.7f);
            iconSprite.height = (int)(iconBg.height * 0.7f);
        }
    }

    public static void SetZhuLingStoneIcon(UISprite iconSprite, UISprite iconBg, string id)
    {
        // The sprite name is a fixed prefix plus the stone id, looked up in the item atlas.
        string spriteName = "NoteLingSprite" + id;

        if (iconSprite != null)
        {
            iconSprite.alpha = 1f;
            iconSprite.atlas = itemAtlas;
            iconSprite.spriteName = spriteName;
        }
        if (iconBg != null)
        {
            iconBg.alpha = 1f;
            iconBg.spriteName = "kuang1";
            iconSprite.width = (int)(iconBg.width * 0.7f);
            iconSprite.height = (int)(iconBg.height * 0.7f);
        }

    }

    public static void SetEquipIcon(UISprite iconSprite, UISprite iconBg, EquipmentConfig config)
    {
        if (iconSprite != null)
        {
            iconSprite.alpha = 1f;
            iconSprite.atlas = equipIconAtlas;
            // The sprite name is the equipment name cut at the first '+' or, failing that, at the
            // first '【'. Example: "Sword+3" becomes "Sword".
            string str = config.Name;
            if (config.Name.Contains("+"))
            {
                str = config.Name.Split('+')[0];
            }
            else if (config.Name.Contains("【"))
            {
                str = config.Name.Split('【')[0];
            }
            iconSprite.spriteName = str;

        }

        if (iconBg != null)
        {
            iconBg.alpha = 1f;

            // The frame follows quality: below 5 uses "kuang"+quality, exactly 5 uses "kuang-5",
            // and above 5 uses one less. Example: quality 6 gives "kuang5". The icon is then sized
            // to 90% of the frame.
            if (config.EquipmentQuality < 5)
            {
                iconBg.spriteName = "kuang" + config.EquipmentQuality.ToString();
            }
            else if (config.EquipmentQuality == 5)
            {
                iconBg.spriteName = "kuang-5";
            }
            else
            {
                iconBg.spriteName = "kuang" + (config.EquipmentQuality - 1).ToString();
            }

            iconSprite.width = (int)(iconBg.width * 0.9f);
            iconSprite.height = (int)(iconBg.height * 0.9f);

        }
    }

    /// <summary>
    /// Always uses the item atlas and the plain "kuang1" frame, with the icon at 70% of the frame.
    /// </summary>
    public static void SetItemIcon(UISprite iconSprite, string spriteName, UISprite iconBg)
    {
        if (iconSprite != null)
        {
            iconSprite.alpha = 1f;
            iconSprite.atlas = itemAtlas;
            iconBg.spriteName = "kuang1";
            iconSprite.spriteName = spriteName;
            iconSprite.width = (int)(iconBg.width * 0.7f);
            iconSprite.height = (int)(iconBg.height * 0.7f);
        }
    }

    public static void SetCardIcon(UISprite iconSprite, string spriteName)
    {
        if (iconSprite != null)
        {
            iconSprite.alpha = 1f;
            iconSprite.atlas = cardIconAtlas;
            iconSprite.spriteName = spriteName;
        }
    }

    public static void SetCardIcon(UISprite iconSprite, UISprite iconBg, CardsConfig config, int q)
    {
        if (iconSprite != null)
        {
            iconSprite.alpha = 1f;
            iconSprite.atlas = cardIconAtlas;
            iconSprite.spriteName = GetCardResName(config, q);
        }

        if (iconBg != null)
        {
            iconBg.alpha = 1f;
            // The frame index is ShowValue+1, so ShowValue 2 gives "kuang3". The icon is sized to
            // 90% of it.
            iconBg.spriteName = "kuang" + (config.BaseData.ShowValue + 1);
            iconSprite.width = (int)(iconBg.width * 0.9f);
            iconSprite.height = (int)(iconBg.height * 0.9f);

        }
    }

    public static void SetCardIcon(UISprite iconSprite, UISprite iconBg, string cardName, int q)
    {
        CardsConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(cardName);
        SetCardIcon(iconSprite, iconBg, config, q);
    }

    /// <summary>
    /// Besides the card sprite, this sets a name overlay and a frame and ring pair chosen by level.
    /// The quality frame on iconBg is applied only when both zhuling sprites are given.
    /// </summary>
    public static void SetCardIcon(UISprite iconSprite, UISprite iconBg, string cardName, int q, UISprite iconSpriteName, int level,UISprite zhulingSprite,UISprite zhulingSpriteQuan)
    {
        CardsConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(cardName);
        if (iconSprite != null)
        {
            iconSprite.alpha = 1f;
            iconSprite.atlas = cardIconAtlas;
            iconSprite.spriteName = GetCardResName(config, q);
        }

        if (iconBg != null)
        {
            iconSprite.width = (int)(iconBg.width * 0.9f);
            iconSprite.height = (int)(iconBg.height * 0.9f);
        }

        if (iconSpriteName != null)
        {
            // The overlay is hidden by default and shown only at the listed levels. Example: level
            // 7 shows Name1, level 8 shows Name2, level 10 stays hidden.
            iconSpriteName.alpha = 0;
            if (level == 2 || level == 4 || level == 7 || level == 11 || level == 16)
            {
                iconSpriteName.spriteName = "NoteLingSpriteName1";
                iconSpriteName.alpha = 1;
            }
            else if (level == 5 || level == 8 || level == 12 || level == 17)
            {
                iconSpriteName.spriteName = "NoteLingSpriteName2";
                iconSpriteName.alpha = 1;
            }
            else if (level == 9 || level == 13 || level == 18 )
            {
                iconSpriteName.spriteName = "NoteLingSpriteName3";
                iconSpriteName.alpha = 1;
            }
            else if (level == 14 || level == 19)
            {
                iconSpriteName.spriteName = "NoteLingSpriteName4";
                iconSpriteName.alpha = 1;
            }
          
        }
        if (zhulingSprite != null && zhulingSpriteQuan != null)
        {

            // Level buckets: below 1 gives 01, 1-2 gives 02, 3-5 gives 03, 6-9 gives 04, 10-14
            // gives 05 and 15-19 gives 06. Levels above 19 leave both sprite names unchanged.
            if (level < 1)
            {
                zhulingSprite.spriteName = "kuang01";
                zhulingSpriteQuan.spriteName = "zhuling1";
            }
            else if (level > 0 && level <= 2)
            {
                zhulingSprite.spriteName = "kuang02";
                zhulingSpriteQuan.spriteName = "zhuling2";
            }
            else if (level > 2 && level <= 5)
            {
                zhulingSprite.spriteName = "kuang03";
                zhulingSpriteQuan.spriteName = "zhuling3";
            }
            else if (level > 5 && level <= 9)
            {
                zhulingSprite.spriteName = "kuang04";
                zhulingSpriteQuan.spriteName = "zhuling4";
            }
            else if (level > 9 && level <= 14)
            {
                zhulingSprite.spriteName = "kuang05";
                zhulingSpriteQuan.spriteName = "zhuling5";
            }
            else if (level > 14 && level <= 19)
            {
                zhulingSprite.spriteName = "kuang06";
                zhulingSpriteQuan.spriteName = "zhuling6";
            }

            if (iconBg != null)
            {
                iconBg.alpha = 1f;
                iconBg.spriteName = "kuang" + (config.BaseData.ShowValue + 1);
                iconSprite.width = (int)(iconBg.width * 0.9f);
                iconSprite.height = (int)(iconBg.height * 0.9f);
            }
        }
    }
    

    public static string GetCardResName(string cardName, int q)
    {
        CardsConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(cardName);
        return GetCardResName(config, q);
    }

	public static string GetCardResName(CardsConfig config, int q)
	{
        // Cards whose name Config flags as first names have quality 4 promoted to 5 before the
        // image step is computed.
        if (Config.GetIsFirstCardName(config.BaseData.Name) && q == 4)
        {
            q = 5;
        }

		// Integer division pairs qualities into image steps: 1-2 give 1, 3-4 give 2, 5-6 give 3.
		// Example: q=4 gives n=2 and a name "C"+CardId+"2", but a flagged first name turns q into
		// 5 and n into 3.
		int n = ((q + 1) / 2);
		return "C" + config.CardId + n.ToString();
	}

    /// <summary>
    /// The mediator's source type, single-select filter, target item and callback are all set
    /// before the notification, so the view reads them when it opens.
    /// </summary>
    public static void OpenBagSelect(List<int> filterIndex, List<string> filterCardId, BaseItem item, BagSelectMediator.Type type, VoidDelegate callback = null)
    {
        BagSelectMediator.Instance.sourceType = type;
        BagSelectMediator.Instance.SetFilter(filterIndex, filterCardId, false);
        BagSelectMediator.Instance.targetItem = item;
        BagSelectMediator.Instance.selectCallback = callback;
        Facade.Instance.SendNotification("OPEN_BAG_SELECT");
    }

    public static void OpenBagMultiSelect(List<int> filterIndex, List<string> filterCardId, List<BaseItem> itemList, BagSelectMediator.Type type, VoidDelegate callback = null)
    {
        BagSelectMediator.Instance.sourceType = type;
        // Same as OpenBagSelect but with the multi-select flag set and a target item list instead
        // of one item.
        BagSelectMediator.Instance.SetFilter(filterIndex, filterCardId, true);
        BagSelectMediator.Instance.targetItemList = itemList;
        BagSelectMediator.Instance.selectCallback = callback;
        Facade.Instance.SendNotification("OPEN_BAG_SELECT");
    }

    //在界面中显示信息
    public static void ShowMsgBox(string text)
    {
        // Logs the text, shows a single-button dialog with no callback and plays the MsgBox sound.
        Log.Wsy("MsgBox:" + text);
        MsgBox.Instance.Show(null, Localization.Get("提示"), text, Localization.Get("确定"));
        AudioTool.PlaySound("MsgBox.mp3");
    }

    public static void ShowFloatMsg(string text,float delayTime = 2)
    {
        Log.Wsy("FloatMsg:" + text);

        // The TipsMsg panel and its tween components are resolved on first use and cached in the
        // static fields.
        if (tipsMsg == null)
        {
            Transform trans = FindUIGameObject("TipsMsg", PanelType.Center).transform;
            tipsTween = trans.GetComponent<UIPlayTween>();
            tipsTween.resetOnPlay = true;//tipsMsg每次显示时并均会重新播放动画。
            tipsMsg = trans.Find("Label_tips").GetComponent<UILabel>();
            tipsTweenAlpha = trans.Find("Label_tips").GetComponent<TweenAlpha>();
        }

        // The delay is written on every call, so each message uses its own delayTime instead of
        // the previous one.
        tipsTweenAlpha.delay = delayTime;
        tipsMsg.text = text;
        tipsTween.Play(true);
    }

    public static void AddChild(GameObject child, PanelType type)
    {
        // Max is a sentinel with no container, so the child is left untouched.
        if (type == PanelType.Max)
        {
            return;
        }
        AddChild(child, panelContainer[(int)type]);
    }

    public static void AddChild(GameObject child, GameObject parent)
    {
        if (parent != null && child != null)
        {
            Transform transChild = child.transform;
            // Reparenting happens only when the parent actually changes; a child already under
            // this parent keeps its transform. On a change, the local transform is reset, the
            // parent's layer is copied and the child's active state is made to match the parent's
            // activeSelf.
            if (transChild.parent != parent.transform)
            {
                transChild.parent = parent.transform;
                transChild.localPosition = Vector3.zero;
                transChild.localRotation = Quaternion.identity;
                transChild.localScale = Vector3.one;
                child.layer = parent.layer;
                NGUITools.SetActive(child, parent.activeSelf);
            }
        }
    }

    public static GameObject FindUIEffect(string name)
    {
        // Looks only among the direct children of the cached "Main" object. On a miss, it
        // instantiates "UIEffect/"+name from Resources, renames it to name and resets its local
        // position and scale.
        Transform trans = _main.transform.Find(name);
        if (trans == null)
        {
            GameObject effect = UnityEngine.Object.Instantiate(Resources.Load("UIEffect/" + name)) as GameObject;
            if (effect != null)
            {
                effect.name = name;
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localScale = Vector3.one;
            }
            return effect;
        }
        else
        {
            return trans.gameObject;
        }
    }

    public static GameObject FindUIGameObject(string name, PanelType type = PanelType.Center)
    {
        if (type == PanelType.Max)
        {
            return null;
        }

        // Looks only under the chosen anchor. On a miss, it loads "UI/"+name and returns null if
        // no prefab exists.
        Transform trans = panelContainer[(int)type].transform.Find(name);
        if (trans == null)
        {
            UnityEngine.Object prefab = Resources.Load("UI/" + name);
            if (prefab == null)
            {
                return null;
            }
            GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
            // The prefab's local position is captured before reparenting, because assigning a
            // parent keeps the world position and would change localPosition. It is written back
            // afterwards.
            Vector3 objPos = obj.transform.localPosition;
            if (obj != null)
            {
                obj.transform.parent = panelContainer[(int)type].transform;
                obj.name = name;
                obj.transform.localPosition = objPos;
                obj.transform.localScale = Vector3.one;
            }
            // When the language is English, the new instance's text is passed to
            // HuangBuildSetting.ChangeWords. Objects already present are not passed again.
            if(Localization.language == "English")
            {
                HuangBuildSetting.ChangeWords(obj);
            }            
            return obj;
        }
        else
        {
            return trans.gameObject;
        }
    }

    /// <summary>
    /// Values 0 to 8 are the panelContainer indices set in Init. Max is only a bound that AddChild
    /// and FindUIGameObject reject.
    /// </summary>
    public enum PanelType
    {
        Center,
        Left,
        Right,
        Top,
        TopLeft,
        TopRight,
        Bottom,
        BottomLeft,
        BottomRight,
        Max
    }
}
