/*
 * Keeps a battle's win flag, score and per-hero results on a component, for code that reads them
 * after the fight.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 用于存储跨场景的变量
/// </summary>
public class BattleResult : MonoBehaviour
{
    public bool Result;
    public int Score;
    public List<HeroResult> HeroResults;//在战斗结束时存储英雄的信息

    public void SendBattleResult(bool result, int score)
    {
        Result = result;
        Score = score;
    }
}
