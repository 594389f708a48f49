/*
 * Plays the first-battle story sequence. Go chains two Spine animations through their Complete
 * events, then either runs a scripted dialog or starts the battle. Go2 chains two more animations
 * and ends in SendMesAndShowSelect. The pass button and a 15-second timer reach that same method,
 * and its IsCommit flag lets the request go out only once per instance. SkeletonAnimations is read
 * at indexes 0 to 3, so the list needs at least four entries.
 */
using System.Collections.Generic;
using Spine;
using UnityEngine;
using AnimationState = Spine.AnimationState;

/// <summary>
/// 剧情
/// </summary>
public class DialogBox : MonoBehaviour
{
    /// <summary>
    /// Go hides this button when its sequence ends, and Go2 shows it again; a click ends the story
    /// early through OnClickPassBtn.
    /// </summary>
    public UIButton PassBtn;
    public List<GameObject> StarList;
    /// <summary>
    /// Go plays indexes 0 and 1, and Go2 plays 2 and 3; Awake hides every entry first.
    /// </summary>
    public List<SkeletonAnimation> SkeletonAnimations;
    /// <summary>
    /// Zhaohuan through Huanhu are each passed as the third argument of the AudioController.Play
    /// call for the matching sound.
    /// </summary>
    public float Zhaohuan;
    public float Kaimen;
    public float Shanbai;
    public float Daxiao;
    public float Turanluolei;
    public float Huanhu;
    /// <summary>
    /// Reset in Awake and raised by one at the end of each chained sequence; nothing in this class
    /// reads it.
    /// </summary>
    public int ClickPassCount;
    /// <summary>
    /// Set by the first SendMesAndShowSelect call so that every later call returns at once.
    /// </summary>
    public bool IsCommit;

    #region 新手第一战剧情

    //第1战剧情
    private void Awake()
    {
        ClickPassCount = 0;
        EventDelegate.Add(PassBtn.onClick, OnClickPassBtn);
        transform.position = Vector3.zero;
        // Every animation starts hidden and is shown only while its own step of a sequence plays.
        for (var i = 0; i < SkeletonAnimations.Count; i++)
        {
            SkeletonAnimations[i].gameObject.SetActive(false);
        }
        SkeletonAnimations[0].timeScale = 2f;
    }

    public void Go()
    {
        AudioTool.PlayMusic("FirstFight.mp3");
        SkeletonAnimations[0].gameObject.SetActive(true);
        // Track 0 with no loop, so Complete fires once when the clip ends and starts the next
        // step.
        SkeletonAnimations[0].state.SetAnimation(0, "animation", false);
        AudioController.Play("召唤",AudioTool.soundVolume,Zhaohuan,0f);
        SkeletonAnimations[0].state.Complete += (state, trackIndex, loopCount) =>
        {
            SkeletonAnimations[0].gameObject.SetActive(false);
            
            #region  闪屏
            AudioController.Play("开门",1f,Kaimen,0f);
            AudioController.Play("闪白",1f,Shanbai,0f);
            SkeletonAnimations[1].gameObject.SetActive(true);
            SkeletonAnimations[1].state.SetAnimation(0, "animation", false);
            SkeletonAnimations[1].state.Complete += (statea, trackIndexa, loopCounta) =>
            {
                SkeletonAnimations[1].gameObject.SetActive(false);
                PassBtn.gameObject.SetActive(false);
                // Music is lowered to 80% of its current level, so repeated runs compound it, e.g.
                // 1.0 becomes 0.8, then 0.64.
                gameObject.SetActive(true);
                ShowDialog();
                AudioTool.musicVolume *= 0.8f;

                ClickPassCount++;
            };
            #endregion
        };
    }

    public void Go2()
    {
        // Fallback: if neither the animations nor the pass button reach SendMesAndShowSelect
        // within 15 seconds, the timer calls it; that method cancels this timer itself.
        Invoke("SendMesAndShowSelect",15);
        PassBtn.gameObject.SetActive(true);
        AudioController.Play("大笑",AudioTool.soundVolume,Daxiao,0f);
        AudioController.Play("突然落雷",AudioTool.soundVolume,Turanluolei,0f);
        SkeletonAnimations[2].gameObject.SetActive(true);
        SkeletonAnimations[2].state.SetAnimation(0, "animation", false);
        SkeletonAnimations[2].state.Complete += (state, trackIndex, loopCount) =>
        {
            SkeletonAnimations[2].gameObject.SetActive(false);
            
            #region 闪屏
            AudioController.Play("欢呼",AudioTool.soundVolume,Huanhu,0f);
            SkeletonAnimations[3].gameObject.SetActive(true);
            SkeletonAnimations[3].state.SetAnimation(0, "animation", false);
            SkeletonAnimations[3].state.Complete += (statea, trackIndexa, loopCounta) =>
            {
                SkeletonAnimations[3].gameObject.SetActive(false);
                SendMesAndShowSelect();
                ClickPassCount++;
                
            };
            #endregion

        };
    }



    void ShowDialog()
    {
        // The dialog data must be in DataSource before DialogView tries to run it.
        MakeDialogData();
        if (DialogView.Instance.TryRunDialog())
        {
            DialogView.Instance.RunDialog();
        }
        else
        {
            // When no dialog can run, the battle is set up directly and skills are enabled; this
            // needs an object named _GameManager with a GameManager component.
            var gameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
            gameManager.SetupShowGame();
            gameManager.SkillCanUse = true;
        }
    }

    void MakeDialogData()
    {
        // A new dictionary on each call, so the Add calls below never throw on a key that is
        // already present.
        DataSource.DiaList = new Dictionary<string, NpcDialogConfig>();
        var info = new NpcDialogConfig
        {
            DialogList = new List<DialogConfig>
            {
                new DialogConfig
                {
                    Name = "吕布",
                    Message = "哼！就你们这群战力5的渣也想阻我成魔神!",
                    Cardid = "40506"
                },
                new DialogConfig
                {
                    Name = "关羽",
                    Message = "吕布!我敬你是条汉子,别在执迷成魔了!",
                    Cardid = "10503"
                },
                new DialogConfig
                {
                    Name = "张飞",
                    Message = "二哥,你跟这厮有什么好说的!",
                    Cardid = "10505"
                },
                new DialogConfig
                {
                    Name = "甄姬",
                    Message = "快别闹.不然等会就要被他大招秒杀了！必须给左慈拖延召唤的时间！",
                    Cardid = "30508"
                },
                new DialogConfig
                {
                    Name = "吕布",
                    Message = "一群不自量力的兽!先让你们成为我成魔的第一批奴仆,然后在去收拾所谓的神吧!",
                    Cardid = "40506"
                }
            }
        };

        var info2 = new NpcDialogConfig
        {
            DialogList = new List<DialogConfig>
            {
                new DialogConfig
                {
                    Name = "甄姬",
                    Message = "这次真的被秒杀了!对不起!",
                    Cardid = "30508"
                },
                new DialogConfig
                {
                    Name = "关羽",
                    Message = "难道萌界就要这样被毁灭了吗?",
                    Cardid = "10503"
                },
                new DialogConfig
                {
                    Name = "甄姬",
                    Message = "我相信左慈一定能够召唤出异界的英雄!庶庶!我们将最后的力量全都寄托给你了！",
                    Cardid = "30508"
                },
                new DialogConfig
                {
                    Name = "徐庶",
                    Message = "不——！！你们不要这样!",
                    Cardid = "20516"
                },
                new DialogConfig
                {
                    Name = "关羽",
                    Message = "你一定要找到左慈!一定要…",
                    Cardid = "10503"
                },
                new DialogConfig
                {
                    Name = "吕布",
                    Message = "可恶居然到这时候还可以使用禁忌的力量!",
                    Cardid = "40506"
                },
                new DialogConfig
                {
                    Name = "吕布",
                    Message = "不过也没什么关系,有你们就已经够了!接受失败的教训吧!成为我忠臣的奴仆吧——噬魂!",
                    Cardid = "40506"
                }
            }
        };
        // Key 1000 holds the five-line opening exchange, and key 1001 holds the seven-line
        // follow-up.
        DataSource.DiaList.Add("1000", info);
        DataSource.DiaList.Add("1001", info2);
    }

    void SendMesAndShowSelect()
    {
        // Cancels Go2's 15-second timer so that a call from another path is not followed by a
        // second one.
        CancelInvoke("SendMesAndShowSelect");
        if (IsCommit)
        {
            return;
        }
        IsCommit = true;
        // The loading indicator shows while the request is pending; the reply's callback creates
        // the role through SceneControl, and null is passed as the second argument.
        UITool.ShowLoading(true, true, string.Empty);
        Cmds1.GetFirstGetNewCardList(x =>
        {
            SceneControl.Instance.CreatRole();

        }, null);
    }
    #endregion

    private void OnClickPassBtn()
    {
        // A time scale of 0 stops the first animation, so Go's chain does not advance from it; the
        // second animation is hidden before the jump to the guarded request.
        SkeletonAnimations[0].timeScale = 0;
        SkeletonAnimations[1].gameObject.SetActive(false);
        SendMesAndShowSelect();
    }
}
