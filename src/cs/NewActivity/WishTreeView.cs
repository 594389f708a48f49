/*
 * Shows the wish tree panel and claims its reward. On first show it fetches WishConfig, shows its
 * rewards and lights as many points and words as the config's _id parsed as an integer. The button
 * calls GetWishReward, and its callback adds the reward, updates the red-dot sprite and fetches
 * the config again to redraw.
 */
using UnityEngine;
using System.Collections.Generic;
public class WishTreeView : BaseView {
	public StringDelegate onClickBtn;
	
	//构造函数
	public WishTreeView (GameObject go) : base(go)
	{
	}
	
	protected override void InitStatic ()
	{
		rewardView =new RewardSlotView(mTrans.Find("Sprite/Sprite/SpriteBg/Rewards").gameObject);
		GetBtn=mTrans.Find("Sprite/Sprite/SpriteBg/Buttonbg").gameObject;
		points = new List<UISprite> ();
		words = new List<UISprite> ();
		// Four points and words start hidden; ShowWishConfig lights indexes below the parsed _id,
		// so that value is expected to be between 0 and 4.
		for (int i=0; i<4; i++) {
			points.Add (mTrans.Find ("Sprite/Sprite/SpriteBg/Points/Point"+i).GetComponent<UISprite> ());
			points[i].alpha=0;
			words.Add (mTrans.Find ("Sprite/Sprite/SpriteBg/Words/word"+i+"/Sprite").GetComponent<UISprite> ());
			words[i].alpha=0;
		}
	}
	protected override void AddEvent ()
	{
		base.AddEvent ();
		MouseClickEvent.Get(GetBtn).onClick=ClickHander;
	}
	private void ClickHander(GameObject source)
	{
		if (data != null) {
			UITool.ShowLoading(true,true, string.Empty);
			Cmds1.GetWishReward (data._id,
				(RewardConfig _data) => {
					UIDataManager.Instance.AddRewardData(_data,false, true);
					UITool.ShowLoading(false, true, string.Empty);
					UITool.ShowFloatMsg("领取成功", 2f);
					//更新新的图标统计
					if(MainSceneManager.HasNews[37])
					{
						NewActivityMediator.Instance.view.sprite_redXuYuan.SetActive(true);
					}
					else
					{
						NewActivityMediator.Instance.view.sprite_redXuYuan.SetActive(false);
					}
					ShowWishConfig();	
				},
				null
				);
		}
	}
	public override void Show(bool isShow)
	{
		base.Show(isShow);
		// Fetches only while no config is held; later refreshes come from the claim callback.
		if(isShow && data == null)
		{
			ShowWishConfig();
		}
	}
	private void ShowWishConfig()
	{
		
		
		
		Cmds1.GetWishConfig((WishConfig _data) =>
		                    {
			
			data = _data; 
			
			
			rewardView.SetVO(_data.Rewards);
			
			
			// Nothing resets alpha to 0 on a refresh, so lit points and words only ever increase.
			for (int i =0,MAX_INDEX=int.Parse(data._id); i< MAX_INDEX; i++)
			{
				points[i].alpha=1;
				words[i].alpha=1;
				
				
			}  
		},
		                    null
		                    );			
		
		
	}
	
	private RewardSlotView rewardView = null;
	private List<UISprite> points;
	private WishConfig data;
	private List<UISprite> words;
	public   GameObject GetBtn;
}
