/*
 * A single face-down card that flips to show a hero and can slide out to a viewing spot. Setup
 * fills the front face from a HeroConfig. StartRot then runs two chained 0.2 s LeanTween
 * rotations: RotHaft swaps the faces at the halfway point, and RotFinish adds a highlight effect
 * to high-quality hero cards. The view moves also chain by method name through LeanTween's
 * onComplete. Clear, which also runs on disable, destroys the effect and returns the card to its
 * face-down start pose.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 卡牌基本物体
/// </summary>
public class CardAnimaControl : MonoBehaviour
{
    /// <summary>
    /// When nonzero, Setup replaces the front message text; for the Frame type the text also shows
    /// this count.
    /// </summary>
    public int amount;
    public LianChou.MyHero.CardType CardType = LianChou.MyHero.CardType.Card;          //卡牌类型
    public GameObject Front;                        //正面
    public GameObject Back;                         //反面
    public bool State;                              //检查抽卡状态(看是否点击)
    public static List<CardAnimaControl> CardList = new List<CardAnimaControl>();       //此次抽卡 掉落的服务器上传的物品信息
    int _myDepth;
    float _cellWidth;
    UIPanel _myUIPanel;
    /// <summary>
    /// Set in StartRot to the start position moved one cell width left. With x 300 and cellWidth
    /// 120 it is 180; ViewOffStep1 later returns to 180 + 120 = 300.
    /// </summary>
    Vector3 _drawOutPoint = new Vector3();

    GameObject _cam;
    public HeroConfig Config;
    public GameObject InstanceEf;

    /// <summary>
    /// The setter writes straight to the UIPanel cached in OnEnable, so set it only after the
    /// object has been enabled.
    /// </summary>
    public int MyDepth
    {
        get
        {
            return _myDepth;
        }
        set
        {
            _myDepth = value;
            _myUIPanel.depth = _myDepth;
        }
    }




    public void ReSet()
    {
        Front.SetActive(false);
    }

    /// <summary>
    /// CardMsLoad.Setup fills the front face first. The text override runs only when amount is
    /// nonzero: Card shows the English name, and Frame with amount 3 shows the name followed by
    /// "碎片x3". Any other type keeps the text from CardMsLoad.
    /// </summary>
    public void Setup(HeroConfig heroConfig, bool bSuipian)
    {
        Config = heroConfig;
        if (Front.GetComponent<CardMsLoad>() != null)
        {
            Front.GetComponent<CardMsLoad>().Setup(heroConfig, bSuipian, true);
            if(amount!=0){
	            switch (CardType)
	            {
	                case LianChou.MyHero.CardType.Card:
	                    Front.GetComponent<CardMsLoad>()._Message.text = heroConfig.EnglishName.ToString();
	                    break;
	                case LianChou.MyHero.CardType.Frame:
	                    Front.GetComponent<CardMsLoad>()._Message.text = heroConfig.EnglishName + "碎片x" + amount;                    
	                    break;
	            }
        	}
        }
    }

    /// <summary>
    /// Runs again on every enable, so the panel reference follows the current component.
    /// </summary>
    void OnEnable()
    {
        _myUIPanel = GetComponent<UIPanel>();
    }

    /// <summary>
    /// A disabled card goes back to its face-down start state and loses any effect instance.
    /// </summary>
    void OnDisable()
    {
        Clear();
    }

    /// <summary>
    /// 一轮结束后重置
    /// </summary>
    public void Clear()
    {
        if (InstanceEf != null)
            Destroy(InstanceEf);

        transform.localPosition = Vector3.zero;
        // 179 degrees on Y turns the card away so the back shows; StartRot's rotations start from
        // this pose.
        transform.localEulerAngles = new Vector3(0, 179, 0);
        if(Back!=null)
        	Back.SetActive(true);
        if (null != Back)
            Back.transform.localPosition = Vector3.zero;
		if(Front!=null)
		if (Front.activeSelf != false)
            Front.SetActive(false);

    }

    /// <summary>
    /// 开始翻牌
    /// </summary>
    public void StartRot(float cellWidth, GameObject cameRa)
    {
        // The cell width and camera are kept for the later view-move steps, which read them.
        _cellWidth = cellWidth;
        _cam = cameRa;
        _drawOutPoint = new Vector3(transform.localPosition.x - _cellWidth, transform.localPosition.y, transform.localPosition.z);
        Front.SetActive(false);
        Back.SetActive(true);
        // At 90 degrees the card is edge-on, so the face swap in RotHaft is not seen. RotHaft is
        // called by name, so renaming it breaks the flip.
        LeanTween.rotateLocal(gameObject, new Vector3(0, 90f, 0), 0.2f, new object[] { "ease", LeanTweenType.linear, "onCompleteTarget", gameObject, "onComplete", "RotHaft" });
    }

    /// <summary>
    /// 翻牌一半
    /// </summary>
    void RotHaft()
    {
        Front.GetComponent<CardMsLoad>()._Message.gameObject.SetActive(true);
        Front.SetActive(true);
        Back.SetActive(false);
        // The second half turns the card on to about 1 degree, front facing, and then calls
        // RotFinish by name.
        LeanTween.rotate(gameObject, new Vector3(0, 1f, 0), 0.2f, new object[] { "ease", LeanTweenType.linear, "onCompleteTarget", gameObject, "onComplete", "RotFinish" });
    }

    /// <summary>
    /// 翻好 检查是S卡，添加金光特效
    /// </summary>
    void RotFinish()
    {
        //是S卡               
		if(Config.MaxQuality>=8 && CardType == LianChou.MyHero.CardType.Card)
	            InstanceEf = CreatEf();
    }

    /// <summary>
    /// Only RotFinish calls this, and only for the Card type with MaxQuality 8 or more. A card with
    /// MaxQuality 7, or any Frame, gets no effect.
    /// </summary>
    GameObject CreatEf()
    {
        // Copies a shared prefab and parents it to the card at 0.92 scale. The returned object is
        // stored in InstanceEf so that Clear can destroy it.
        GameObject instanceEf = Instantiate(LianChou.Instance.PreEf) as GameObject;
        instanceEf.transform.parent = this.transform;
        instanceEf.transform.localPosition = Vector3.zero;
        instanceEf.transform.localScale = new Vector3(0.92f, 0.92f, 0.92f);
        instanceEf.SetActive(true);
        return instanceEf;
    }

    /// <summary>
    /// 关闭翻牌，翻牌与查看，是用常规编辑器 Animation去翻牌，但是代码获取组件AddEventDelegate调用方法
    /// </summary>
    public void MyOnClick() { }

    /// <summary>
    /// 移动查看
    /// </summary>
    void ViewOn()
    {
        // Slides out to the draw-out X over 0.5 s, then runs ViewOnStep1 by name.
        LeanTween.moveLocalX(gameObject, _drawOutPoint.x, 0.5f, new object[] { "ease", LeanTweenType.easeInOutQuint, "onCompleteTarget", gameObject, "onComplete", "ViewOnStep1" });
    }

    void ViewOnStep1()
    {
        // Sets the panel directly instead of using MyDepth, so _myDepth keeps the old value for
        // ViewOffStep1 to restore.
        _myUIPanel.depth = 20;

        // Needs the camera given to StartRot and its child named "_CardView"; the card moves to
        // that child's world position.
        Vector3 viewPos = _cam.transform.FindChild("_CardView").transform.position;

        LeanTween.move(gameObject, viewPos, 0.3f, new object[] { "ease", LeanTweenType.linear, "onCompleteTarget", gameObject, "onComplete", "ViewOnFinish" });
    }

    void ViewOffStep1()
    {
        // Puts the stored depth back on the panel after ViewOnStep1 raised it to 20.
        MyDepth = _myDepth;
        LeanTween.moveLocalX(gameObject, _drawOutPoint.x + _cellWidth, 0.2f, new object[] { "ease", LeanTweenType.easeInOutQuint, "onCompleteTarget", gameObject, "onComplete", "ViewOffFinish" });
    }
}
