/*
 * Singleton that spawns energy tokens over a hit enemy and credits SpecialSkill when each token
 * arrives at the slider. SetupEnergyValue must run before tokens are spawned so that each one
 * carries the right per-token amount.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class EnergyManager : MonoBehaviour
{
    public List<EnergySlot> Energys; 
    /// <summary>
    /// 击白灵
    /// </summary>
    public int WaveEnergyPoint; 
    /// <summary>
    /// 增加气力值
    /// </summary>
    public int EnergyPointValue;
    public static EnergyManager Instance;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    public void SetupEnergyValue()
    { 
        int heroCount=TeamMainManager.Instance.EnemyTeamManager.MyHeros.Count;
        if (heroCount == 0)
        {
            EnergyPointValue = 0;
            return;
        }
        // The wave total is split over two tokens per enemy hero; e.g. 100 points over 5 heroes
        // gives 100 / 10 = 10, and integer division drops any remainder.
        EnergyPointValue = WaveEnergyPoint / (heroCount*2);

    }

    public void CreatEnegySlot(HeroManager target)
    {
        // Reuses the first inactive slot; if all are active, no token is shown and no energy is
        // granted.
        EnergySlot oneSlot = Energys.FirstOrDefault(p => NGUITools.GetActive(p) == false);

        if (oneSlot == null)
        {
            return;
        }
        int offset = DataSource.RandomValue.Next(-1, 1);

        EnergySlot TheSlot = oneSlot.GetComponent<EnergySlot>();

        Vector3 worldPos;
        Vector3 FightCameraPos;
        Vector3 cameraPos;
        worldPos = new Vector3(target.transform.position.x + offset,
            target.transform.position.y+offset,
            0);

        // Projects the world point through the fight camera to screen space, then back out through
        // the UI camera, so the token appears over the target in UI space.
        FightCameraPos = GameManager.Instace.FightCamera.WorldToScreenPoint(worldPos);
        cameraPos = GameManager.Instace.UiCamera.ScreenToWorldPoint(FightCameraPos);
        TheSlot.transform.position = cameraPos;
        TheSlot.GoMove();
        // Assigned after GoMove, which is safe because Finish is only invoked from a later Update.
        TheSlot.Finish = (() =>
        {
            if (SpecialSkill.Instance != null)
            {
                SpecialSkill.Instance.AddValue(EnergyPointValue);
            }
        });
    }
}
