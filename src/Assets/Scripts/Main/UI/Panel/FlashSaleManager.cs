/*
 * Fills the panel's time label with the open and end times of the first sale in the open
 * flash-sale panel's list, first cancelling any pending Invoke of AutoFlashTime. When the mediator
 * or the panel is missing, or the list is null or empty, the label is left unchanged.
 */
using UnityEngine;
using System;
public class FlashSaleManager : MonoBehaviour
{
    public UILabel DesTime;
    public string TimeStart;
    public string TimeEnd;
    private DateTime dt;

    public void ShowActiveTime()
    {
        CancelInvoke("AutoFlashTime");
        if (FlashSaleMediator.Instance==null)
        {
            return;
        }
        if (FlashSaleMediator.Instance.view==null)
        {
            return;
        }
        if (FlashSaleMediator.Instance.view.FlashSaleConfig!=null&&
            FlashSaleMediator.Instance.view.FlashSaleConfig.Count>0)
        {
            TimeStart = FlashSaleMediator.Instance.view.FlashSaleConfig[0].OpenTime;
            TimeEnd = FlashSaleMediator.Instance.view.FlashSaleConfig[0].EndTime;
            DesTime.text = Localization.Get("活动时间") + ":" + TimeStart + "-" + TimeEnd;
        }
        
    }
}
