/*
 * Passes a click on this frame on to the assigned ChooseTeamManager's Rest.
 */
using UnityEngine;

public class TeamFrame : MonoBehaviour
{
    public ChooseTeamManager ChooseTeamManager;
    public void OnClick()
    {
        this.ChooseTeamManager.Rest();
    }
}
