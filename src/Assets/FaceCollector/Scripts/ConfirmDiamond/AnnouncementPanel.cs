/*
 * Ticker that scrolls announcement lines across a clipped label with a TweenPosition. Each showing
 * builds a recruit announcement from a random player name, a random colour-tagged card name and a
 * random closing phrase. When the tween finishes, sheOnfind either swaps in a random progress tip
 * or builds another announcement, then restarts the tween. The label therefore keeps cycling by
 * itself.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AnnouncementPanel : BaseView
{
    private UILabel lab;
    /// <summary>
    /// num counts announcements built since the last tip. When it equals randomNum, a tip is shown
    /// and randomNum is redrawn.
    /// </summary>
    private int num = 0;
    private int randomNum = 3;
    TweenPosition labTween;

    private string[] _firstContents = 
    { 
        ",已经超神了。",
        ",已经接近神了。",
        ",已经无人能敌。",
        ",他想告诉大家：还有谁？",
        ",这是要制霸全服的节奏啊！",
        ",太给力了。"
    };

    public string[] _CardName ={ "[800080]张角[-]",
                                  "[800080]黄月英[-]",
                                  "[800080]孙尚香[-]",
                                  "[800080]张飞[-]",
                                  "[800080]刘备[-]",
                                  "[800080]庞统[-]",
                                  "[800080]姜维[-]",
                                  "[800080]陆逊[-]",
                                  "[800080]小乔[-]",
                                  "[800080]左慈[-]",
                                  "[800080]许褚[-]",
                                  "[800080]甄姬[-]",
                                  "[800080]徐晃[-]",
                                  "[800080]张颌[-]",
                                  "[800080]孟获[-]",
                                  "[FFD700]太史慈[-]",
                                  "[FFD700]华佗[-]",
                                  "[FFD700]周瑜[-]",
                                  "[FFD700]诸葛亮[-]",
                                  "[FFD700]关羽[-]", 
                                  "[FFD700]赵云[-]", 
                                  "[FFD700]黄忠[-]", 
                                  "[FFD700]曹操[-]", 
                                  "[FFD700]典韦[-]", 
                                  "[FFD700]郭嘉[-]", 
                                  "[FFD700]司马懿[-]", 
                                  "[FFD700]孙策[-]", 
                                  "[FFD700]大乔[-]", 
                                  "[FFD700]孙权[-]" };

    public AnnouncementPanel(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        lab = mTrans.Find("ClipView/Panel/Label").GetComponent<UILabel>();
        labTween = mTrans.Find("ClipView/Panel/Label").GetComponent<TweenPosition>();
    }

    protected override void AddEvent()
    {
    }

   

    private void OnBtnClicked(GameObject source)
    {
       
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            showlab();
        }
    }

    private void showlab()
    {
        lab.text = string.Format(Localization.Get("恭喜玩家[40E0D0] {0} [-]在招募台抽到武将{1}"), RandomName.showRandLoginName(), GetRandomCardName(_CardName)) + GetRandomtContents(_firstContents);
        // The end point lies the full label width plus 300 to the left, e.g. a 500-wide label ends
        // at x = -800.
        labTween.to.x = -(lab.width + 300);
        // This finish callback drives every later line.
        labTween.SetOnFinished(new EventDelegate.Callback(sheOnfind));
    }

    private void sheOnfind()
    {
        // With randomNum starting at 3, the first tip comes after three rebuilt announcements. The
        // integer Random.Range(1, 4) then picks 1, 2 or 3 for the next gap.
        if (num == randomNum)
        {
            // Tip lines are wrapped in colour markup and keep the previous tween end point.
            lab.text = "[ff66ff]" + DataReader.ProgressTips[UnityEngine.Random.Range(0, DataReader.ProgressTips.Count)] + "[-]";
            num = 0;
            labTween.enabled = true;
            labTween.ResetToBeginning();
            randomNum = UnityEngine.Random.Range(1, 4);
        }
        else
        {
            lab.text = string.Format(Localization.Get("恭喜玩家[40E0D0] {0} [-]在招募台抽到武将{1}"), RandomName.showRandLoginName(), GetRandomCardName(_CardName)) + GetRandomtContents(_firstContents);

            labTween.to.x = -(lab.width + 300);
            labTween.enabled = true;
            labTween.ResetToBeginning();
            num++;
        }
    }

    public string GetRandomName(string[] _firstName, string[] _lastNameMale)
    {
        return _firstName[UnityEngine.Random.Range(0, _firstName.Length)] +
                        _lastNameMale[UnityEngine.Random.Range(0, _lastNameMale.Length)];
    }


    public string GetRandomCardName(string[] _CardName)
    {
        // The integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can
        // be picked.
        return _CardName[UnityEngine.Random.Range(0, _CardName.Length)];
    }

    public string GetRandomtContents(string[] _firstContents)
    {
        return _firstContents[UnityEngine.Random.Range(0, _firstContents.Length)];
    }

    
}
