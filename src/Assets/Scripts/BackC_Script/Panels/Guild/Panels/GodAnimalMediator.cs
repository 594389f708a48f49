/*
 * Opens and closes the GodAnimal view on two notifications. OPEN stores the requested tab,
 * defaulting to Detail, and pushes it into the view if one exists before OpenView. Init copies the
 * stored tab into a newly built view, so the first request's tab also applies. The view's close
 * button routes back here to Close.
 */
using System.Collections.Generic;


public class GodAnimalMediator : BaseMediator
{
	public const string MEDIATOR_NAME = "GodAnimalMediator";
	
	public static GodAnimalMediator Instance;
	
	private GodAnimalView view;
	
	private bool isLoading;
	
private GodAnimalView.Tab currTab;
	
	public GodAnimalMediator()
		: base("GodAnimalMediator")
	{
		Instance = this;
		_uiLayer = UIManager.Layer.Second;
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> notiList = new List<string>();
		notiList.Add("OPEN_GODANIMAL_VIEW");
		notiList.Add("CLOSE_GODANIMAL_VIEW");
		return notiList;
	}
	
	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
	{
		switch (notification.Name)
		{
			case "OPEN_GODANIMAL_VIEW":
				// A non-null body must be a GodAnimalView.Tab, or the cast throws.
				currTab = notification.Body == null ? GodAnimalView.Tab.Detail : ((GodAnimalView.Tab)notification.Body);
				if (view != null)
				{
					view.currTab = currTab;
				}
				OpenView();
				break;
			case "CLOSE_GODANIMAL_VIEW":
				CloseView();
				break;
		}
	}
	
	protected override void Init()
	{
		go = UITool.FindUIGameObject("GodAnimal", UITool.PanelType.Center);
		baseView = view = new GodAnimalView(go);
		view.currTab = currTab;
		
		recordLast = false;
		base.Init();
	}
	
	private void Getdata()
	{
	}
	
	protected override void AddEvent()
	{
		view.onClickBtn = OnClickBtn;
	}
	
	private void OnClickBtn(string btnName)
	{
		switch (btnName)
		{ 
			// Only the close button's name is acted on.
			case "Btn_Close": 
				Close();
				break; 
		}
	}
}
