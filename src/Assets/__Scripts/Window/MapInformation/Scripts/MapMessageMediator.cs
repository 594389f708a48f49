/*
 * Opens the map message panel on the Third UI layer. When no stage clear record is cached, it
 * fetches one from the server behind a loading overlay before opening. Guide notifications set
 * NeedAddguild and attach the guide at once if the view exists; otherwise Init attaches it after
 * the view is built. The flag clears only when the current guide action matches one of three
 * steps.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using DG.Tweening;
using Holoville.HOTween;

public class MapMessageMediator : BaseMediator {
	
	public const string MEDIATOR_NAME = "MapMessageMediator";
	
	public static MapMessageMediator Instance;
	
	MapMessageView view;
	/// <summary>
	/// Set by each guide or stage-record notification; cleared only by a successful addNewGuild.
	/// </summary>
	private bool NeedAddguild = false;
	
	public MapMessageMediator():base(MEDIATOR_NAME)
    {
		Instance = this;
		_uiLayer = UIManager.Layer.Third;
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add(NotifyDef.OPEN_MAP_MESSAGE);
		list.Add(NotifyDef.ADD_BATTILE_GUILD);
		list.Add(NotifyDef.ADD_FIGHT_GUILD);
		list.Add(NotifyDef.ADD_EQUIMENT_GUILD);

		list.Add(NotifyDef.UPDATA_STAGERECORD_INFO);

		return list;
	}

	public override void HandleNotification (INotification notification)
	{
		switch (notification.Name) 
		{
			case NotifyDef.OPEN_MAP_MESSAGE:
			{
				// The record is fetched once and cached in UIDataManager; later opens skip the
				// request.
				if(UIDataManager.Instance.stageClearRecord == null)
				{
					UITool.ShowLoading(true,true,string.Empty);

					Cmds1.GetMapStarList((param) => {
						UITool.ShowLoading(false,true,string.Empty);
						
						UIDataManager.Instance.stageClearRecord = param;
						
						OpenView ();
					},null);
				}else{
					OpenView ();
				}
			}
			break;
			case NotifyDef.ADD_BATTILE_GUILD:
				NeedAddguild = true;
				if(view != null){
					addNewGuild();
				}
				break;
			case NotifyDef.ADD_FIGHT_GUILD:
				NeedAddguild = true;
				if(view != null){
					addNewGuild();
				}
				break;
			case NotifyDef.ADD_EQUIMENT_GUILD:
				NeedAddguild = true;
				if(view != null){
					addNewGuild();
				}
				break;
			case NotifyDef.UPDATA_STAGERECORD_INFO:
				// Sets the flag too, so a guide can still be attached on a later addNewGuild call.
				NeedAddguild = true;
				if(view != null){
					view.UpdataStageRecod();
				}
				break;
		}
	}

	protected override void Init ()
	{
		go = UITool.FindUIGameObject("MapMessage", UITool.PanelType.Center);

		baseView = view = new MapMessageView(go);
		
		base.Init ();

		// Applies a guide request that arrived while the panel was closed.
		if(NeedAddguild){
			addNewGuild();
		}
	}

	protected override void AddEvent ()
	{
		view.onClickBtn = OnClickBtn;
	}

	private void OnClickBtn(string btnName)
	{
		switch(btnName)
		{
			case "Btn_Close":
				// Closing clears MoveToLastChapter before the panel closes. "Enter" has an empty
				// case and does nothing.
				UIDataManager.Instance.MoveToLastChapter = false;
				Close();
			break;
			case "Enter":
			break;
		}
	}
	
	private void addNewGuild(){
		// Attaches the guide at a fixed offset only for these three guide actions; for any other
		// action the flag stays set and a later call tries again.
		if(NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step3 ||
			NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EQUIMENT_STEP8 || 
			NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Fighting3) 
		{
			NeedAddguild = false;
			NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(413f, -528f, 0f), 1, 1.5f, 0, "");
		}
	}
}
