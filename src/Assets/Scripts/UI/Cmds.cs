using System;
using System.Collections.Generic;

/// <summary>
/// Requests that some screens send under this name; each is the Cmds1 request of the same name.
/// </summary>
public static class Cmds
{
    public static void GetPublicNoticeList(Action<List<PublicNoticeConfig>> callback, Action<string> error = null)
    {
        Cmds1.GetPublicNoticeList(callback, error);
    }

    public static void SetHeadCard(string cardId, Action<RoleInfo> callback)
    {
        Cmds1.SetHeadCard(cardId, callback);
    }

    public static void SellCards(List<string> bagIndexes, Action<RoleInfo> callback)
    {
        Cmds1.SellCards(bagIndexes, callback);
    }
}
