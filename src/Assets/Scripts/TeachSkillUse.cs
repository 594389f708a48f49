/*
 * Steps through a battle tutorial with two prompts. Awake takes the GameManager from the object
 * named "_GameManager" and resets the local position; each OnEnable hides both prompts.
 * Go_XiaoQiao and Go_JiangZiYa show a prompt, and OnClick_Mask dismisses them in order. The first
 * click closes XiaoQiao and sets GameShowState to Continue, and every later click closes JiangZiYa
 * and sets TeachFinish; both paths hide Mask and call GameManager.RecoverTime. The speed and auto
 * hints are shown separately and cleared together by ClearTeach.
 */
using UnityEngine;

public class TeachSkillUse : MonoBehaviour 
{
    public GameManager GameManager; // amanager of game;

    public GameObject JiangZiYa;    // Teach box

    public GameObject XiaoQiao;     // Teach box

    public bool FinishStep1 = false;// if finish the 1th step of the Teach;

    public GameObject Mask;         // Mask game object

    /// <summary>
    /// Becomes true on the first mask click and is never reset in this class, so every later click
    /// takes the JiangZiYa path.
    /// </summary>
    public bool DontReConverTime=false;

    public GameObject TeachSpeed;

    public GameObject TeachAuto;

    private void Awake()
    {
        GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
        transform.localPosition = Vector3.zero;
    }

    void OnEnable()
	{
		if (JiangZiYa)
        {
            JiangZiYa.SetActive(false);
        }
		
		if (XiaoQiao)
        {
            XiaoQiao.SetActive(false);
        }
	}

    /// <summary>
    /// 点击事件
    /// </summary>
	public void OnClick_Mask()
	{
        if (DontReConverTime ==false)
        {
            DontReConverTime = true;
            Finish_GoXiaoQiao();
        }
		else 
        {
            if (DontReConverTime)
            {
                Finish_GoJiangZiYa();                
            }		
		}
	}

    /// <summary>
    /// 点击姜子牙的回调
    /// </summary>
    private void Finish_GoJiangZiYa() 
    {  
        Mask.SetActive(false);
        JiangZiYa.SetActive(false);
        GameManager.RecoverTime();
		GameManager.GameShowState = GameManager.GameShowstate.TeachFinish;
    }

    /// <summary>
    /// 点击小乔的回调
    /// </summary>
    private void Finish_GoXiaoQiao()
    {
        Mask.SetActive(false);
        XiaoQiao.SetActive(false);
        GameManager.RecoverTime();
        GameManager.GameShowState = GameManager.GameShowstate.Continue;
    }


    /// <summary> 
    /// control method to teach Skill use
    /// </summary>
    public void GoTeach()
    {
        JiangZiYa.SetActive(false);
        XiaoQiao.SetActive(false);
        // Both prompts are hidden on every call, but GameShowState is set to Continue only the
        // first time, guarded by FinishStep1.
        if(FinishStep1 == false)
        {
            FinishStep1 = true;
            GameManager.GameShowState = GameManager.GameShowstate.Continue;
        }
    }

    /// <summary>
    /// 打开小桥 动画的回调
    /// </summary>
    public void Go_XiaoQiao()
    {
        XiaoQiao.SetActive(true);
    }

    public void Go_JiangZiYa()
    {
        JiangZiYa.SetActive(true);
    }

    public void ClearTeach()
    {
        TeachSpeed.SetActive(false);
        TeachAuto.SetActive(false); 
    }

    public void GoTeachSpeed()
    {
        TeachSpeed.SetActive(true);
    }

    public void GoTeachAuto()
    {
        TeachAuto.SetActive(true);
    }
}
