/*
 * Reports battle results to the server for each battle mode and applies the replies to local data
 * before the result screens open. FightWin dispatches on WinModel. Most win paths clear the shared
 * GetData flag, start a 5-second watchdog coroutine, and send a Cmds1 request whose success
 * callback sets GetData so that the watchdog stays silent. Request errors show a message box whose
 * button loads the UI level. Boss fights use a separate GetResult flag with an 8-second fallback
 * that loads the UI level.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class FightWinManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; other scripts reach the manager through this static reference, and the
    /// most recently awakened instance is the one stored.
    /// </summary>
    public static FightWinManager Instance;
    /// <summary>
    /// Cleared before a request and set in its success callback. Every watchdog coroutine reads
    /// this one flag, so any reply that sets it silences all pending watchdogs.
    /// </summary>
    bool GetData;
    /// <summary>
    /// Keeps the last FengDiResult value so that WaitForContectFengdi can send it again on retry.
    /// </summary>
    int StoreInt;
    private WinInfo storeInfo;

    public enum WinModel
    {
        Normal,
        PaTa,
        Pvp,
        LiLian,
        XianZuZhiDi,
        INTRUSION,

    }

    private void Awake()
    {
        Instance = this;

    }

    public void FightWin(WinModel type)
    {
        // This info, built from the selected chapter and section, the star count and the aid hero,
        // is only passed on for Normal; the other modes build their own request data.
        WinInfo tempwinInfo = new WinInfo
        {
            Chapter = UIDataManager.Instance.chapterSelected,
            Star = DataSource.Win_star,
            Stage = UIDataManager.Instance.sectionSelected,
            TeamerId = DataSource.AidHeroRoleId
        };

        switch (type)
        {
            case WinModel.Normal:
                WinNormal(tempwinInfo);
                break;
            case WinModel.PaTa:
                WinPaTa();
                break;
            case WinModel.Pvp:
                WinPvp();
                break;
            case WinModel.LiLian:
                WinLiLian();
                break;
            case WinModel.XianZuZhiDi:
                WinXianZuZhiDi();
                break;
            case WinModel.INTRUSION:
                WinNanManRuQin();
                break;
        }
    }

    void WinNormal(WinInfo info)
    {
        storeInfo = info;
        GetData = false;
        StartCoroutine(WaitForContectNormal());
        // Chapter 1, stage 1 records an extra analytics event; it is sent before the server
        // replies.
        if (info.Chapter == 1 && info.Stage == 1)
        {
            TalkingDataFunc.RecordLoss(TalkingDataFunc.LossType.Chapter1Finish);
        }

        Cmds1.Win(info, cbk =>
            {
                GetData = true;
                // On success the current enemy's remaining attempts drop by one, and the stored
                // remaining times for this chapter and stage are reduced by one as well. The
                // reward is merged after that.
                DataSource.CurrentEnemyZhen.LastNum--;
                UIDataManager.Instance.ReduceLevelLastTimes(info.Chapter, info.Stage, 1);
                UIDataManager.Instance.AddRewardData(cbk, false, false);

            }, error =>
            {

                MsgBox.Instance.Show(b => { SceneControl.Instance.LoadUILevel(); }, string.Empty,
                    error, Localization.Get("确定"));
            });
    }

    /// <summary>
    /// After 5 s without a reply it asks whether to reconnect. Confirming only starts another 5 s
    /// wait while no data has arrived; the request itself is not sent again.
    /// </summary>
    IEnumerator WaitForContectNormal()
    {
        yield return new WaitForSeconds(5f);
        if (!GetData)
        {
            MsgBox.Instance.Show(
                b =>
                {
                    if (!GetData) StartCoroutine(WaitForContectNormal());
                }
                , string.Empty,
                Localization.Get("网络不稳定,是否重新连接"), Localization.Get("确定"));
        }

    }

    void WinPvp()
    {
        GetData = false;
        StartCoroutine(WaitForContect(WinPvp));

        // The record names the player's role and the challenged role, counts one win, and is
        // stamped with the local current time.
        var info = new JjcSaveConfig
        {
            mRoleID = Global.CurrentRole._id,
            thisRoleID = Global.ChallengeRole._id,
            winNum = 1,
            Nick = Global.ChallengeRole.Nick,
            BeginTime = DateTime.Now
        };

        Cmds1.PvPFinish(info, callback =>
        {

            GetData = true;
            // Both gains are differences from the role stored before the reply, for example 120 −
            // 100 diamonds gives 20. They must be computed before the role is replaced below.
            var diamond = callback.RoleInfo.Diamond - UIDataManager.Instance.role.RoleInfo.Diamond;
            var battlePoint = callback.RoleInfo.WinCount - UIDataManager.Instance.role.RoleInfo.WinCount;


            TalkingDataFunc.ArenaBattleWin(diamond);

            // The old rank is read before the role is overwritten, so OpenPvpWin receives both the
            // old and the new rank.
            var currentRank = UIDataManager.Instance.role.jjcRank;
            var rank = callback.jjcRank;
            var jjcScore = callback.jjcScore;

            UIDataManager.Instance.role = callback;

            newBattleWin.Instance.OpenPvpWin(currentRank, rank, jjcScore, battlePoint, diamond);
            // PureMVC notification that asks listeners to refresh the challenge view after the
            // role update.
            Facade.Instance.SendNotification("REFRESH_CHALLENGE");
        }, error =>
        {
            MsgBox.Instance.Show(b => { SceneControl.Instance.LoadUILevel(); }, string.Empty,
                error, Localization.Get("确定"));
        });
    }

    void WinPaTa()
    {
        GetData = false;
        StartCoroutine(WaitForContect(WinPaTa));

        // Chapter is fixed at 100 for this mode, while Stage comes from the current enemy.
        var info = new WinInfo { Chapter = 100, Count = 1, TeamerId = DataSource.AidHeroRoleId, Stage = DataSource.CurrentEnemyZhen.Stage };
        // Only a success callback is given here, so no error box is set up for this request.
        Cmds1.Win(info, reward =>
        {
            GetData = true;

            // A second watchdog starts after success; GetData is already true, so it shows nothing
            // when it fires.
            StartCoroutine(WaitForContect(WinPaTa));

            DupPrizeView.WinPrize = reward.Win5Str;
            UIDataManager.Instance.AddRewardData(reward, false, false);
        });
    }

    void WinLiLian()
    {
        GetData = false;
        StartCoroutine(WaitForContect(WinLiLian));
        var playerCards = GameManager.Instace.GetExpSaveData_Player();
        var enemyLilianCardInfoConfigs = GameManager.Instace.GetExpSaveData_Enemy();
        // Player cards are stored under key 0 and enemy cards under the current stage. The stage
        // must not be 0, because Dictionary.Add throws on a duplicate key.
        var dic = new Dictionary<int, List<LiLianCardInfoConfig>>();
        dic.Add(0, playerCards);
        dic.Add(DataSource.CurrentEnemyZhen.Stage, enemyLilianCardInfoConfigs);
        Cmds1.SaveLiLianCardsInfo(dic, data =>
        {
            // At MaxLiLian 8, without the LilianMiJin4 limit entry, the stored team list for
            // battle config 3 is reset.
            if (UIDataManager.Instance.role.RoleInfo.MaxLiLian == 8 && !UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LilianMiJin4))
            {
                var missionConfigs = UIDataManager.Instance.GetBattleConfig(3);
                var count = missionConfigs.Count;
                missionConfigs.Clear();
                // The reset keeps the list length: for example, 3 entries are replaced by 3 new
                // BattleConfig objects, and the result is then saved.
                for (var i = 0; i < count; i++)
                {
                    missionConfigs.Add(new BattleConfig());
                }
                UIDataManager.Instance.SaveBattleConfig();
            }

            // At MaxLiLian 11, with LilianMiJin4 present but LilianMiJin5 absent, the same reset
            // is done for the next tier.
            if (UIDataManager.Instance.role.RoleInfo.MaxLiLian == 11 && UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LilianMiJin4) &&
                !UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LilianMiJin5))
            {
                var missionConfigs = UIDataManager.Instance.GetBattleConfig(3);
                var count = missionConfigs.Count;
                missionConfigs.Clear();
                for (var i = 0; i < count; i++)
                {
                    missionConfigs.Add(new BattleConfig());
                }
                UIDataManager.Instance.SaveBattleConfig();
            }
            // The win report is only sent after the card save succeeds. GetData is set only in
            // this inner callback, so the watchdog covers both requests.
            Cmds1.WinToLiLian(DataSource.CurrentEnemyZhen.Stage.ToString(), DataSource.CurrentEnemyZhen.NPCid, list =>
            {
                GetData = true;

                // The reward is parsed from the reply message and applied to DataSource before the
                // experience mediator's Win runs. It is merged into UI data afterwards.
                DataSource.RewardForShow = UIDataManager.Instance.GetRewardFromString(list.Message);
                DataSource.GetFightReward(DataSource.RewardForShow);
                NewExperienceMediator.Instance.Win();
                UIDataManager.Instance.AddRewardData(list, false, false);
            }, error =>
            {
                MsgBox.Instance.Show(b => { SceneControl.Instance.LoadUILevel(); }, string.Empty,
                    error, Localization.Get("确定"));
            });
        }, null);
    }

    /// <summary>
    /// Saves the same player and enemy card data after a loss, with no watchdog and no further
    /// action on success.
    /// </summary>
    public void FailLiLian()
    {
        var playerCards = GameManager.Instace.GetExpSaveData_Player();
        var enemyLilianCardInfoConfigs = GameManager.Instace.GetExpSaveData_Enemy();
        var dic = new Dictionary<int, List<LiLianCardInfoConfig>>();
        dic.Add(0, playerCards);
        dic.Add(DataSource.CurrentEnemyZhen.Stage, enemyLilianCardInfoConfigs);
        Cmds1.SaveLiLianCardsInfo(dic, data =>
        {

        }, error =>
        {
            MsgBox.Instance.Show(b => { SceneControl.Instance.LoadUILevel(); }, string.Empty,
                error, Localization.Get("确定"));
        });
    }

    void WinXianZuZhiDi()
    {
        GetData = false;
        StartCoroutine(WaitForContect(WinXianZuZhiDi));

        var info = new WinInfo
        {
            Chapter = DataSource.CurrentEnemyZhen.Chapter,
            Count = 1,
            TeamerId = DataSource.AidHeroRoleId,
            Stage = DataSource.CurrentEnemyZhen.Stage
        };
        // On success the reward is only merged into UI data; no result screen is opened from here.
        Cmds1.Win(info, data =>
        {
            GetData = true;
            UIDataManager.Instance.AddRewardData(data, false, false);
        }, error =>
        {
            MsgBox.Instance.Show(b => { SceneControl.Instance.LoadUILevel(); }, string.Empty,
                error, Localization.Get("确定"));
        });
    }

    /// <summary>
    /// The 8 s fallback timer starts before the request, so the UI level loads if GetResult is
    /// still false when the timer ends.
    /// </summary>
    public void WinBoss()
    {
        StartCoroutine(LoadUiLevel());

        if (Global.enimyCreateConfig != null)
        {
            GameManager.Instace.NewBattleWin.SetWinInfo();
            // A win reports 0 as the boss's remaining HP, and the damage dealt is truncated to an
            // int.
            Cmds1.WinToEnemy(Global.enimyCreateConfig._id, (int)DataSource.MakeDamageBoss, 0, callback =>
            {
                GetResult = true;
                DataSource.GetTempRoleInfo(callback.roleInfo);
                UIDataManager.Instance.AddRewardData(callback, false, false);
                DataSource.RewardForShow = UIDataManager.Instance.GetRewardFromString(callback.Message);
                DataSource.GetFightReward(DataSource.RewardForShow);

                // The strong-enemy cooldown start and its length in minutes are copied from the
                // reply into UI data.
                UIDataManager.Instance.strongEnemyCDConfig.LastRefurbishTick = callback.StrongEnemyCDConfig.LastRefurbishTick;
                UIDataManager.Instance.strongEnemyCDConfig.CDminute = callback.StrongEnemyCDConfig.CDminute;

                // The enemy config is cleared after a successful win, so a repeated WinBoss call
                // logs an error instead of reporting again.
                Global.enimyCreateConfig = null;
                GameManager.Instace.NewBattleWin.OpenWin();
            }, error =>
            {
                MsgBox.Instance.Show(b => { SceneControl.Instance.LoadUILevel(); }, string.Empty,
                      error, Localization.Get("确定"));
            });
        }
        else
        {
            Debug.LogError("强敌结算出现问题~");
        }
    }
    /// <summary>
    /// Set only by the boss-result callbacks; LoadUiLevel reads it after 8 s to decide whether to
    /// load the UI level.
    /// </summary>
    public bool GetResult;
    IEnumerator LoadUiLevel()
    {
        // After 8 s the UI level loads unless a boss reply has already set GetResult.
        yield return new WaitForSeconds(8);
        if (GetResult)
        {
            yield break;

        }
        else
            SceneControl.Instance.LoadUILevel();

    }
    public void FightBossFail()
    {
        StartCoroutine(LoadUiLevel());
        if (Global.enimyCreateConfig != null)
        {
            GameManager.Instace.NewBattleWin.SetWinInfo();
            // A loss reports the boss's current HP, truncated to an int, together with the damage
            // dealt.
            Cmds1.WinToEnemy(Global.enimyCreateConfig._id, (int)DataSource.MakeDamageBoss, (int)DataSource.Boss.RoleData.Hp_Current, callback =>
            {
                GetResult = true;
                DataSource.GetTempRoleInfo(callback.roleInfo);
                DataSource.RewardForShow = UIDataManager.Instance.GetRewardFromString(callback.Message);
                DataSource.GetFightReward(DataSource.RewardForShow);
                UIDataManager.Instance.strongEnemyCDConfig.LastRefurbishTick = callback.StrongEnemyCDConfig.LastRefurbishTick;
                UIDataManager.Instance.strongEnemyCDConfig.CDminute = callback.StrongEnemyCDConfig.CDminute;
                UIDataManager.Instance.AddRewardData(callback, false, false);
                // OpenWin is given true here, unlike the win path.
                GameManager.Instace.NewBattleWin.OpenWin(true);
            }, error =>
            {
                MsgBox.Instance.Show(b => { SceneControl.Instance.LoadUILevel(); }, string.Empty,
                    error, Localization.Get("确定"));
            });
        }
        else
        {
            // With no enemy config there is nothing to report, so the scene goes straight back to
            // the UI level.
            SceneControl.Instance.LoadUILevel();
        }
    }

    /// <summary>
    /// A value above 0 prepares and opens the win screen after the server replies; any other value
    /// is only reported. This method starts no watchdog itself.
    /// </summary>
    public void FengDiResult(int val)
    {
        GetData = false;
        StoreInt = val;
        if (val > 0)
        {
            newBattleWin.Instance.SetWinInfo();
            FengFieldData.Instance.fightResult(val, result =>
            {
                GetData = true;

                GameManager.Instace.CalculateSss();
                newBattleWin.Instance.OpenWin();
            });
        }
        else
        {
            FengFieldData.Instance.fightResult(val, callback =>
            {
                GetData = true;
            });
        }
    }

    /// <summary>
    /// Unlike WaitForContect, confirming here resends the stored result through FengDiResult.
    /// </summary>
    IEnumerator WaitForContectFengdi()
    {
        yield return new WaitForSeconds(5f);
        if (!GetData)
        {
            MsgBox.Instance.Show(b =>
            {
                FengDiResult(StoreInt);
            }, string.Empty,
             Localization.Get("网络不稳定,是否重新连接"), Localization.Get("确定"));
        }

    }

    /// <summary>
    /// callback is only checked for null, and a null callback means no prompt is shown. Confirming
    /// starts another 5 s wait while GetData is still false.
    /// </summary>
    IEnumerator WaitForContect(Action callback)
    {
        yield return new WaitForSeconds(5f);
        if (!GetData && callback != null)
        {
            MsgBox.Instance.Show(b =>
            {
                if (!GetData) StartCoroutine(WaitForContect(callback));
            }, string.Empty,
             Localization.Get("网络不稳定,是否重新连接"), Localization.Get("确定"));
        }
    }

    void WinNanManRuQin()
    {
        GetData = false;
        StartCoroutine(WaitForContect(WinNanManRuQin));
        var nanManId = DataSource.CurrentEnemyZhen._id;

        GameManager.Instace.NewBattleWin.SetWinInfo();

        // true marks the intrusion battle as won; the reply's reward is parsed, applied and merged
        // before the win screen opens.
        Cmds1.FinishNanMan(nanManId, true, callback =>
            {
                GetData = true;
                IntrusionMediator.Instance.Mydata = callback;
                DataSource.RewardForShow = UIDataManager.Instance.GetRewardFromString(callback.Reward.Message);
                DataSource.GetFightReward(DataSource.RewardForShow);
                UIDataManager.Instance.AddRewardData(callback.Reward, false, false);
                GameManager.Instace.NewBattleWin.OpenWin();
            }
            , error =>
            {
                MsgBox.Instance.Show(b => { SceneControl.Instance.LoadUILevel(); }, string.Empty,
                    error, Localization.Get("确定"));
            });
    }

    /// <summary>
    /// Reports a lost intrusion battle without a watchdog and without touching GetData; only the
    /// mediator data and the reward are updated.
    /// </summary>
    public void FailNanManRuQin()
    {
        var nanManId = DataSource.CurrentEnemyZhen._id;

        GameManager.Instace.NewBattleWin.SetWinInfo();
        Cmds1.FinishNanMan(nanManId, false, callback =>
        {
            IntrusionMediator.Instance.Mydata = callback;
            UIDataManager.Instance.AddRewardData(callback.Reward, false, false);
        }, error =>
        {
            MsgBox.Instance.Show(b => { SceneControl.Instance.LoadUILevel(); }, string.Empty,
                error, "确定");
        }
        );
    }
}
