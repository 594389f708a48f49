/*
 * Spawns tutorial prefabs from Resources under this object at a 20x20 scale and forwards tutorial
 * steps to their DialogBox and TeachSkillUse components. Instance points to whichever copy woke
 * most recently.
 */
using UnityEngine;

public class GuideMananger : MonoBehaviour
{
    public static GuideMananger Instance;

    public GameObject InTeachUseSkill;


    void Awake()
    {
        Instance = this;
    }

    private int _goCount;

    /// <summary>
    /// 生成对话框
    /// </summary>
    private GameObject _dialogbox;
    public void Creat_DialogBox()
    {
        _dialogbox = (GameObject) Instantiate(Resources.Load("DialogBox"));
		_dialogbox.transform.parent = transform;
		_dialogbox.transform.localScale = new Vector3(20f,20f,1f);
		_dialogbox.GetComponent<DialogBox>().Go();
		// Logs the Talk1 loss step through TalkingDataFunc; Go_DialogBox2 logs Talk2.
		TalkingDataFunc.RecordLoss(TalkingDataFunc.LossType.Talk1);
    }

    /// <summary>
    /// Reuses the _dialogbox field, so Creat_DialogBox must run first.
    /// </summary>
    public void Go_DialogBox2()
    {
        _dialogbox.GetComponent<DialogBox>().Go2();
		TalkingDataFunc.RecordLoss(TalkingDataFunc.LossType.Talk2);
    }

    public void Creat_TeachSkillUse()
    {
        // Each call instantiates a new object and overwrites InTeachUseSkill; the forwarding
        // methods below act on the latest one.
        InTeachUseSkill = (GameObject)Instantiate(Resources.Load("TeachSkill"));
		InTeachUseSkill.transform.parent = transform;
		InTeachUseSkill.transform.localScale = new Vector3(20f,20f,1f);
    }

    public void Go_XiaoQiao()
    {
        InTeachUseSkill.GetComponent<TeachSkillUse>().Go_XiaoQiao();
    }

    public void Go_JiangZiYa()
    {
        InTeachUseSkill.GetComponent<TeachSkillUse>().Go_JiangZiYa();
    }

    public void GoTeachSpeed()
    {
        InTeachUseSkill.GetComponent<TeachSkillUse>().GoTeachSpeed();
    }

    public void GoTeachAuto()
    {
        InTeachUseSkill.GetComponent<TeachSkillUse>().GoTeachAuto();
    }

    public void ClearTeach()
    {
        InTeachUseSkill.GetComponent<TeachSkillUse>().ClearTeach();
    }
}
