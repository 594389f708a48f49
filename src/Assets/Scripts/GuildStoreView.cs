/*
 * A guild store panel that forwards a clicked object's name to the onClickBtn delegate when one is
 * assigned.
 */
using UnityEngine;

public class GuildStoreView : BaseView
{
    public StringDelegate onClickBtn;

    public GuildStoreView(GameObject go) : base(go)
    {

    }

    protected override void InitStatic()
    {

    }

    protected override void AddEvent()
    {
    }


    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
}
