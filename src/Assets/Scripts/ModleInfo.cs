/*
 * Declares plain data holders for hero stats, nested in a MonoBehaviour. EnemyHeroInfo and
 * PlayerHeroInfo share most stat, placement and skill fields, and UserInfo groups a player's
 * heroes. The two hero constructors allocate all five int lists, so those lists start empty rather
 * than null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModleInfo : MonoBehaviour {
         
    void Start()
    {
    }
    /// <summary>
    /// Enemy hero record: besides the shared fields it carries SystemId, CardId, Wave and
    /// OddsEscape, and it has no skill name or description strings.
    /// </summary>
    public class EnemyHeroInfo {
        public string SystemId;
        public string CardId; 
        public string SubHeroName;
        public string Name;
        public int Sex;
        public int Exp;
        public int Level;
        public int Character;
        public int Type;
        public int IdBiShaSkill;
        public int IdFuJiangSkill;
        public int IdLeaderSkill;
        public int ATK;
        public int Critical;
        public int MaxLv;
        public int Quality;
        public int CriticalAdd;
        public int Dodge;
        public int OddsEscape;
        public int DF;
        public int Hp_Max;
        public int Mode;
        public int Wave;
        public int Seat;
        public int Row;
        public int Column;
        public int Country;
        public int CD;
        public int IsBeiDongSkill;
        public int SkillTargetType;
        public int SkillType;
        public List<int> LianXieData;
        public List<int> SkillDataLeader;
        public List<int> SkillDataFuJiangOwner;
        public List<int> SkillBiShaData;
        public List<int> SkillDataFuJiangOther;
        /// <summary>
        /// Creates the five lists per instance, so callers can Add to them straight after
        /// construction.
        /// </summary>
        public EnemyHeroInfo() {
            LianXieData =new List<int>();
            SkillDataLeader = new List<int>();
            SkillDataFuJiangOwner =new List<int>();
            SkillBiShaData = new List<int>();
            SkillDataFuJiangOther =new List<int>();
        }
    }
    /// <summary>
    /// Player hero record keyed by Id, with SkillName and SkillDescribe strings but no Wave or
    /// OddsEscape.
    /// </summary>
    public class PlayerHeroInfo {
        public string Id;
        public string Name;
        public int Quality;
        public int Sex;
        public int Exp;
        public int Level;
        public int Character;
        public int Type;
        public int IdBiShaSkill;
        public int IdFuJiangSkill;
        public int IdLeaderSkill;
        public int ATK;
        public int MaxLv;
        public int Critical;
        public int CriticalAdd;
        public int Dodge;
        public int DF;
        public int Hp_Max;
        public int Mode;
        public int Seat;
        public int Row;
        public int Column;
        public int Country;
        public int CD;
        public int IsBeiDongSkill;
        public int SkillTargetType;
        public int SkillType;
        public string SkillName;
        public string SkillDescribe;
        public string SubHeroName;
        public List<int> LianXieData;
        public List<int> SkillDataLeader;
        public List<int> SkillDataFuJiangOwner;
        public List<int> SkillBiShaData;
        public List<int> SkillDataFuJiangOther;
        public PlayerHeroInfo()
        {
            LianXieData =new List<int>();
            SkillDataLeader = new List<int>();
            SkillDataFuJiangOwner =new List<int>(); 
            SkillBiShaData = new List<int>();
            SkillDataFuJiangOther =new List<int>();
        }
    }
    public class UserInfo {
        /// <summary>
        /// No constructor allocates this list, so it stays null until it is assigned, unlike the
        /// lists in the two hero records.
        /// </summary>
        public List<PlayerHeroInfo> MyHeroInfos;
    }
}
