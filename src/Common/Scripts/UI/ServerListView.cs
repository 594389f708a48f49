/*
 * Server selection list with a recent slot, a recommended slot and a grid of further servers. Each
 * entry is a ServerItem that shows a name and a state sprite and passes its ServerVO to a shared
 * click delegate. SetOnClickBtn must come before SetData, because SetData copies the delegate into
 * each grid item as it creates it. SetData fills the grid from the template button newBtn and
 * repositions it. Show hides the whole New section when no grid items exist.
 */
using System.Collections.Generic;
using UnityEngine;   

public class ServerListView : BaseView
{
    private class ServerItem : BaseView
    {
        public ServerVO info;
        public ObjectDelegate onClickBtn;

        private UILabel name;
        private UISprite state;
        private Collider collider;

        public ServerItem(GameObject go) : base(go)
        {
        }

        protected override void InitStatic()
        {
            name = mTrans.Find("Label").gameObject.GetComponent<UILabel>();
            state = mTrans.Find("State").gameObject.GetComponent<UISprite>();
            collider = mTrans.GetComponent<Collider>();
        }

        protected override void AddEvent()
        {
            MouseClickEvent.Get(mGO).onClick = OnBtnClicked;
        }

        private void OnBtnClicked(GameObject source)
        {
            if (onClickBtn != null)
            {
                onClickBtn(info);
            }
        }

        /// <summary>
        /// A null VO shows a fixed placeholder name and disables the collider, so the empty slot
        /// cannot be clicked. Otherwise the state sprite is zhuantai plus the VO's type, for
        /// example type 2 gives zhuantai2.
        /// </summary>
        public void SetVO(ServerVO info)
        {
            this.info = info;
            if (info != null)
            {
                name.text = info.name;
                collider.enabled = true;
                state.spriteName = "zhuantai" + info.type;
            }
            else
            {
                name.text = "无";
                collider.enabled = false;
            }
        }
    }

    public UIInput account;
    private ObjectDelegate onClickBtn;
    private ServerItem resentServer;
    private ServerItem recommendServer;
    private List<ServerItem> newServerList;
    public GameObject panel;
    private GameObject newBtn;
    private UIGrid MyGrid;

    public ServerListView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        resentServer = new ServerItem(mTrans.Find("Recent/Btn").gameObject);
        recommendServer = new ServerItem(mTrans.Find("Recommend/Btn").gameObject);
        newBtn = mTrans.Find("New/Btn").gameObject;
        newBtn.SetActive(false);
        panel = mTrans.Find("New/Panel/ItemRoot").gameObject;
        MyGrid = panel.GetComponent<UIGrid>();
        newServerList = new List<ServerItem>();
    }

    /// <summary>
    /// The delegate is kept for grid items that SetData creates later, and is also handed to the
    /// two fixed slots now.
    /// </summary>
    public void SetOnClickBtn(ObjectDelegate onClickBtn)
    {
        this.onClickBtn = onClickBtn;
        resentServer.onClickBtn = onClickBtn;
        recommendServer.onClickBtn = onClickBtn;
    }

    public void SetData(ServerVO resent, ServerVO recommend, List<ServerVO> serverList)
    {
        resentServer.SetVO(resent);
        recommendServer.SetVO(recommend);
        if (serverList != null)
        {
            // Items are appended to newServerList and never cleared, so a second SetData call adds
            // to the existing entries.
            for (int i = 0, length = serverList.Count; i < length; i++)
            {
                GameObject temp ;
                // Index 1 uses the template object itself and every other index uses a fresh copy.
                // For n servers the panel ends with n items, one of them newBtn.
                if (i == 1)
                {
                    temp = newBtn;
                }
                else
                {
                    temp = Object.Instantiate(newBtn) as GameObject;
                }
                UITool.AddChild(temp, panel);
                // Scale is set back to one after reparenting so each item keeps unit scale under
                // the panel.
                temp.transform.localScale = Vector3.one;
                ServerItem item = new ServerItem(temp);
                item.SetVO(serverList[i]);
                item.onClickBtn = onClickBtn;
                newServerList.Add(item);
                Log.Fenritia(serverList[i].name+" sername;");
            }
            
            // The grid is laid out once, after all items are added.
            MyGrid.Reposition();
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow&&newServerList.Count==0)
        {
            // With no items, newBtn was never moved, so its parent is still the New section, and
            // that whole section is hidden.
            newBtn.transform.parent.gameObject.SetActive(false);
        }
    }
}
