/*
 * Acts as one team button in the picker. Select reopens the hero list, records the team number on
 * UiEmbattle and in PlayerPrefs under "TeamNum", reloads that lineup, and collapses the picker.
 * StartSpringPos and Update animate the button toward a target.
 */
using UnityEngine;

public class ChooseTeam : MonoBehaviour
{

    public UiEmbattle UiEmbattle;

    public int TeamNum;

    public UILabel UILabel;

    public ChooseTeamManager ChooseTeamManager;

    public void Select()
    {
        UiEmbattle.Heros_Open();
        UiEmbattle.ChooseTeamNum = TeamNum;
        PlayerPrefs.SetInt("TeamNum", TeamNum);
        UiEmbattle.Setup(TeamNum);

        ChooseTeamManager.ChooseNum(TeamNum);
        ChooseTeamManager.Rest();
    }

    private void Update()
    {
        if (_flag)
        {
            Vector3 v = _targetVector3 - transform.position;
            var num = v.magnitude * 0.001f;
            transform.localPosition = NGUIMath.SpringLerp(transform.localPosition, _targetVector3, _strength, Time.deltaTime);
            var mag = (_targetVector3 - transform.localPosition).magnitude;
            // num is a thousandth of the world-space distance to the target. Once the remaining
            // local distance is no larger than that, the button snaps onto the target and stops.
            if (num >= mag)
            {
                transform.localPosition = _targetVector3;
                _flag = false;
            }

        }

    }

    private Vector3 _targetVector3;
    private float _strength;
    private bool _flag;

    public void StartSpringPos(Vector3 pos, float strength)
    {
        _targetVector3 = pos;
        _strength = strength;
        _flag = true;
    }

}
