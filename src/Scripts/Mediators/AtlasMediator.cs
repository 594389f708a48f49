/*
 * Drives the card atlas screen through PureMVC notifications. It opens and closes the view, loads
 * the card collection from the server into UIDataManager.cardCollectConfig when that cache is
 * empty, and pushes the collection into AtlasView as a flat list. UPDATE_BAG only sets a flag; on
 * the next open, every bag card present in the collection is marked as seen before the list is
 * rebuilt. Fight totals come from a collection request whose callback writes straight into the
 * view's labels.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AtlasMediator : BaseMediator
{
	
	public const String MEDIATOR_NAME = "AtlasMediator";
	public static AtlasMediator Instance;
	
	private AtlasView view;
	private bool isLoading;
	/// <summary>
	/// Set by UPDATE_BAG and cleared by CheckDataInBag; it tells the next open to re-mark the bag
	/// cards.
	/// </summary>
	private bool needCheckBag;
	List<CardItemConfig> cardList;
	/// <summary>
	/// True once Getdata has run, even before its server reply arrives.
	/// </summary>
	bool renderList;
    /// <summary>
    /// When set, the next open rebuilds the list from the cached collection without a server call.
    /// </summary>
    public bool needFresh = false;
	
	private AtlasView.Tab curTab;
	
	public AtlasMediator () : base (MEDIATOR_NAME)
	{
		cardList = new List<CardItemConfig> ();
		Instance = this;
		_uiLayer = UIManager.Layer.First;
	}
	
	public override IList<string> ListNotificationInterests ()
	{
		List<string> list = new List<string> ();
		list.Add ("OPEN_ATLAS_VIEW");
		list.Add ("CLOSE_ATLAS_VIEW");
		list.Add ("UPDATE_BAG");
		return list;
	}
	
	public override void HandleNotification (PureMVC.Interfaces.INotification notification)
	{
		switch (notification.Name) {
		case "OPEN_ATLAS_VIEW":
			// The notification body carries the tab as an int; without a body the view opens on
			// SHUGUO.
			curTab = notification.Body == null ? AtlasView.Tab.SHUGUO : (AtlasView.Tab)(int)notification.Body;
			OpenView ();
			
			// Three cases: a cached collection with a pending bag change re-marks the bag cards;
			// an empty cache or no earlier render fetches the collection; otherwise the view
			// reopens with the list it already holds.
			if (UIDataManager.Instance.cardCollectConfig.Count != 0 && needCheckBag) {		
				CheckDataInBag (true);
				upRefrsh();
			} else if (UIDataManager.Instance.cardCollectConfig.Count == 0 || !renderList) {
				needCheckBag = false;
				upRefrsh();
				Getdata ();
			}

            if (view != null && needFresh)
            {
                Refresh();
            }
            break;
		case "CLOSE_ATLAS_VIEW":
			CloseView ();
            break;
		case "UPDATE_BAG":
			needCheckBag = true;
                Debug.Log("atlas update bag");
			break;
		}
	}
	
	protected override void Init ()
	{
		go = UITool.FindUIGameObject ("Atlas", UITool.PanelType.Center);
		
		// baseView and view point at the same AtlasView, and currTab is seeded here so the view
		// opens on the requested tab.
		baseView = view = new AtlasView (go);
		
		view.currTab = curTab;
		base.Init ();
	}
	
	private void Getdata ()
	{
        if (UIDataManager.Instance.cardCollectConfig.Count == 0)
        {
            Cmds1.GetCardCollection((data) =>
            {
                Debug.Log("返回图鉴列表.........................." + data.Cards.Count);
                view.fightnum = data.TotalFightNum;
                view.fighting.text = view.fightnum.ToString();
                foreach (var item in data.Cards)
                {
                    // Entries are keyed by card Name; the view is fed only after every card in the
                    // reply is stored.
                    UIDataManager.Instance.cardCollectConfig.Add(item.Name, item);
                }
                CheckDataInBag(false);
            }
                       );
        }
        else
        {

            CheckDataInBag(false);
        }

       
		
				
				
		// Set at once, before any server reply, so a later open with a non-empty cache does not
		// fetch again.
		renderList = true;
	}
	
	
	protected override void AddEvent ()
	{
		view.onClickBtn = OnClickBtn;
	}
	
	
	
	private void OnClickBtn (string btnName)
	{
		
		switch (btnName) {
		case "Btn_Close":
			Close ();
            break;
        
		}
		
	}
	
	
	private void CheckDataInBag (bool checkedBag = false)
	{
		// Cleared first, so one bag change triggers one re-mark.
		needCheckBag = false;
		if (checkedBag) {
           
			foreach (HeroConfig card in UIDataManager.Instance.Bag) {
				CardsQualityDataConfig qualityInfo = card.LvData;
				int quality = qualityInfo.Quality;
				if (quality % 2 == 1) {
					quality--;
				}
				if (UIDataManager.Instance.cardCollectConfig.ContainsKey (card.Name)) {
					// CardSeen 2 marks a card that is in the bag; bag cards missing from the
					// collection are ignored.
					UIDataManager.Instance.cardCollectConfig [card.Name].CardSeen = 2;
				}
			}
		}
		cardList.Clear ();
		cardList.AddRange (UIDataManager.Instance.cardCollectConfig.Values);

		view.currTab = curTab;
		view.dataChange = true;
		// Assigning dataSource makes the view filter and redraw the current tab straight away, and
		// dataChange forces ShowTab to redraw on the next show.
		view.dataSource = cardList;
	}
	
	
	private void Refresh ()
	{
		cardList.Clear ();
        view.currTab = curTab;
		
		cardList.AddRange (UIDataManager.Instance.cardCollectConfig.Values);
		
		view.dataChange = true;
		view.dataSource = cardList;
        // Cleared so the refresh happens once per request.
        needFresh = false;
	}

    /// <summary>
    /// Only updates the fight total; the card list returned by the same request is not used here.
    /// </summary>
    private void upRefrsh() 
    {
        
            Cmds1.GetCardCollection((data) =>
            {
                
                view.fightnum = data.TotalFightNum;
                view.fighting.text = view.fightnum.ToString();
                
            }
                       );

        
    }

}
