/*
 * A trigger zone that heroes tagged CheckTag walk into: on entry it either moves itself 5 units
 * further on or stops the hero there in Attack state. TryMoveSelf decides from the rows the other
 * side still holds. MoveSelf flags the move on the MiddleManager two levels up. The stop path
 * enables skill use, blocks CanGoFight and, for player triggers, calls TryCdReady.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiddleControl : MonoBehaviour {
    public GameManager GameManager;
    public MiddleManager MiddleManager;
    public Transform Transform;
    public bool Mover;
    bool _isPlayer;
    public string CheckTag;
    void Start()
    {
        if (CheckTag == "Player")
        {
            _isPlayer = true;
        }
        Transform = transform;
        this.GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
        // The MiddleManager must sit on this object's grandparent.
        MiddleManager = Transform.parent.parent.GetComponent<MiddleManager>(); 
    }
    void OnTriggerEnter(Collider o)
    {
        if (o.gameObject.CompareTag(CheckTag))
        {
            AudioController.Stop("Attack_foodstep", AudioTool.soundVolume); 
            // Every collider with CheckTag must carry a HeroManager; dead heroes are ignored.
            HeroManager target = o.GetComponent<HeroManager>();
            if (target.State == HeroManager.MyState.Die)
            {
                return;
            }
            if (TryMoveSelf(target))
            {
                MoveSelf();
            }
            else
            {
                target.State = HeroManager.MyState.Attack;
                GameManager.SkillCanUse = true;
                BaseModeSendMs(target);
                SureNoMove(target);
                if (_isPlayer)
                {
                    target.TryCdReady();
                }
            }
        }
    }
    void SureNoMove(HeroManager heroManager)
    {
        heroManager.CanGoFight = false;
    }
    void NormalAction(HeroManager heroManager) {
        MakeChangeToAttackState(heroManager);
    }
    void PvpAction(HeroManager heroManager) { }
    void InfinitiAction(HeroManager heroManager) {
        MakeChangeToAttackState(heroManager);
        if (GameManager.Wave > 0)
        {
            // Once Wave is above 0, every player hero rechecks its state, walking the list from
            // the end.
            for (int i = GameManager.TeamMainManager.PlayerTeamManager.MyHeros.Count - 1; i >= 0; i--)
            {
                GameManager.TeamMainManager.PlayerTeamManager.MyHeros[i].StateChangeCheck();
            }
        }
    }
    /// <summary>
    /// Puts every other hero of the same team and row into Idle with NeedMove off, then lets each
    /// one recheck its state after its own random delay.
    /// </summary>
    void MakeChangeToAttackState(HeroManager hero)
    {
        List<HeroManager> myHeros = hero.RoleData.Team.MyHeros;
        for (int i = 0; i < myHeros.Count; i++)
        {
            if (hero == myHeros[i])
            {
                continue;
            }
            if (hero.RoleData.Row == myHeros[i].RoleData.Row)
            {
                myHeros[i].State = HeroManager.MyState.Idle;
                myHeros[i].NeedMove = false;
                StartCoroutine(WaitToAttack(myHeros[i]));
            }
        }
    }
    IEnumerator WaitToAttack(HeroManager hero)
    {
        // Unity's float Random.Range includes both ends, so the delay is 0 to 1 s, which staggers
        // the rechecks.
        float randomTime = Random.Range(0, 1f);
        yield return new WaitForSeconds(randomTime);
        hero.StateChangeCheck();
    }

    void BaseModeSendMs(HeroManager heroManager)
    {
    }

    bool CheckEnemyHasTeamRow2(HeroManager heroManager)
    {
        TeamManager otherTeamManager =  heroManager.RoleData.Team.CurentEnemyTeam;

        if (otherTeamManager.HasRow2Hero)
        {
            return true;
        }
        return false;
    }
    bool CheckPlayerHasRow1(HeroManager heroManager)
    {
        TeamManager otherTeamManager = heroManager.RoleData.Team.TeamMainManager.PlayerTeamManager;

        if (otherTeamManager.HasRow1Hero)
        {
            return true;
        }
        return false;
    }
    void PlayerMove()
    {
        Transform.localPosition = new Vector3(Transform.localPosition.x+5, Transform.localPosition.y, Transform.localPosition.z);
    }
    void EnemyMove()
    {
        Transform.localPosition = new Vector3(Transform.localPosition.x - 5, Transform.localPosition.y, Transform.localPosition.z);
    }
    /// <summary>
    /// Returns false, which keeps the trigger in place, when a player trigger's hero faces an enemy
    /// team with a row-2 hero, or when an enemy trigger sees the player team with a row-1 hero;
    /// otherwise the trigger advances.
    /// </summary>
    bool TryMoveSelf(HeroManager heroManager) {
        if (CheckTag == "Player")
        {
            if (CheckEnemyHasTeamRow2(heroManager))
            {
                return false;
                
            }
            
        }
        else
        {
            if (CheckPlayerHasRow1(heroManager))
            {
                return false;
            }
        }
        return true;
    }
    //触发移动
    void MoveSelf()
    {
        MiddleManager.HasMove = true;
        // Player triggers step +5 on local x, and enemy triggers step -5.
        if (CheckTag == "Player")
        {
            PlayerMove();
        }
        else
        {
            EnemyMove();
        }
    }
}
