/*
 * Runs the level-up popup. AnitionGo activates it, sends a LEVEL_UP notification and starts the Go
 * coroutine. Go resets the widgets through ClearUpGrade, fills the current and raised level and
 * lead labels, then reveals the arrows, the raised values and finally the close button in timed
 * steps. Closing passes every entry of the role's LimitDic to SetNewGuide, which can open guide
 * screens on the main map. It then shows the new-function panel when a LimitType 0 config targets
 * the current level. OnDisable resets the widgets again, so each opening starts from the hidden
 * state.
 */
using System.Collections;
using System.Collections.Generic;

using PureMVC.Patterns;

using UnityEngine;

/// <summary>
/// 升级界面
/// </summary>
public class ShengJI : MonoBehaviour
{
    public GameObject Button;           //按钮

    /// <summary>
    /// Close button of the new-function panel; its click handler is assigned only when that panel
    /// is opened.
    /// </summary>
    public GameObject Button1;           //按钮
    public UILabel LabelClv;                   //等级
    /// <summary>
    /// Shows uplv; ClearUpGrade hides it, and Go reveals it 1.3 seconds in, together with
    /// LabelTlead.
    /// </summary>
    public UILabel LabelTlv;                    //
    public UILabel LabelClead;                 //统帅
    public UILabel LabelTlead;                 //
    public TweenScale TweenScale;
    public GameObject NewFunction;
    public GameObject Arrow1;
    public GameObject Arrow2;
    public UISprite UispriteIcon;             //图片

    void Awake()
    {
		// Assigned with =, replacing any earlier handler; the button stays hidden until the end of
		// Go, so the popup can only be closed after the reveal.
		UIEventListener.Get (Button).onClick = BtnCloseClick;
        gameObject.transform.localScale = new Vector3(1, 1, 0);
    }
	
    /// <summary>
    /// Each time the popup is shown, the role's current level is passed to
    /// TalkingDataFunc.SetAccountLevel.
    /// </summary>
    private void OnEnable()
    {
        //data
        TalkingDataFunc.SetAccountLevel(UIDataManager.Instance.role.RoleInfo.Level);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="btn"></param>
    public void BtnCloseClick(GameObject btn)
    {
        gameObject.SetActive(false);
        // Every unlock entry goes through SetNewGuide, which for most features acts only when the
        // value is exactly 1.
        foreach (var item in UIDataManager.Instance.role.LimitDic.Keys)
        {
            SetNewGuide(item, UIDataManager.Instance.role.LimitDic[item]);
        }

        foreach (var item in DataReader.RoleLimConfigDic.Values)
        {
            // Only the first config with LimitType 0 whose TargetCount equals the current level
            // opens the panel, because break stops the search; its icon sprite is "NewFunction"
            // followed by that config's IconId.
            if (item.LimitType == 0 && UIDataManager.Instance.role.RoleInfo.Level == item.TargetCount)
            {
                NewFunction.SetActive(true);
                UispriteIcon.spriteName = "NewFunction" + item.IconId;
                // Reassigned each time the panel opens; using = keeps a single handler.
                UIEventListener.Get(Button1).onClick = BtnCloseClick1;
                break;
            }
        }
    }
	//关闭
    public void BtnCloseClick1(GameObject btn)
    {
        NewFunction.SetActive(false);
    }

    /// <summary>
    /// 开启功能，如果在对应部分打开引导页面
    /// </summary>
    public void SetNewGuide(LimitIdEum type, int isOpen)
    {
        // Guides open only while MainSceneManager.Instance exists; otherwise no entry has any
        // effect.
        if (MainSceneManager.Instance != null)
        {
            // The map guides share one pattern when their value is 1: stop reopening the last
            // view, hide the battle level view if it is open, unregister all displays, show the
            // matching newGuideList entry and rotate the map to that feature's angle.
            switch (type)
            {
                case LimitIdEum.Jjc:
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc] == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);
                        MainSceneManager.Instance.newGuideList[0].SetActive(true);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.RotateMap(-58);

                    }
                    break;

                case LimitIdEum.Floor:
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor] == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.newGuideList[1].SetActive(true);
                        MainSceneManager.Instance.RotateMap(-60);
                    }
                    break;

                case LimitIdEum.LimitStage:
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage] == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.newGuideList[2].SetActive(true);
                        MainSceneManager.Instance.RotateMap(-32);
                    }
                    break;

                case LimitIdEum.StrongeEnemy:
                    // StrongeEnemy hands its value to MainUIMediator.ShowNewGuide without the
                    // check for 1.
                    MainUIMediator.Instance.ShowNewGuide(LimitIdEum.StrongeEnemy, UIDataManager.Instance.role.LimitDic[LimitIdEum.StrongeEnemy]);
                    break;

                // Helper, DailyTask, Friend and GoToEnemy open no guide, and keys not listed in
                // the switch are passed over.
                case LimitIdEum.Helper:
                    break;
                case LimitIdEum.DailyTask:
                    break;
                case LimitIdEum.Friend:
                    break;
                case LimitIdEum.GoToEnemy:
                    break;
                case LimitIdEum.Talent:
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Talent] == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);
                        MainSceneManager.Instance.newGuideList[3].SetActive(true);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.RotateMap(-62);
                    }
                    break;

                case LimitIdEum.Sociaty:
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Sociaty] == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);
                        MainSceneManager.Instance.newGuideList[4].SetActive(true);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.RotateMap( -3);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 动画播放
    /// </summary>
    /// <param name="currentLv">当前等级</param>
    /// <param name="uplv">提升等级</param>
    /// <param name="currentlead">当前统帅</param>
    /// <param name="uplead">提升统帅</param>
    public void AnitionGo(int currentLv = 0, int uplv = 0, int currentlead = 0, int uplead = 0)
    {
        // The object is activated before StartCoroutine because Unity cannot start a coroutine on
        // an inactive object.
        gameObject.SetActive(true);
        StartCoroutine(Go(currentLv, uplv, currentlead, uplead));
        Facade.Instance.SendNotification("LEVEL_UP");
    }

    /// <summary>
    /// 动画处理
    /// </summary>
    /// <param name="currentLv">当前等级</param>
    /// <param name="uplv">提升等级</param>
    /// <param name="currentlead">当前统帅</param>
    /// <param name="uplead">提升统帅</param>
    /// <returns></returns>
    IEnumerator Go(int currentLv = 0, int uplv = 0, int currentlead = 0, int uplead = 0)
    {
        // The reset comes first so that a repeated level-up replays from hidden arrows and labels.
        ClearUpGrade();
        SetUpGradeNum(currentLv, uplv, currentlead, uplead);
        // Timeline: the arrows appear at 0.8 s, the raised values at 1.3 s and the close button at
        // 1.8 s.
        yield return new WaitForSeconds(0.8f);
        Arrow1.SetActive(true);
        Arrow2.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        LabelTlead.gameObject.SetActive(true);
        LabelTlv.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Button.SetActive(true);
    }

    /// <summary>
    /// 初始化动画
    /// </summary>
    private void ClearUpGrade()
    {
        // Hides everything Go later reveals, and rewinds and re-enables the arrow and scale tweens
        // so they play again when the objects show.
        Button.SetActive(false);
        Arrow1.SetActive(false);
        TweenAlpha tweenAlpha = Arrow1.GetComponent<TweenAlpha>();
        tweenAlpha.ResetToBeginning();
        tweenAlpha.enabled = true;

        Arrow2.SetActive(false);
        TweenAlpha tweenAlpha1 = Arrow2.GetComponent<TweenAlpha>();
        tweenAlpha1.ResetToBeginning();
        tweenAlpha1.enabled = true;

        TweenScale.ResetToBeginning();
        TweenScale.enabled = true;

        LabelTlv.gameObject.SetActive(false);
        LabelTlead.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置界面数据
    /// </summary>
    /// <param name="currentLv">当前等级</param>
    /// <param name="uplv">提升等级</param>
    /// <param name="currentlead">当前统帅</param>
    /// <param name="uplead">提升统帅</param>
    private void SetUpGradeNum(int currentLv = 0, int uplv = 0, int currentlead = 0, int uplead = 0)
    {
        LabelClv.text = currentLv.ToString();
        LabelTlv.text = uplv.ToString();
        LabelClead.text =currentlead.ToString();
        LabelTlead.text = uplead.ToString();
    }

    /// <summary>
    /// Deactivating the object also stops a running Go coroutine, and this reset leaves the popup
    /// ready for the next AnitionGo.
    /// </summary>
    void OnDisable()
    {
        ClearUpGrade();
    }
}
