/*
 * Shows one shop entry's price. On Start it finds its child widgets by name, hides the sell-off
 * button, then shows one currency icon with its amount. Prices come from ItemCost, which has to
 * run before Start, because SetCost is called only there.
 */
using UnityEngine;
 
public class Shop_Item : MonoBehaviour {
	public int Cost_Gold;
	public int Cost_Tong;
	public int Cost_Lilian;
	public int Cost_Win;
	
	private int Pic_ID;
	
	private GameObject Selloff_Btn;
	private GameObject BuyItem_Btn;
	
	private UILabel Cost_num;
	
	private UISprite Cost_pic;
	
	void Start () {
		//初始化UI
		foreach(Transform child in gameObject.transform){
			if(child.gameObject.name == "Cost_num"){
				Cost_num = child.gameObject.GetComponent<UILabel>();
			}else if(child.gameObject.name == "Item_buy_btn"){
				BuyItem_Btn = child.gameObject;
			}else if(child.gameObject.name == "Item_selloff_btn"){
				Selloff_Btn = child.gameObject;
			}else if(child.gameObject.name == "Cost"){
				Cost_pic = child.gameObject.GetComponent<UISprite>();
			}
			
		}
		if(Selloff_Btn != null){
			Selloff_Btn.SetActive(false);
		}
		
		SetCost();
	}
	
	//设置价格
	public void ItemCost(int a,int b,int c,int d){
		Cost_Tong = a;
		Cost_Gold = b;
		Cost_Lilian = c;
		Cost_Win = d;
	}
	public void ItemID(int a){
		Pic_ID = a;
	}
	
	//设置价格文本和图片
	void SetCost(){
		// The checks run in a fixed order, and a later nonzero price overwrites an earlier one.
		// For example, Tong 50 with Gold 10 leaves the "gold" sprite showing "10". If all prices
		// are zero, the label and sprite keep their prefab values.
		if(Cost_Tong != 0){
			Debug.Log(1);
			Cost_pic.spriteName = "coin";
			Cost_num.text = Cost_Tong.ToString() ;
		}
		if(Cost_Gold != 0){
			Debug.Log(2);
			Cost_pic.spriteName = "gold";
			Cost_num.text = Cost_Gold.ToString() ;
		}
		if(Cost_Lilian != 0){
			Debug.Log(3);
			Cost_pic.spriteName = "lilian";
			Cost_num.text = Cost_Lilian.ToString() ;
		}
		if(Cost_Win != 0){
			Debug.Log(4);
			Cost_pic.spriteName = "yingxiongziliao_gongji";
			Cost_num.text = Cost_Win.ToString() ;
		}
	}
	
	//购买回调函数
	public void Buyitem(){
	}
	
	//购买成功
	void BuyItemOK(){
		Selloff_Btn.SetActive(true);
		if(BuyItem_Btn != null){
			BuyItem_Btn.SetActive(false);
		}
	}
	
	//购买失败
	void BuyItemFiled(){
		
	}
}
