/*
 * Shows public notices. On the first opening the notices are fetched and sorted by numeric id, and
 * one clickable tab per notice is built in a horizontal strip; selecting a tab fills the title and
 * content labels. Items, Lights and data are filled in the same loop, so one index addresses a
 * tab, its highlight sprite and its notice. The arrow buttons slide the strip by 1000 units per
 * page, tweening the strip position and its panel clip offset together.
 */
using System.Collections.Generic;
using Future.Prote;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class NoticeView : BasePanel
{
    public StringDelegate onClickBtn;

    private GameObject closeBtn;
    private GameObject LeftBtn;
    private GameObject RightBtn;

    public UILabel TitleLab;
    public UILabel ContentLab;
    public GameObject BtnPangel;
    public GameObject Item;

    private List<GameObject> Items;
    private List<PublicNoticeConfig> data;

    List<UISprite> Lights;

    /// <summary>
    /// Zero-based index of the last page of four tabs, used by MoveRight as its scroll limit.
    /// </summary>
    private int TotalPage;

    GameObject LastItem;
    private int LastIndex;

    private bool movEnd = true;
    private GameObject ContentObj;


    public NoticeView(GameObject go)
        : base(go)
    {
        Items = new List<GameObject>();
        Lights = new List<UISprite>();
    }

    /// <summary>
    /// 初始化静态显示对象
    /// </summary>
    protected override void InitStatic()
    {
        this.closeBtn = mTrans.Find("Btns/Btn_Close").gameObject;
        this.LeftBtn = mTrans.Find("Btns/LeftBtn").gameObject;
        this.RightBtn = mTrans.Find("Btns/RightBtn").gameObject;

        this.TitleLab = mTrans.Find("Content/Title/Value").GetComponent<UILabel>();
        this.ContentLab = mTrans.Find("Content/ContentLab").GetComponent<UILabel>();
        this.ContentObj= mTrans.Find("Content").gameObject;
        // Item is a template: it is hidden here, and only its clones are shown.
        Item = mTrans.Find("Btns/ItemsBtn/Item").gameObject;

        Item.SetActive(false);

        BtnPangel = mTrans.Find("Btns/ItemsBtn").gameObject;


    }


    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(LeftBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(RightBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
            onClickBtn(source.name);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
       
        // The list is fetched only while data is null, so later openings reuse the tabs already
        // built instead of creating them again.
        if (isShow&&data==null)
        {
            Cmds.GetPublicNoticeList(delegate(List<PublicNoticeConfig> _data)
            {
                data = _data;

                data.Sort(SortHeroByAttack);

                // For example, 8 notices give 8/4-1 = 1 (pages 0 and 1). 10 notices give 10/4 = 2
                // by integer division (pages 0 to 2).
                if (data.Count%4==0)
                {
                    TotalPage = data.Count / 4 - 1;
                }
                else
                {
                    TotalPage = Mathf.CeilToInt(data.Count/4);
                }

               
                CreatItem();
             
            },null);
        }
    }

    /// <summary>
    /// Orders notices by _id parsed as an integer, ascending. A null on either side compares equal,
    /// and an _id that is not an integer makes int.Parse throw.
    /// </summary>
    public int SortHeroByAttack(PublicNoticeConfig a, PublicNoticeConfig b)
    {
       
        if (a != null && b != null)
        {
            if (int.Parse(a._id) < int.Parse(b._id))
            {
                return -1;
            }
            if (int.Parse(a._id) > int.Parse(b._id))
            {
                return 1;
            }
        }
        return 0;
    }



    private void CreatItem()
    {

        for (int i = 0,length=data.Count; i < length; i++)
        {
            GameObject obj = Object.Instantiate(Item) as GameObject;
            UITool.AddChild(obj, mTrans.Find("Btns/ItemsBtn").gameObject);
            obj.SetActive(true);

            // Tabs are 248.4 units apart, so four take 993.6 units, close to the 1000-unit page
            // step. Tab 4 starts at 624.8.
            obj.transform.localPosition = new Vector3(-368.8f+i*248.4f, -260, 0);
 

            obj.transform.GetComponent<UISprite>().spriteName = data[i].CoinName;
            obj.transform.GetComponent<UIButton>().normalSprite = data[i].CoinName;
            obj.transform.Find("Label").GetComponent<UILabel>().text = data[i].Title;

            UISprite sp= obj.transform.Find("Light").GetComponent<UISprite>();

            Lights.Add(sp);
            sp.alpha = 0;
            Items.Add(obj);

            MouseClickEvent.Get(obj).onClick = ItemClickHandler;


        }

        // Selects the first notice so the content labels are filled as soon as the tabs exist.
        if (Items.Count>0)
        {
            ItemClickHandler(Items[0]);
        }
    }

    private void ItemClickHandler(GameObject soure)
    {
        // LastItem is null only before the first selection, when there is no previous highlight to
        // clear.
        if (LastItem!=null)
        {
            Lights[LastIndex].alpha = 0;
        }

        int index = Items.IndexOf(soure);

        LastIndex = index;
        LastItem = soure;

        Lights[index].alpha = 1;

        PublicNoticeConfig ConfigData = data[index];

        TitleLab.text = ConfigData.Title;
        ContentLab.text = ConfigData.Content;

        ScrollToTop();
    }

    /// <summary>
    /// Resets the content panel's position and clip offset to fixed values, so a newly selected
    /// notice is shown from its start.
    /// </summary>
    private void ScrollToTop()
    {
        ContentObj.transform.localPosition = new Vector3(-34,-19,0);
 
        ContentObj.GetComponent<UIPanel>().clipOffset = new Vector2(87, -8.5f);
    }

   




    public void MoveLeft()
    {
  
        float value;

        Vector3 currentValue = BtnPangel.transform.localPosition;

        // Moves the strip one page back towards the first page, clamped at 0. From -500 the target
        // is 0 rather than 500; from -2000 it is -1000.
        value = currentValue.x + 1000f > 0 ? 0 : BtnPangel.transform.localPosition.x + 1000;

        LeanTween.moveLocalX(BtnPangel, value, 0.6f).onComplete = MoveCOmplete;
 

        // The clip offset is tweened to the negated position over the same 0.6 seconds, so the
        // visible window follows the tabs sliding into view.
        LeanTween.value(BtnPangel, val, BtnPangel.GetComponent<UIPanel>().clipOffset.x, -value, 0.6f);


    }

    public void MoveRight()
    {
        float minValue = -(TotalPage*1000);
       

        float value;

        Vector3 currentValue = BtnPangel.transform.localPosition;

        // Clamped at -(TotalPage*1000). With TotalPage 2, from -1500 the target is -2000 rather
        // than -2500.
        value = currentValue.x - 1000f < minValue ? minValue : BtnPangel.transform.localPosition.x - 1000;

        LeanTween.moveLocalX(BtnPangel, value, 0.6f).onComplete = MoveCOmplete;

        LeanTween.value(BtnPangel, val, BtnPangel.GetComponent<UIPanel>().clipOffset.x, -value, 0.6f);
    }


    /// <summary>
    /// Tween callback that writes each intermediate value into the strip panel's clip offset.
    /// </summary>
    void val(float val)
    {
        BtnPangel.GetComponent<UIPanel>().clipOffset = new Vector2(val, 0);
    }

    void MoveCOmplete()
    {
        movEnd = true;
    }

}
