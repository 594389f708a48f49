/*
 * Runs the team picker. Sort hides the hero list, shows the frame, marks the current team and
 * springs each child ChooseTeam into a column. Rest reverses this by stacking the children at the
 * origin, hiding them and reopening the hero list. While enabled, the Tip bobs up and down.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChooseTeamManager : MonoBehaviour
{
    public GameObject TeamFrame;

    public float cellHeight = 200f;

    public GameObject Tip;

    public UiEmbattle UiEmbattle;

    public UILabel UILabel;

    public List<GameObject> Selecteds;

    public GameObject TeamSelect;

    /// <summary>
    /// Child i springs to y = -cellHeight × i and keeps its own z. With the default 200, the
    /// children land at 0, -200, -400 and so on.
    /// </summary>
    [ContextMenu("Execute")]
    public void Sort()
    {
        UiEmbattle.Heros_Close();

        TeamFrame.SetActive(true);
        TeamSelect.SetActive(false);
        SetSelectedTeam();
        var sortStartValue = 0;
        for (var i = 0; i < transform.childCount; i++)
        {
            var teamSort = transform.GetChild(i);
            teamSort.gameObject.SetActive(true);
            var SortValue = teamSort.localPosition.z;
            Vector3 transformPosition = new Vector3(0f, cellHeight * sortStartValue, SortValue);

            teamSort.GetComponent<ChooseTeam>().StartSpringPos(transformPosition, 15);
            sortStartValue -= 1;
        }
    }

    public void ChooseNum(int val)
    {
        // The label wraps the number in fixed text.
        var chinese = "第" + val + "军团";
        UILabel.text = chinese;
    }

    public void Rest()
    {
        TeamFrame.SetActive(false);
        TeamSelect.SetActive(true);
        for(var i = 0;i < transform.childCount;i++)
        {
            var team = transform.GetChild(i);
            team.transform.localPosition = Vector3.zero;
            team.gameObject.SetActive(false);
        }
        UiEmbattle.Heros_Open();
    }

    void SetSelectedTeam()
    {
        foreach(var team in Selecteds)
        {
            team.SetActive(false);
        }
        // A team number of 1 or less is forced to 1. Selecteds needs an entry at index
        // ChooseTeamNum - 1.
        if(UiEmbattle.ChooseTeamNum - 1 <= 0)
        {
            UiEmbattle.ChooseTeamNum = 1;
        }
        Selecteds[UiEmbattle.ChooseTeamNum - 1].SetActive(true);
    }
    void OnEnable()
    {
        NGUITools.SetActive(Tip, true);
        // Tip is placed at y -35 before ping-ponging to -50 every 0.7 seconds.
        Tip.transform.localPosition = new Vector3(0, -35, 0);
        LeanTween.moveLocalY(Tip, -50, 0.7f).setLoopPingPong();
    }

    void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }
}
