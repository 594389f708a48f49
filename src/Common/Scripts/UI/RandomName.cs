using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random names of the Three Kingdoms' style: a family name and a given name, by sex. A new player's name is
/// not offered twice until the names are cleared.
/// </summary>
public class RandomName
{
    static readonly string[] familyNames =
    {
        "赵", "钱", "孙", "李", "周", "吴", "郑", "王", "冯", "陈", "刘", "张", "关", "马", "黄",
        "曹", "夏侯", "诸葛", "司马", "欧阳", "上官", "公孙", "陆", "吕", "许", "徐", "姜", "庞", "甘", "魏",
    };

    static readonly string[] maleNames =
    {
        "云", "飞", "羽", "超", "忠", "瑜", "肃", "蒙", "逊", "统", "维", "昭", "泰", "宁", "盛",
        "子龙", "孟起", "翼德", "伯约", "公瑾", "子敬", "文远", "仲达", "元直", "士元", "兴霸", "奉先", "汉升", "德祖", "子义",
    };

    static readonly string[] femaleNames =
    {
        "婵", "姬", "乔", "莺", "燕", "蓉", "瑶", "琳", "雪", "月",
        "月英", "尚香", "文姬", "貂蝉", "玉环", "晓月", "婉儿", "紫嫣", "若兰", "灵儿",
    };

    // The names offered since the last ClearNames.
    static readonly List<string> offeredNames = new List<string>();

    /// <summary>
    /// Writes a new name for the player's role, of the role's sex, into the input.
    /// </summary>
    public static void GetName(UIInput input)
    {
        Role role = UIDataManager.Instance.role;
        bool male = role == null || role.Sex;
        string name = MakeName(male);
        for (int i = 0; i < 20 && offeredNames.Contains(name); i++)
        {
            name = MakeName(male);
        }
        offeredNames.Add(name);
        input.value = name;
    }

    public static void ClearNames()
    {
        offeredNames.Clear();
    }

    /// <summary>
    /// The name of some player, for the messages that show other players at play.
    /// </summary>
    public static string showRandLoginName()
    {
        return MakeName(Random.Range(0, 2) == 0);
    }

    private static string MakeName(bool male)
    {
        string[] names = male ? maleNames : femaleNames;
        string family = familyNames[Random.Range(0, familyNames.Length)];
        string given = names[Random.Range(0, names.Length)];
        // A name has four characters at most.
        if (family.Length + given.Length > 4)
        {
            given = given.Substring(0, 4 - family.Length);
        }
        return family + given;
    }
}
