/*
 * Shows one card draw's result and offers another draw or a close. SetTheItem finds the children
 * on first use, shows the object, stores the again callback and fills the item text, the price and
 * the currency icon. Both buttons share one handler that picks the action by the clicked object's
 * name: Btn_Again runs the stored callback and leaves the result shown, while Btn_Close calls
 * Clear, which drops the callback, blanks the text and hides the object.
 */
using System;
using UnityEngine;

/// <summary>
/// 抽卡结果特效界面：显示本次抽到的内容，可再抽一次或关闭
/// </summary>
public class ChouZhuangBei : MonoBehaviour
{
    private UILabel itemLabel;
    private UILabel priceLabel;
    private UISprite priceIcon;
    private GameObject againBtn;
    private GameObject closeBtn;
    private Action onAgain;

    /// <summary>
    /// 找到子物体并挂上按钮事件；特效可能未激活过，所以在第一次使用时进行
    /// </summary>
    private void FindChildren()
    {
        // itemLabel serves as the found flag, so the lookups and click hookups run only once.
        if (itemLabel != null)
        {
            return;
        }
        itemLabel = transform.Find("Item/Label").GetComponent<UILabel>();
        priceLabel = transform.Find("Btn_Again/Price").GetComponent<UILabel>();
        priceIcon = transform.Find("Btn_Again/Icon").GetComponent<UISprite>();
        againBtn = transform.Find("Btn_Again").gameObject;
        closeBtn = transform.Find("Btn_Close").gameObject;
        MouseClickEvent.Get(againBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Again":
                if (onAgain != null)
                {
                    onAgain();
                }
                break;
            case "Btn_Close":
                Clear();
                break;
        }
    }

    /// <summary>
    /// 显示抽到的物品
    /// </summary>
    /// <param name="message">服务器返回的抽取结果</param>
    /// <param name="again">再抽一次</param>
    /// <param name="price">再抽一次的价格</param>
    /// <param name="cardBuyType">抽卡方式：2、5 元宝，6、7 金币</param>
    public void SetTheItem(string message, Action again, int price, int cardBuyType)
    {
        FindChildren();
        gameObject.SetActive(true);
        onAgain = again;
        itemLabel.text = message;
        priceLabel.text = price.ToString();
        // Example: cardBuyType 6 gives "coin"; 2, 5 or any other value gives "gold".
        priceIcon.spriteName = cardBuyType == 6 || cardBuyType == 7 ? "coin" : "gold";
    }

    /// <summary>
    /// 清除显示的结果并隐藏
    /// </summary>
    public void Clear()
    {
        // Clear finds the children first, so it also works when called before any SetTheItem.
        FindChildren();
        onAgain = null;
        itemLabel.text = string.Empty;
        gameObject.SetActive(false);
    }
}
