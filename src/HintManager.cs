/*
 * Shows a hint over the embattle screen and hides its heroes. Close then either brings the heroes
 * back or hides the whole screen and sends a PureMVC notification to open the store or the bag
 * tab. Hint must run before Close so that ClosJumpType holds the chosen destination.
 */
using UnityEngine;
using System;

public class HintManager : MonoBehaviour
{
    public UiEmbattle UiEmbattle;
    public UIPanel UIPanel;
    public UILabel UILabel;

	/// <summary>
	/// Where Close goes; with None the player stays on the embattle screen.
	/// </summary>
	public enum JumpType
	{
		None,
		Shop,
		Bag
	}
	public JumpType ClosJumpType = JumpType.None;

 
	/// <summary>
	/// 开启消耗品提示框
	/// </summary>
	public void Hint(string str,JumpType type)
	{
        // Finds the UiEmbattle in a parent on first use; Unity's bool check also treats a
        // destroyed component as missing.
        if (!UiEmbattle)
        {
            UiEmbattle = transform.GetComponentInParent<UiEmbattle>();
        }
        UiEmbattle.Heros_Close();
        gameObject.SetActive(true);
        UILabel.text = str;
        ClosJumpType = type;
    } 

    public void Close()
    {
        if (!UiEmbattle)
        {
            UiEmbattle = transform.GetComponentInParent<UiEmbattle>();
        }
        // An integer cast to JumpType outside its three members reaches the default branch and
        // throws.
        switch (ClosJumpType)
        {
            case JumpType.None:
                UiEmbattle.Heros_Open();
                gameObject.SetActive(false);
                break;
            case JumpType.Shop:
                // Hides the embattle screen without calling Heros_Open, because the player is
                // leaving it.
                UiEmbattle.gameObject.SetActive(false);
                gameObject.SetActive(false);
                PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_STORE");
                break;
            case JumpType.Bag:
                UiEmbattle.gameObject.SetActive(false);
                gameObject.SetActive(false);
                // The tab value travels as the notification body, so the character view opens on
                // the bag.
                PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
