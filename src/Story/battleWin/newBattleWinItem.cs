using UnityEngine;

/// <summary>
/// A reward shown on the battle result: while it is pressed, a tip shows the card, stone or
/// equipment that it gives.
/// </summary>
public class newBattleWinItem : MonoBehaviour
{
    public DataSource.DropFightCard.RewaedType Type;

    private object _tipsVO;

    /// <summary>
    /// Keeps what the tip of this reward shows.
    /// </summary>
    public void ShowTipsSetUp(DataSource.DropFightCard.RewaedType type, HeroConfig myHeroConfig,
        ZhuLingStoneConfig zhuLingStoneConfig, EquipmentConfig equipment)
    {
        switch (type)
        {
            case DataSource.DropFightCard.RewaedType.Card:
            case DataSource.DropFightCard.RewaedType.Frag:
                _tipsVO = myHeroConfig;
                break;
            case DataSource.DropFightCard.RewaedType.Soul:
                _tipsVO = zhuLingStoneConfig;
                break;
            case DataSource.DropFightCard.RewaedType.Equip:
            case DataSource.DropFightCard.RewaedType.EquipFrag:
                _tipsVO = equipment;
                break;
            default:
                _tipsVO = null;
                break;
        }
    }

    /// <summary>
    /// Press handler: shows the tip on press, closes it on release.
    /// </summary>
    public void ShowTipsGo(GameObject go, bool isPressed)
    {
        if (_tipsVO == null)
        {
            return;
        }
        if (isPressed)
        {
            TipsManger.Instance.tipsView.showTips(_tipsVO, go, Vector3.zero);
        }
        else
        {
            TipsManger.Instance.closeTips();
        }
    }
}
