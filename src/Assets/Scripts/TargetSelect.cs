/*
 * Picks which heroes a skill affects and returns them as lists of HeroManager.
 * GetBiShaSkillTargets stores the side to search in EnemyOrPlayer and then maps an index to one
 * selector. Most selectors read that side through SelectOwernOrEnmey, so the field must be set
 * before any of them is called directly. Each result is copied into StoreTargets, which index 0
 * hands back unchanged. RandomTwo, RandomThree and AllTargets take the side as an argument
 * instead, and the last region returns single heroes chosen by the SkillType and Type enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Security.Cryptography;
using DG.Tweening;

public class TargetSelect : MonoBehaviour
{
    [HideInInspector]
    public DataManager DataManager;
    [HideInInspector]
    public RoleData RoleData;
    [HideInInspector]
    public HeroManager HeroManager;
    [HideInInspector]
    public HeroManager MyRayHeros;

    /// <summary>
    /// Side read by SelectOwernOrEnmey: 0 selects RoleData.Team.MyHeros and any other value selects
    /// CurentEnemyHeros. GetBiShaSkillTargets overwrites it on every call.
    /// </summary>
    public int EnemyOrPlayer;

    /// <summary>
    /// Copy of the last list GetBiShaSkillTargets built. The list returned to the caller is this
    /// same object, so a caller that edits the returned list also changes what index 0 will give
    /// next time.
    /// </summary>
    public List<HeroManager> StoreTargets = new List<HeroManager>();


    /// <summary>
    /// Used only by the legacy GetSkillTarget path. There, CurrentEnemy yields null because its
    /// case assigns nothing.
    /// </summary>
    public enum SkillType
    {
        RandomOne,
        HpHight,
        Hplow,
        HpMaxHight,
        HightAtk,
        CurrentEnemy,

    }

    public enum Type
    {
        owner,
        enemy,
    }

    /// <summary>
    /// Caches components from the same GameObject. The selectors dereference RoleData and
    /// HeroManager, so both must be present on this object.
    /// </summary>
    void Awake()
    {
        RoleData = GetComponent<RoleData>();
        HeroManager = GetComponent<HeroManager>();
        DataManager = GetComponent<DataManager>();
    }

    #region 新测试


    /// <summary>
    /// type picks the side and index picks the rule. For example, (1, 8) stores 1 in EnemyOrPlayer
    /// and returns the enemy with the most current Hp. An index outside 0 to 14 leaves list empty,
    /// and StoreTargets is then cleared too.
    /// </summary>
    public List<HeroManager> GetBiShaSkillTargets(int type, int index)
    {
        List<HeroManager> list = new List<HeroManager>();
        EnemyOrPlayer = type;
        switch (index)
        {
            case 0:
                // Index 0 reuses StoreTargets. The copy below replaces it with the same heroes, so
                // repeated calls with 0 keep returning that set.
                list = LastTargets();
                break;

            case 1:
                list = RandomNum(1);
                break;

            case 2:
                list = RandomNum(2);
                break;

            case 3:
                list = RandomNum(3);
                break;
            case 4:
                list = Horizontal();
                break;

            case 5:
                list = All();
                break;

            case 6:
                list = VerticalFront();
                break;

            case 7:
                list = VerticalBack();
                break;

            case 8:
                list = HpHight();
                break;

            case 9:
                list = Hplow();
                break;

            case 10:
                list = HightAtk();
                break;

            case 11:
                //将所有目标的最大值作为比较，当前最大
                list = HpMaxHight();

                break;

            case 12:
                //当前目标
                list = CurrentEnemy();
                break;

            case 13:
                //自己
                list = Owner();
                break;

            case 14:
                //血量最低的3个敌人
                list = HpLowThree();
                break;

        }
        // A fresh copy is stored because several selectors return the list object they got from
        // the team. Without the copy, later changes to a team list would show up in StoreTargets.
        StoreTargets = new List<HeroManager>(list);
        return StoreTargets;
    }
    /// <summary>
    /// 备份保存上一个技能使用的目标
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> LastTargets()
    {
        // Returns the stored list itself, not a copy.
        return StoreTargets;
    }
    /// <summary>
    /// 自己
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> Owner()
    {
        // Ignores EnemyOrPlayer and always returns a one-element list holding this hero.
        HeroManager owner = HeroManager;
        List<HeroManager> tergets = new List<HeroManager>();
        tergets.Add(owner);
        return tergets;
    }
    /// <summary>
    /// 随机一个或者
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public List<HeroManager> RandomNum(int num)
    {

        List<HeroManager> herosList;
        List<HeroManager> herosList2 = new List<HeroManager>();
        herosList = SelectOwernOrEnmey();

        // When the side has num heroes or fewer, all of them are returned in list order. For
        // example, num 3 with 2 heroes gives both.
        if (herosList.Count <= num)
        {
            herosList2 = new List<HeroManager>(herosList);
            return herosList2;
        }

        // Draws without repetition from a working copy. Each pass picks a random index among the
        // remaining heroes, moves that hero into the result, and stops once num have been taken.
        // With 5 heroes and num 2, the first draw is from 5 and the second from the 4 left. Count
        // exceeds num here, so the loop has enough passes to fill the result.
        var tempList = new List<HeroManager>(herosList);
        for (int i = tempList.Count - 1; i >= 0; i--)
        {
            int randomNum = DataSource.RandomValue.Next(tempList.Count);
            herosList2.Add(tempList[randomNum]);
            tempList.Remove(tempList[randomNum]);
            if (herosList2.Count > num - 1)
            {
                break;
            }
        }
        return herosList2;
    }
    /// <summary>
    /// 随机2个
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> RandomTwo(int targetType)
    {
        List<HeroManager> herosList;
        List<HeroManager> herosList2 = new List<HeroManager>();
        // targetType 0 means the own team, 1 means the current enemies, and anything else gives an
        // empty list.
        switch (targetType)
        {
            case 0:
                herosList = this.RoleData.Team.MyHeros;
                break;

            case 1:
                herosList = this.RoleData.Team.CurentEnemyHeros;
                break;

            default:
                herosList = new List<HeroManager>();
                break;
        }
        int count = herosList.Count;
        // A single hero is returned alone. An empty side gets past this check and is handled after
        // the draws.
        if (count < 2 && count > 0)
        {
            return SelectFirst(herosList);
        }
        int ran = DataSource.RandomValue.Next(count);
        int ran2 = DataSource.RandomValue.Next(count);
        // Two equal draws fall back to the first two heroes in list order, so the result never
        // holds one hero twice.
        if (ran == ran2)
        {
            ran = 0;
            ran2 = 1;
        }
        // An empty side returns the empty result before any indexing happens.
        if (herosList.Count == 0)
        {
            return herosList2;
        }
        HeroManager h1 = herosList[ran];
        HeroManager h2 = herosList[ran2];
        herosList2.Add(h1);
        herosList2.Add(h2);

        return herosList2;
    }

    /// <summary>
    /// 选择排第1位的人
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    private List<HeroManager> SelectFirst(List<HeroManager> list)
    {
        List<HeroManager> fristList;
        List<HeroManager> herosList = new List<HeroManager>();
        // Indexes list[0] directly, so the caller must pass a non-empty list.
        herosList.Add(list[0]);
        fristList = herosList;
        return fristList;
    }

    /// <summary>
    /// 随机3个
    /// </summary>
    public List<HeroManager> RandomThree(int targetType)
    {
        List<HeroManager> herosList;
        List<HeroManager> herosList2 = new List<HeroManager>();
        switch (targetType)
        {
            case 0:
                herosList = this.RoleData.Team.MyHeros;
                break;

            case 1:
                herosList = this.RoleData.Team.CurentEnemyHeros;
                break;

            default:
                herosList = new List<HeroManager>();
                break;
        }
        int count = herosList.Count;
        // With fewer than three heroes this delegates to RandomNum(2), which takes its side from
        // EnemyOrPlayer rather than from targetType.
        if (count < 3)
        {
            return RandomNum(2);
        }
        if (count == 3)
        {

            // Exactly three heroes returns the team's list object itself rather than a copy.
            herosList2 = herosList;
            return herosList2;
        }
        int ran = DataSource.RandomValue.Next(count);
        int ran2 = DataSource.RandomValue.Next(count);
        int ran3 = DataSource.RandomValue.Next(count);
        // Any repeat among the three draws falls back to the first three heroes in list order.
        // They exist because count is above 3 here.
        if (ran == ran2 || ran == ran3 || ran2 == ran3)
        {
            HeroManager hh1 = herosList[0];
            HeroManager hh2 = herosList[1];
            HeroManager hh3 = herosList[2];
            herosList2.Add(hh1);
            herosList2.Add(hh2);
            herosList2.Add(hh3);
            return herosList2;
        }
        HeroManager h1 = herosList[ran];
        HeroManager h2 = herosList[ran2];
        HeroManager h3 = herosList[ran3];
        herosList2.Add(h1);
        herosList2.Add(h2);
        herosList2.Add(h3);
        return herosList2;
    }

    /// <summary>
    /// Random1 to Random6 are thin wrappers over RandomNum and use the side currently stored in
    /// EnemyOrPlayer.
    /// </summary>
    public List<HeroManager> Random1()
    {
        return RandomNum(1);
    }

    public List<HeroManager> Random2()
    {
        return RandomNum(2);
    }

    public List<HeroManager> Random3()
    {
        return RandomNum(3);
    }

    public List<HeroManager> Random4()
    {
        return RandomNum(4);
    }

    public List<HeroManager> Random5()
    {
        return RandomNum(5);
    }

    public List<HeroManager> Random6()
    {
        return RandomNum(6);
    }

    /// <summary>
    /// 水平攻击
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> Horizontal()
    {
        List<HeroManager> npcs = SelectOwernOrEnmey();
        List<HeroManager> npcs2 = new List<HeroManager>();
        // Seats 1 to 3 form one group and seats above 3 form the other. The caster's own Seat
        // chooses which group of the target side is hit: a caster in seat 2 hits seats 1 to 3, and
        // switches to seats 4 and up only when that group is empty.
        if (this.RoleData.Seat <= 3)
        {
            npcs2 = npcs.Where(p => p.RoleData.Seat <= 3).ToList();

            if (npcs2.Count == 0)
            {
                npcs2 = npcs.Where(p => p.RoleData.Seat > 3).ToList();
            }
        }
        else
        {
            npcs2 = npcs.Where(p => p.RoleData.Seat > 3).ToList();
            if (npcs2.Count == 0)
            {
                npcs2 = npcs.Where(p => p.RoleData.Seat <= 3).ToList();
            }
        }
        return npcs2;
    }
    /// <summary>
    /// 全部目标
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> All()
    {

        // Returns the team's list directly, not a copy.
        List<HeroManager> npcs = SelectOwernOrEnmey();

        return npcs;
    }

    /// <summary>
    /// 全部目标
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> AllTargets(int targetType)
    {
        List<HeroManager> herosList;
        // Uses the same side mapping as RandomTwo and returns the team's list itself.
        switch (targetType)
        {
            case 0:
                herosList = this.RoleData.Team.MyHeros;
                break;

            case 1:
                herosList = this.RoleData.Team.CurentEnemyHeros;
                break;

            default:
                herosList = new List<HeroManager>();
                break;
        }
        return herosList;
    }

    /// <summary>
    /// 垂直 前排
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> VerticalFront()
    {
        List<HeroManager> npcs = SelectOwernOrEnmey();
        // Keeps only seats 1 and 4, the lowest seat of each group. A side with neither seat gives
        // an empty list.
        List<HeroManager> npcs2 = npcs.Where(p => p.RoleData.Seat == 1 || p.RoleData.Seat == 4).ToList();
        return npcs2;
    }

    /// <summary>
    /// 垂直 后排
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> VerticalBack()
    {
        List<HeroManager> npcs2 = new List<HeroManager>();
        List<HeroManager> npcs = SelectOwernOrEnmey();
        // Each group is sorted by seat, and its last entry (the highest seat present) is taken.
        // For example, seats 1, 2 and 5 give the heroes in seats 2 and 5. A group with no heroes
        // adds nothing.
        List<HeroManager> list = npcs.Where(p => p.RoleData.Seat <= 3).OrderBy(p => p.RoleData.Seat).ToList();
        List<HeroManager> list1 = npcs.Where(p => p.RoleData.Seat > 3).OrderBy(p => p.RoleData.Seat).ToList();

        if (list.LastOrDefault() != null)
        {
            npcs2.Add(list.LastOrDefault());
        }
        if (list1.LastOrDefault() != null)
        {
            npcs2.Add(list1.LastOrDefault());
        }
        return npcs2;
    }


    /// <summary>
    /// 生命值最高
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> HpHight()
    {
        List<HeroManager> npcs2 = new List<HeroManager>();
        List<HeroManager> npcs = SelectOwernOrEnmey();
        // Max throws on an empty sequence, so the chosen side needs at least one hero.
        int hpmaxValue = npcs.Max(p => p.RoleData.Hp);
        // The first hero at the maximum wins ties. For example, Hp 40, 90, 90 picks the first 90.
        HeroManager hero = npcs.FirstOrDefault(p => p.RoleData.Hp >= hpmaxValue);

        npcs2.Add(hero);
        return npcs2;
    }

    /// <summary>
    /// 生命值最低
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> Hplow()
    {
        List<HeroManager> npcs2 = new List<HeroManager>();
        List<HeroManager> npcs = SelectOwernOrEnmey();
        // Min also throws on an empty side. On ties, FirstOrDefault returns the earliest hero at
        // the minimum.
        int hpminValue = npcs.Min(p => p.RoleData.Hp);
        HeroManager hero = npcs.FirstOrDefault(p => p.RoleData.Hp <= hpminValue);

        npcs2.Add(hero);
        return npcs2;
    }
    /// <summary>
    /// 生命最大值最高
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> HpMaxHight()
    {
        List<HeroManager> npcs2 = new List<HeroManager>();
        List<HeroManager> npcs = SelectOwernOrEnmey();
        // Compares HpMax, the maximum health, rather than current Hp. Ties go to the first hero in
        // list order, and an empty side throws.
        int hpMaxValue = npcs.Max(p => p.RoleData.HpMax);
        HeroManager hero = npcs.FirstOrDefault(p => p.RoleData.HpMax >= hpMaxValue);

        npcs2.Add(hero);
        return npcs2;
    }

    /// <summary>
    /// 攻击力最高
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> HightAtk()
    {
        List<HeroManager> npcs2 = new List<HeroManager>();
        List<HeroManager> npcs = SelectOwernOrEnmey();
        // Starts from 0 and uses a strict greater-than, so the first hero with the highest
        // positive ATK wins ties. If no ATK is above 0, the result holds a single null.
        float atkValue = 0;
        HeroManager mHeroManager = null;
        for (int i = 0; i < npcs.Count; i++)
        {
            if ((float)npcs[i].RoleData.ATK > atkValue)
            {
                atkValue = npcs[i].RoleData.ATK;
                mHeroManager = npcs[i];
            }
        }
        npcs2.Add(mHeroManager);

        return npcs2;
    }
    /// <summary>
    /// 当前目标
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> CurrentEnemy()
    {
        List<HeroManager> herosList = new List<HeroManager>();
        // Empty when the caster has no Target. Otherwise it holds the HeroManager found on the
        // target, which is null if the target has none.
        if (this.RoleData.Target != null)
        {
            herosList.Add(this.RoleData.Target.GetComponent<HeroManager>());
        }
        return herosList;
    }

    /// <summary>
    /// 前排垂直他们那方，或者后排垂直对方
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> VerticalBackBoth()
    {
        return null;
    }


    #endregion



    private List<HeroManager> SelectOwernOrEnmey()
    {
        // Returns the team's list object itself, so callers such as All hand it out unchanged.
        return (EnemyOrPlayer == 0) ? this.RoleData.Team.MyHeros : this.RoleData.Team.CurentEnemyHeros;
    }
    /// <summary>
    /// 获取全部敌方以及属性敌方中血量最低的3个
    /// </summary>
    /// <returns></returns>
    public List<HeroManager> HpLowThree()
    {
        var tempList = new List<HeroManager>();
        var herosList = SelectOwernOrEnmey();
        // Orders by Hp divided by HpMax (the fraction of health left), not by raw Hp. A hero at 80
        // of 400 (0.2) comes before one at 50 of 100 (0.5). Take returns fewer than three when the
        // side is smaller, and OrderBy keeps list order on ties.
        tempList = herosList.OrderBy(p => (float)p.RoleData.Hp / (float)p.RoleData.HpMax).Take(3).ToList();
        return tempList;
    }


    public void GetTongShuaiSkillTargets()
    {

    }

    #region 以下方法废弃，系好复盘留着
    /// <summary>
    /// Single-target selection by enum. CurrentEnemy returns null, and a value outside the enum
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public HeroManager GetSkillTarget(SkillType skillType, Type type)
    {

        HeroManager skillTarget = null;
        switch (skillType)
        {
            case SkillType.RandomOne:
                skillTarget = RandomOne(type);
                break;

            case SkillType.HpHight:
                skillTarget = HpHightOne(type);
                break;

            case SkillType.Hplow:
                skillTarget = HpLowOne(type);
                break;
            case SkillType.HpMaxHight:
                skillTarget = HpMaxHightOne(type);
                break;

            case SkillType.HightAtk:
                skillTarget = HightAtkOne(type);
                break;

            case SkillType.CurrentEnemy:
                break;

            default:
                throw new ArgumentOutOfRangeException("type");

        }

        return skillTarget;
    }

    public HeroManager HpHightOne(Type type)
    {
        double hpMax = 0;
        HeroManager heroManager = null;
        List<HeroManager> herosList;
        if (type == Type.owner)
        {
            herosList = this.RoleData.Team.MyHeros;
        }
        else
        {
            herosList = this.RoleData.Team.CurentEnemyHeros;
        }
        // Scans from the end with >=, so on equal Hp the lowest index wins. Starting at 0 lets
        // heroes with 0 Hp still be chosen, and an empty list returns null.
        for (int i = herosList.Count - 1; i >= 0; i--)
        {
            int hpValue = herosList[i].RoleData.Hp;
            if (hpValue >= hpMax)
            {
                hpMax = hpValue;
                heroManager = herosList[i];
            }
        }
        return heroManager;
    }

    public HeroManager RandomOne(Type type)
    {
        List<HeroManager> heros;
        if (type == Type.owner)
        {
            heros = this.RoleData.Team.MyHeros;
        }
        else
        {
            heros = this.RoleData.Team.CurentEnemyHeros;
        }
        // The side must not be empty, because heros[randomNum] is indexed without a count check.
        int randomNum = DataSource.RandomValue.Next(heros.Count);
        HeroManager h = heros[randomNum];
        return h;
    }
    /// <summary>
    /// 生命值最低
    /// </summary>
    /// <returns></returns>
    public HeroManager HpLowOne(Type type)
    {
        double hpMin = double.MaxValue;
        HeroManager heroManager = null;
        List<HeroManager> herosList;
        if (type == Type.owner)
        {
            herosList = this.RoleData.Team.MyHeros;
        }
        else
        {
            herosList = this.RoleData.Team.CurentEnemyHeros;
        }
        // Starts at double.MaxValue and scans backwards with <=. Ties go to the lowest index, and
        // any non-empty list yields a hero.
        for (int i = herosList.Count - 1; i >= 0; i--)
        {
            int hpValue = herosList[i].RoleData.Hp;
            if (hpValue <= hpMin)
            {
                hpMin = hpValue;
                heroManager = herosList[i];
            }
        }
        return heroManager;
    }
    public List<HeroManager> HpLowOneMore(Type type, int num = 0)
    {
        List<HeroManager> heros = (type == Type.owner) ? this.RoleData.Team.MyHeros : this.RoleData.Team.CurentEnemyHeros;

        // Sort reorders in place the list obtained from the team, by ascending Hp, using a
        // comparer that subtracts the two Hp values.
        heros.Sort((x, y) => x.RoleData.Hp - y.RoleData.Hp);

        List<HeroManager> herosList = new List<HeroManager>();
        // num defaults to 0, which returns an empty list. A num larger than the side returns every
        // hero; for example, num 5 with 3 heroes gives those 3 in Hp order.
        if (num <= heros.Count)
        {
            for (int i = 0; i < num; i++)
            {
                herosList.Add(heros[i]);
            }
        }
        else
        {
            herosList.AddRange(heros);
        }
        herosList.ForEach(x => { Debug.Log("[dev:b]HpLowOneMore" + x.RoleData.Name); });
        return herosList;
    }

    /// <summary>
    /// 生命值最高
    /// </summary>
    /// <returns></returns>
    public HeroManager HpMaxHightOne(Type type)
    {
        double hpMax = 0;
        HeroManager heroManager = null;
        List<HeroManager> herosList;
        if (type == Type.owner)
        {
            herosList = this.RoleData.Team.MyHeros;
        }
        else
        {
            herosList = this.RoleData.Team.CurentEnemyHeros;
        }
        // Same backward >= scan over current Hp as HpHightOne, so both return the same hero for
        // the same list.
        for (int i = herosList.Count - 1; i >= 0; i--)
        {
            int hpValue = herosList[i].RoleData.Hp;
            if (hpValue >= hpMax)
            {
                hpMax = hpValue;
                heroManager = herosList[i];
            }
        }
        return heroManager;
    }

    /// <summary>
    /// 攻击力最高
    /// </summary>
    /// <returns></returns>
    public HeroManager HightAtkOne(Type type)
    {
        double atkHightValue = 0;
        HeroManager heroManager = null;
        List<HeroManager> herosList;
        if (type == Type.owner)
        {
            herosList = this.RoleData.Team.MyHeros;
        }
        else
        {
            herosList = this.RoleData.Team.CurentEnemyHeros;
        }
        // Backward scan with >= starting from 0, so ties go to the lowest index. Null comes back
        // only for an empty list or when every ATK is negative.
        for (int i = herosList.Count - 1; i >= 0; i--)
        {
            float atkValue = herosList[i].RoleData.ATK;
            if ((float)atkValue >= atkHightValue)
            {
                atkHightValue = atkValue;
                heroManager = herosList[i];
            }
        }
        return heroManager;
    }
    #endregion
}
