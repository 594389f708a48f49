/*
 * Drives the activity panel through PureMVC notifications. Init builds NewActivityPanel, fetches
 * the activity configs and the seven-day list through Cmds1 once, and caches them in UIDataManager
 * and sevenActivityList. Button clicks and notifications switch tabs by passing an integer index
 * to showVipTapy, and the render flags build each tab's list only on its first visit. The Left and
 * Right buttons scroll view.panel with LeanTween, and movEnd lets only one scroll run at a time.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using UnityEngine;
using GameProtocol;


public class NewActivityMediator : BaseMediator
{
    /// <summary>
    /// Set in the constructor so that HandleNotification can reach the view through Instance; each
    /// new mediator replaces the previous one.
    /// </summary>
    public static NewActivityMediator Instance;
    public new const string MEDIATOR_NAME = "NewActivityMediator"; 
    public NewActivityPanel view;
    public NewActivityPanel.NewActivityType currTab;
    private bool isLoading = false;

    /// <summary>
    /// Stays null until the GetSevenActiveList callback stores the server list; once it is
    /// non-null, later Init calls skip that request.
    /// </summary>
    public List<SevenActivityListConfig> sevenActivityList = null; 

    /// <summary>
    /// Each render flag is set the first time its tab's list is built and is never reset here, so
    /// later visits only switch the tab.
    /// </summary>
    public bool renderQiriList;
    private bool renderTili;
    private bool renderLeveliList;
    private bool renderLeiJiList;
    private bool renderSingleList;
    public int num;

    public NewActivityMediator() : base(MEDIATOR_NAME)
    {

        _uiLayer = UIManager.Layer.Second;
        Instance = this;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> notificationList = new List<string>();
        notificationList.Add(NotifyDef.OPEN_NEWACTIVITY);
        notificationList.Add(NotifyDef.CLOSE_NEWACTIVITY);
        notificationList.Add(NotifyDef.UPDATA_NEWACTIVITY);
        notificationList.Add(NotifyDef.UPDATA_ACTIVITY);


        return notificationList;
    }




    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_NEWACTIVITY:
                OpenView();
                // A null body opens tab ONE; any other body is cast directly to NewActivityType.
                currTab = notification.Body == null ? NewActivityPanel.NewActivityType.ONE: (NewActivityPanel.NewActivityType)notification.Body;  
                // FOUR follows the same path as Btn_qiri, panel index 3, while every other type
                // passes its enum value straight to showVipTapy.
                if (view != null && currTab == NewActivityPanel.NewActivityType.FOUR)
                {
                    if (!renderQiriList)
                    {
                        renderQiriList = true;
                        view.creatSeven(sevenActivityList);
                    }
                    view.showVipTapy(3);
                    view.newQiRi.setinfo(1);
                }
                else
                {
                    if (view != null)
                    {
                        view.showVipTapy(((int)currTab));

                        // Each red-dot sprite copies the HasNews flag at its NewActivationCoe
                        // index, so both the on and the off state are written on every open.
                        if (MainSceneManager.HasNews[(int) GameProtocol.NewActivationCoe.LEIJI])
                        {
                            Instance.view.sprite_redLeiji.SetActive(true);
                        }
                        else
                        {
                            Instance.view.sprite_redLeiji.SetActive(false);
                        }


                        if (MainSceneManager.HasNews[(int) GameProtocol.NewActivationCoe.TILIHUAKE])
                        {
                            Instance.view.sprite_red.SetActive(true);
                        }
                        else
                        {
                            Instance.view.sprite_red.SetActive(false);
                        }
                       
                        if (MainSceneManager.HasNews[(int) GameProtocol.NewActivationCoe.QIRI])
                        {
                            Instance.view.sprite_redQiri.SetActive(true);
                        }
                        else
                        {
                            Instance.view.sprite_redQiri.SetActive(false);
                        }

                        if (MainSceneManager.HasNews[(int)GameProtocol.NewActivationCoe.SHOUCHONG])
                        {
                            Instance.view.sprite_redShouChong.SetActive(true);
                        }
                        else
                        {
                            Instance.view.sprite_redShouChong.SetActive(false);
                        }

                        if (MainSceneManager.HasNews[(int)GameProtocol.NewActivationCoe.MEIRIXUYUAN])
                        {
                            Instance.view.sprite_redXuYuan.SetActive(true);
                        }
                        else
                        {
                            Instance.view.sprite_redXuYuan.SetActive(false);
                        }
                    }
                }
                break;

            case NotifyDef.CLOSE_NEWACTIVITY:
                CloseView();
                break;

            case NotifyDef.UPDATA_NEWACTIVITY:
                if (view != null)
                {
                    // currTab is updated, but the panel always switches to index 0 and
                    // newfirstPunch is refreshed.
                    currTab = notification.Body == null ? NewActivityPanel.NewActivityType.ONE : (NewActivityPanel.NewActivityType)notification.Body ;
                    if (view != null)
                    {
                        view.showVipTapy(0);
                        view.newfirstPunch.upData();
                    }
                }
                break;

            case NotifyDef.UPDATA_ACTIVITY:
                if (view != null)
                {
                    // Refreshes newfirstPunch without changing the tab.
                    view.newfirstPunch.upData();
                }
                break;
        }
    }
    protected override void Init()
    {
        go = UITool.FindUIGameObject("NewActivity", UITool.PanelType.Center);
        // The same panel instance is stored in baseView and view before base.Init, so the base
        // class and this mediator work on one object.
        baseView = view = new NewActivityPanel(go);
        base.Init();

        // A cached list skips the request; a fetched list is sorted once and stays sorted for
        // later opens.
        if (UIDataManager.Instance.activtyConfigList == null)
        {
            Cmds1.GetActivityList(delegate (List<ActivityConfig> list)
            {
                UIDataManager.Instance.activtyConfigList = list;

                // An empty list shows a message and returns before sorting and creatActivity, but
                // it stays cached as an empty list, so the request is not repeated.
                if (UIDataManager.Instance.activtyConfigList.Count == 0)
                {
                    UITool.ShowFloatMsg(Localization.Get("暂无活动"), 2);
                    return;
                }

                UIDataManager.Instance.activtyConfigList.Sort(delegate (ActivityConfig a1, ActivityConfig a2)
                {
                    // Sorts by newest OpenTime first and breaks ties by ascending _id; for
                    // example, (time 5, id 3), (5, 1), (7, 2) become (7, 2), (5, 1), (5, 3).
                    int result = -a1.OpenTime.CompareTo(a2.OpenTime);
                    if (result == 0)
                    {
                        return a1._id.CompareTo(a2._id);
                    }
                    return result;

                });
                view.creatActivity(UIDataManager.Instance.activtyConfigList);
              }, null);
        }
        else
        {
            view.creatActivity(UIDataManager.Instance.activtyConfigList);
        }

        if (sevenActivityList == null)
        {
            Cmds1.GetSevenActiveList(delegate (List<SevenActivityListConfig> lists)
            {
                sevenActivityList = lists;
            }, null);
        }
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }
    /// <summary>
    /// True while no scroll tween is running; a scroll click clears it and MoveCOmplete sets it
    /// again.
    /// </summary>
    bool movEnd = true;
    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                {
                    Close();
                    break;
                }
            case "Btn_firstPunch":
                {
                    view.showVipTapy(0);
                    break;
                }
            case "Btn_tili":
                {
                    if (!renderTili)
                    {
                        renderTili = true;
                        view.InitTiliView();
                    }
                    view.showVipTapy(1);
                    break;
                }
            case "Btn_level":
                {
                    if (!renderLeveliList)
                    {
                        renderLeveliList = true;
                        // On the first visit the cached config list is filtered by Type 2; FindAll
                        // returns a new list, so the cache is unchanged. The leiji and single tabs
                        // do the same with Types 8 and 9.
                        view.newLevelbg.SetVOList(UIDataManager.Instance.activtyConfigList.FindAll(delegate (ActivityConfig a)
                        {
                            return a.Type == 2;
                        }));
                    }
                    view.showVipTapy(2);
                    break;
                }
            case "Btn_leiji":
                {
                    if (!renderLeiJiList)
                    {
                        renderLeiJiList = true;
                        view.newLeiJi.SetVOList(UIDataManager.Instance.activtyConfigList.FindAll(delegate(ActivityConfig a)
                        {
                            return a.Type == 8;
                        }));
                    }
                    view.showVipTapy(5);
                    break;
                }
            case "Btn_single":
                {
                    if (!renderSingleList)
                    {
                        renderSingleList = true;
                        view.newSingView.SetVOList(UIDataManager.Instance.activtyConfigList.FindAll(delegate (ActivityConfig a)
                        {
                            return a.Type == 9;
                        }));
                    }
                    view.showVipTapy(6);
                    break;
                }
            case "Btn_qiri":
                {
                    if (!renderQiriList)
                    {
                        renderQiriList = true;
                        // Same steps as the FOUR case in HandleNotification: build once, show
                        // index 3, then setinfo(1).
                        view.creatSeven(sevenActivityList);
                    }
                    view.showVipTapy(3);
                    view.newQiRi.setinfo(1);

                    break;
                }
            case "Btn_jihuoma":
                {
                    view.showVipTapy(4);
                    break;
                }
            case "Btn_wishTree":
                {
                    view.showVipTapy(7);
                    break;
                }
            case "Button_Left":
                {
                    if (!movEnd)
                    {
                        return;
                    }
                    movEnd = false;

                    // Moves the panel right by 900 but not past -1.7; from -1500 the target is
                    // -600, and from -500 it clamps to -1.7.
                    float x = view.panel.transform.localPosition.x + 900 > -1.7f ? -1.7f : view.panel.transform.localPosition.x + 900;
                    LeanTween.moveLocalX(view.panel, x, 0.4f).onComplete = MoveCOmplete;

                    // Over the same 0.4 seconds, value() tweens clipOffset.x to -x, so the clip
                    // offset ends as the negative of the panel position.
                    LeanTween.value(view.panel, value, view.panel.GetComponent<UIPanel>().clipOffset.x, -x, 0.4f);
                    break;
                }
            case "Button_Right":
                {
                    if (!movEnd)
                    {
                        return;
                    }
                    movEnd = false;
                     
                    // Moves the panel left by 682 with a floor of -682; from -1.7 the target of
                    // -683.7 clamps to -682, and from 0 the target is exactly -682.
                    float x = view.panel.transform.localPosition.x -682 <-682 ?-682: view.panel.transform.localPosition.x -682;

                    LeanTween.moveLocalX(view.panel, x, 0.4f).onComplete = MoveCOmplete;
                    LeanTween.value(view.panel, value, view.panel.GetComponent<UIPanel>().clipOffset.x, -x, 0.4f);
                     
                    break;
                } 

        }
    }
    /// <summary>
    /// The LeanTween value callback writes each tweened x into clipOffset and resets y to 0.
    /// </summary>
    void value(float val)
    {
        view.panel.GetComponent<UIPanel>().clipOffset = new Vector2(val, 0);
    }
    /// <summary>
    /// Called when the move tween finishes, which lets the Left and Right buttons scroll again.
    /// </summary>
    void MoveCOmplete()
    {
        movEnd = true;
    }
}
