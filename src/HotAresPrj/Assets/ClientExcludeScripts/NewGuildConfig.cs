/// <summary>
///  新手引导配置文件
/// </summary>
public class NewGuildConfig
{
    /// <summary>
    /// Each member is a three-digit guide id from 101 to 110. Each GuideAction block below starts
    /// at that id times 100 plus one, so Strength 106 starts at 10601.
    /// </summary>
    public enum GuideNum
    {
        ZhoaMu = 101,
        BATTILE = 102,
        GUILDSKILL = 103,
        MAINREWARD = 104,
        FIGHT=105,
        Strength=106,
        EVOlE = 107,
        SAM = 108,
		HARDDUP=109,
        EQUIMENT=110,
    }
    /// <summary>
    /// Members are not in numeric order. Each block starts with an explicit value and the members
    /// after it count up by one, so reordering blocks in the source changes no value.
    /// </summary>
    public enum GuideAction
    {
        NUll = 0,

        /// <summary>
        ///进阶
        /// </summary>
        Strength_Step1 = 10601,
        /// <summary>
        /// Takes 10602 by counting up from Strength_Step1, so Strength_Step9 is 10609.
        /// </summary>
        Strength_Step2,
        Strength_Step3,
        Strength_Step4,
        Strength_Step5,
        Strength_Step6,
        Strength_Step7,
        Strength_Step8,
        Strength_Step9,
        /// <summary>
        /// 装备系统
        /// </summary>
        EQUIMENT_STEP1 = 11001,
        EQUIMENT_STEP2,
        EQUIMENT_STEP3,
        EQUIMENT_STEP4,
        EQUIMENT_STEP5,
        EQUIMENT_STEP6,
        EQUIMENT_STEP7,
        EQUIMENT_STEP8,
        EQUIMENT_STEP9,
        /// <summary>
        /// EQUIMENT_STEP10 is 11010, continuing the count from 11001.
        /// </summary>
        EQUIMENT_STEP10,

        /// <summary>
        /// Because it has its own explicit value, it does not continue the EQUIMENT count.
        /// </summary>
        HARDDUP_STEP1=10901,
        /// <summary>
        /// 三星宝箱
        /// </summary>
        SamsungReward1 = 10801,
        /// <summary>
        /// Set explicitly, though counting up from 10801 would also give 10802.
        /// </summary>
        SamsungReward2 = 10802,

        /// <summary>
        /// 进化
        /// </summary>
        EVOlE_Step1 = 10701,
        EVOlE_Step2,
        EVOlE_Step3,
        EVOlE_Step4,
        EVOlE_Step5,
        EVOlE_Step6,
        EVOlE_Step7,

        /// <summary>
        /// 主界面点开奖励
        /// </summary>
        MAIN_Awards1 = 10401,
        MAIN_Awards2,
        MAIN_Awards3,


        /// <summary>
        /// Fighting1 to Fighting4 take 10501 to 10504, matching FIGHT 105.
        /// </summary>
        Fighting1 = 10501,
        Fighting2,
        Fighting3,
        Fighting4,
        /// <summary>
        /// 阶段1武将上阵
        /// </summary>
        ZHAOMU_Step1 = 10101,
        ZHAOMU_Step2,
        ZHAOMU_Step3,
        ZHAOMU_Step4,
        ZHAOMU_Step5,
        ZHAOMU_Step6,
        /// <summary>
        /// 阶段2战斗
        /// </summary>
        BATTLE_Step1 = 10201,
        BATTLE_Step2,
        BATTLE_Step3,
        BATTLE_Step4,
        BATTLE_Step5,
        BATTLE_Step6,
        BATTLE_Step7,
        BATTLE_Step8,
        BATTLE_Step9,
        BATTLE_Step10,
        /// <summary>
        /// BATTLE_Step11 is 10211, the longest run of steps here.
        /// </summary>
        BATTLE_Step11,
        /// <summary>
        /// 阶段3 公会技能升级
        /// </summary>
        GUILDSKILL_Step1 = 10301,
        GUILDSKILL_Step2,
        /// <summary>
        /// GUILDSKILL_Step3 is 10303, the last value in the enum.
        /// </summary>
        GUILDSKILL_Step3,
    }
}
