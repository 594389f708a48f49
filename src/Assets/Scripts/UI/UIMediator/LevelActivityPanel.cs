/*
 * Builds the level-reward activity panel: a close button, EDBtn, a panel_bg overlay and six reward
 * slots. Each slot pairs a texture with a marker sprite. Every clickable widget sends its
 * GameObject name through onClickBtn, and LevelActivityMediator matches that name against its own
 * table. The mediator then recolours the textures and sets the sprite alpha by slot index.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelActivityPanel : BasePanel
{
    public StringDelegate onClickBtn;
    private GameObject closeBtn;
    public GameObject EDBtn;
    public GameObject panel_bg;
    /// <summary>
    /// Marker sprites Sprite1 to Sprite6; index i belongs to slot i + 1.
    /// </summary>
    public List<UISprite> SpriteList;
    public List<GameObject> textureSpriteList;
    /// <summary>
    /// UITexture components of the same objects as textureSpriteList, which are greyed or whitened
    /// to show the claim state.
    /// </summary>
    public List<UITexture> vociltextureList;


    public LevelActivityPanel(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        textureSpriteList = new List<GameObject>();
        vociltextureList = new List<UITexture>();
        SpriteList = new List<UISprite>();
        // Index i holds slot i + 1, so list position and slot number differ by one, as the
        // mediator's num - 1 expects.
        for (int i = 0; i < 6; i++)
        {
            textureSpriteList.Add(mTrans.Find("SpriteCon/textureSprite" + (i + 1)).gameObject);
            vociltextureList.Add(mTrans.Find("SpriteCon/textureSprite" + (i + 1)).GetComponent<UITexture>());
            SpriteList.Add(mTrans.Find("SpriteCon/Sprite" + (i + 1)).GetComponent<UISprite>());
        }
        EDBtn = mTrans.Find("EDBtn").gameObject;
        panel_bg = mTrans.Find("Panel_bg").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;

        MouseClickEvent.Get(EDBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(panel_bg).onClick = OnBtnClicked;
        // Each slot is clickable through the object that carries its texture, whose name
        // textureSpriteN selects the reward.
        MouseClickEvent.Get(textureSpriteList[0]).onClick = OnBtnClicked;
        MouseClickEvent.Get(textureSpriteList[1]).onClick = OnBtnClicked;
        MouseClickEvent.Get(textureSpriteList[2]).onClick = OnBtnClicked;
        MouseClickEvent.Get(textureSpriteList[3]).onClick = OnBtnClicked;
        MouseClickEvent.Get(textureSpriteList[4]).onClick = OnBtnClicked;
        MouseClickEvent.Get(textureSpriteList[5]).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        // Only the object's name is passed on, so the names in the scene must match the keys in
        // the mediator's table.
        if (onClickBtn != null)
            onClickBtn(source.name);
    }
}
