/*
 * Drives a slide-out menu panel of seven item buttons. InitStatic finds the items and their
 * red-dot sprites in the prefab and passes item clicks out through onClickBtn by object name,
 * while a separate storage button slides the whole panel in or out with LeanTween. Show recomputes
 * the red dots from the static MainSceneManager.HasNews table and from card and task data, and
 * mirrors activity flags onto the NewActivityMediator view when that view exists. SetTaskData
 * writes back into HasNews through MainSceneManager.SetHasNews, so the table is both read and
 * written here. InitStatic must run before Show or the tip methods, since they index tipsSprite.
 */
using UnityEngine;
using System.Collections.Generic;


public class MainMenuView : BasePanel
{
    /// <summary>
    /// look 表示切换到队伍查看界面
    /// </summary>
    public StringDelegate onClickBtn;
    
    /// <summary>
    /// 有装备或者觉醒宠物时显示
    /// </summary>
    public GameObject tishi;
    /// <summary>
    /// Filled in InitStatic in the same order as itemsGO, so index i is the red dot of child
    /// Item{i}; later code addresses it by the fixed positions 0, 2 and 5.
    /// </summary>
    public List<UISprite> tipsSprite;
    

    List<GameObject> itemsGO;
    Transform menuRoot;
    /// <summary>
    /// Number of Item children looked up under Menu; if fewer exist, Find returns null and
    /// InitStatic throws on the .gameObject access.
    /// </summary>
    private int itemNum = 7;

    public GameObject btnStorage;
    public GameObject tweenPosGameObj;
    public UISprite btnStorageSprite;
    /// <summary>
    /// Starts true, so the first storage click runs the hide branch and moves the panel out to x =
    /// 800.
    /// </summary>
    public bool showStorage = true;

    public UIPanel uipanel;

    /// <summary>
    /// tween动画层级
    /// </summary>
    private TweenPosition tweenPos;

    /// <summary>
    /// 说明文字
    /// </summary>
    private UILabel guideLabel;

    public MainMenuView(GameObject go)
        : base(go)
    {
        
    }

    protected override void InitStatic()
    {
        // Paths are relative to this panel's transform; a renamed child in the prefab makes Find
        // return null and the following GetComponent call throws.
        tweenPos = mTrans.Find("X_panel/MoveRoot").GetComponent<TweenPosition>();
        menuRoot = mTrans.Find("X_panel/MoveRoot/DiZuo/Menu");

        itemsGO = new List<GameObject>();
        tipsSprite = new List<UISprite>();

        // Builds both lists in lockstep: Item0 to Item6 each need a Sprite_tips child, and every
        // item click goes to OnBtnClicked.
        for (int i = 0; i < itemNum; i++)
        {
            itemsGO.Add(menuRoot.Find("Item" + i).gameObject);
            tipsSprite.Add(itemsGO[i].transform.Find("Sprite_tips").GetComponent<UISprite>());
            MouseClickEvent.Get(itemsGO[i]).onClick = OnBtnClicked;
        }

        // The storage button moves this X_panel root, not the MoveRoot that tweenPos was taken
        // from.
        tweenPosGameObj = mTrans.Find("X_panel").gameObject;
        btnStorage = mTrans.Find("Button_Storage").gameObject;
        btnStorageSprite = mTrans.Find("Button_Storage/Sprite").GetComponent<UISprite>();
        uipanel = mTrans.GetComponent<UIPanel>();

    }

    /// <summary>
    /// 响应点击事件
    /// </summary>
    /// <param name="source"></param>
    private void OnBtnClicked(GameObject source)
    {
        // Listeners receive the clicked object's name, e.g. "Item3", so they key on child names
        // rather than indices; with no listener the click is dropped.
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(btnStorage).onClick = OnClickBtn;
        MouseClickEvent.Get(btnStorage).setTime = 0.5f;
    }

    void OnClickBtn(GameObject source)
    {
        switch (source.name)
        {
            case "Button_Storage": //按钮伸缩纸质书
                // When hidden, slide X_panel back to local x -160 in 0.5 s and show the "-" sprite
                // at 31x11; when shown, slide to x 800 with the "+" sprite at 37x37. showStorage
                // flips as soon as the tween starts, not when it ends.
                if (!showStorage)
                {
                    LeanTween.moveLocalX(tweenPosGameObj, -160, 0.5f);
                    btnStorageSprite.spriteName = "-";
                    btnStorageSprite.width = 31;
                    btnStorageSprite.height = 11;
                    showStorage = true;
                }
                else
                {
                    LeanTween.moveLocalX(tweenPosGameObj, 800, 0.5f);
                    btnStorageSprite.spriteName = "+";
                    btnStorageSprite.width = 37;
                    btnStorageSprite.height = 37;
                    showStorage = false;
                }
                break;
            default:
                break;
        }
    }
    

    /// <summary>
    /// 显示或隐藏item上的小红叹号
    /// </summary>
    public override void Show(bool isShow)
    {
        //  关卡界面就不执行这段代码了
        if (SceneControl.Instance.currLevel == "Fight")
            return;
        
        // In the "Fight" level the early return also skips base.Show, so the panel's visibility is
        // left unchanged there.
        base.Show(isShow);
        if (isShow)
        {
            // Items 0 to 5 take their dot from HasNews keys 11 to 16 (item i reads key 11 + i) and
            // a missing key counts as no news; item 6 is not touched, and items 0, 2 and 5 are
            // overwritten further down.
            for (int i = 0; i < itemNum - 1; i++)
            {
                if(MainSceneManager.HasNews.ContainsKey(11 + i) && MainSceneManager.HasNews[11 + i])
                    tipsSprite[i].alpha = 1;
                else
                    tipsSprite[i].alpha = 0;
            }

            // SetTaskData recomputes HasNews key 12 through SetHasNews, which also forwards it to
            // MainMenuMediator.
            if (UIDataManager.Instance.role.CurrTasks.CurrTaskList != null)
            {
                SetTaskData(UIDataManager.Instance.role.CurrTasks.CurrTaskList);
            }

            //红点提示
            if (MainSceneManager.HasNews.ContainsKey(32) && MainSceneManager.HasNews[32] ||
              MainSceneManager.HasNews.ContainsKey(34) && MainSceneManager.HasNews[34] ||
               MainSceneManager.HasNews.ContainsKey(35) && MainSceneManager.HasNews[35] ||
                  MainSceneManager.HasNews.ContainsKey(36) && MainSceneManager.HasNews[36] ||
                     MainSceneManager.HasNews.ContainsKey(37) && MainSceneManager.HasNews[37])
            {
                // Item 2 is lit if any of keys 32, 34, 35, 36 or 37 is set, replacing what key 13
                // gave it in the loop above.
                tipsSprite[2].alpha = 1;
            }
            else
            {
                tipsSprite[2].alpha = 0;
            }


            //7天小红点逻辑
            if (NewActivityMediator.Instance.view != null)
            {
                // Keys 32 to 37 map in order to sprite_redLeiji, sprite_redSingle, sprite_red,
                // sprite_redQiri, sprite_redShouChong and sprite_redXuYuan; each is active exactly
                // when its key is present and true.
                for (int i = 0; i < 6; i++)
                {
                    if (MainSceneManager.HasNews.ContainsKey(32 + i) && MainSceneManager.HasNews[32 + i])
                    {
                        switch (i)
                        {
                            case 0:
                                NewActivityMediator.Instance.view.sprite_redLeiji.SetActive(true);
                                break;
                            case 1:
                                NewActivityMediator.Instance.view.sprite_redSingle.SetActive(true);
                                break;
                            case 2:
                                NewActivityMediator.Instance.view.sprite_red.SetActive(true);
                                break;
                            case 3:
                                NewActivityMediator.Instance.view.sprite_redQiri.SetActive(true);
                                break;
                            case 4:
                                NewActivityMediator.Instance.view.sprite_redShouChong.SetActive(true);
                                break;
                            case 5:
                                NewActivityMediator.Instance.view.sprite_redXuYuan.SetActive(true);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (i)
                        {
                            case 0:
                                NewActivityMediator.Instance.view.sprite_redLeiji.SetActive(false);
                                break;
                            case 1:
                                NewActivityMediator.Instance.view.sprite_redSingle.SetActive(false);
                                break;
                            case 2:
                                NewActivityMediator.Instance.view.sprite_red.SetActive(false);
                                break;
                            case 3:
                                NewActivityMediator.Instance.view.sprite_redQiri.SetActive(false);
                                break;
                            case 4:
                                NewActivityMediator.Instance.view.sprite_redShouChong.SetActive(false);
                                break;
                            case 5:
                                NewActivityMediator.Instance.view.sprite_redXuYuan.SetActive(false);
                                break;
                            default:
                                break;
                        }
                    }
                }

                // After the loop sprite_red ends inactive whatever key 34 holds.
                NewActivityMediator.Instance.view.sprite_red.SetActive(false);

            }

            // Run last so the card checks decide items 0 and 5, replacing the values from keys 11
            // and 16.
            ChangeTips();
            ChangeDebrisTips();
            
        }
    }
    /// <summary>
    /// 队伍红点提示
    /// </summary>
    public void ChangeTips()
    {
        // Item 0 follows HasEvoleOrEquipCard directly; the result is not stored in HasNews.
        tipsSprite[0].alpha = UIDataManager.Instance.HasEvoleOrEquipCard() ? 1 : 0;
    }

    /// <summary>
    /// 碎片合成红点
    /// </summary>
    public void ChangeDebrisTips()
    {
	
        // Item 5 follows GetHasDebrisCard; like ChangeTips it can be called alone to refresh one
        // dot without a full Show.
        tipsSprite[5].alpha = UIDataManager.Instance.GetHasDebrisCard() ? 1 : 0;
    }

    /// <summary>
    /// 小红点提示
    /// </summary>
    /// <param name="currTasks"></param>
    public void SetTaskData(Dictionary<int, List<TaskSimpleConfig>> currTasks)
    {
        List<TaskSimpleConfig> taskList = new List<TaskSimpleConfig>();
        // Becomes true when any counted task is in the Finish state; an empty dictionary or only
        // skipped groups leave it false.
        bool isHasTask = false;
        foreach (var item in currTasks)
        {
            // Groups 3 and 4 never count toward the dot.
            if (currTasks.ContainsKey(3) && item.Key == 3)
            {
                continue;
            }

            if (currTasks.ContainsKey(4) && item.Key == 4)
            {
                continue;
            }

            // Group 1 is skipped once the role's DailyTask limit exists and is at most 0; with no
            // such limit entry the group still counts.
            if (item.Key == 1 && UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.DailyTask)
                && UIDataManager.Instance.role.LimitDic[LimitIdEum.DailyTask] <= 0)
            {
                continue;
            }

            taskList = currTasks[item.Key];
            if (taskList == null)
            { continue; }

            for (int i = 0, length = taskList.Count; i < length; i++)
            {
                var current = taskList[i];

                // NewFinish is promoted to Finish on the shared task object, so the change
                // persists and later calls see Finish; both states light the dot.
                if (current.IsFinish == TaskTypeEnuem.NewFinish)
                {
                    var task = DataReader.GetTaskTableConfig(current);
                    current.IsFinish = TaskTypeEnuem.Finish;
                }
                if (current.IsFinish == TaskTypeEnuem.Finish)
                {
                    isHasTask = true;
                }
            }
        }

        // Example: {1: [Finish]} with a DailyTask limit of 0 gives false because group 1 is
        // skipped, while {2: [NewFinish]} gives true and leaves that task as Finish.
        MainSceneManager.SetHasNews(12, isHasTask);


    }

    public void SetLayer(int layer)
    {
        // An NGUI panel with higher depth draws above panels with lower depth.
        uipanel.depth = layer;
    }

}
