/*
 * Shows one of three tooltip panels near a target object, placed on a 1280×720 reference screen.
 * initView must run first to bind the Tips root and build the card, normal and equipment panels.
 * updateTips picks a panel by the runtime type of vo, fills it and reads its size. reSizePosition
 * then turns the target's screen position into a local position, which checkDistance clamps unless
 * an offset is given.
 */
using UnityEngine;

public class TipsView {
    /// <summary>
    /// Reference resolution to which the real screen coordinates are scaled before a tooltip is
    /// placed.
    /// </summary>
    const float ScreenWidth = 1280f;
    const float ScreenHeight = 720f;
    CardItemTipsView CcardItemTipsView;
    NormalTipView normalTipView;
    EquipItemTipsView equipItemTipsView;

    GameObject mGo;
    GameObject displayObj;
    BaseView curShowView;
    float moveX = 0;
    float moveY = 0;
    float tipHeight;
    float tipWidth;
    Vector3 distanceVerce3;

    public TipsView()
    { 
    }

    public void initView()
    {
        mGo = UITool.FindUIGameObject("Tips", UITool.PanelType.Center);
        CcardItemTipsView = new CardItemTipsView(mGo.transform.Find("CarItemTips").gameObject);
        normalTipView = new NormalTipView(mGo.transform.Find("NormalTips").gameObject);
        equipItemTipsView = new EquipItemTipsView(mGo.transform.Find("EquipItemTips").gameObject);
    }

    public void showTips(object vo, GameObject display, Vector3 postion)
    {
        updateTips(vo, display,postion,true);
        NGUITools.SetActive(mGo, true);
    }
   
    /// <summary>
    /// With isShowTip false, the chosen panel is refilled and moved but not shown, which refreshes
    /// a tooltip that is already open.
    /// </summary>
    public void updateTips(object vo, GameObject display, Vector3 postion, bool isShowTip = false)
    {
        distanceVerce3 = postion;
        displayObj = display;
        if (vo is HeroConfig || vo is FragmentConfig || vo is ZhuLingStoneConfig || vo is CardsConfig)
        {
            curShowView =  CcardItemTipsView;
            if (isShowTip)
            {
                CcardItemTipsView.Show(true);
            }
            
            if (vo is HeroConfig)
            {
                CcardItemTipsView.SetVO((HeroConfig)vo);
            }
            else if (vo is CardsConfig)
            {
                CcardItemTipsView.SetVO((CardsConfig)vo);
            }
            else if (vo is FragmentConfig)
            {
                CcardItemTipsView.SetVO((FragmentConfig)vo);
            }
            else if (vo is ZhuLingStoneConfig)
            {
                CcardItemTipsView.SetVO((ZhuLingStoneConfig)vo);
            }

            tipHeight = CcardItemTipsView.getHeight();
            tipWidth = CcardItemTipsView.getWidth();
            moveY = tipHeight;
        }
        else if (vo is EquipmentConfig)
        {
            curShowView = equipItemTipsView;
            if (isShowTip)
            {
                curShowView.Show(true);
            }
            
            equipItemTipsView.SetVO((EquipmentConfig)vo);
            tipHeight = equipItemTipsView.getHeight();
            tipWidth = equipItemTipsView.getWidth();
            moveY = tipHeight;
        }
        else
        {
            curShowView = normalTipView;
            // Any other vo is cast to string, so an object that is not a string throws
            // InvalidCastException.
            normalTipView.content = (string)vo;
            if (isShowTip)
            {
                normalTipView.Show(true);
            }

            tipWidth = normalTipView.getWidth();
            tipHeight = normalTipView.getHeight();
            // This works out to 100, so plain text tips are offset by a fixed 100 instead of by
            // their own height.
            moveY = tipHeight - (tipHeight - 100);
        }

        moveX = tipWidth;
        reSizePosition();
    }

    private void reSizePosition()
    {
        
        // BoxWidth takes the collider's y size and BoxHeigth its x size. moveY adds the first, and
        // moveX becomes half of the tip width minus the second: a 300-wide tip and a collider x of
        // 100 give 100.
        float BoxWidth = displayObj.GetComponent<BoxCollider>().size.y;
        float BoxHeigth = displayObj.GetComponent<BoxCollider>().size.x;
        moveY += BoxWidth;
        moveX = (moveX - BoxHeigth) / 2;
        Camera cameraFromLayer = NGUITools.FindCameraForLayer(displayObj.layer);
        // The camera rendering the target's layer gives its pixel position, which is then scaled
        // to the reference size: on a 1920-wide screen, x 960 becomes 640, and minus moveX 100
        // gives 540.
        Vector3 viewportVerce3 = cameraFromLayer.WorldToScreenPoint(displayObj.transform.position);

        Vector3 screenvarvce3 = new Vector3(viewportVerce3.x * (ScreenWidth / Screen.width) - moveX,
            viewportVerce3.y * (ScreenHeight / Screen.height) - moveY, 0);

        Vector3 tvarvce3 = new Vector3(screenvarvce3.x + distanceVerce3.x, screenvarvce3.y + distanceVerce3.y, 0);
        // When both offset components are nonzero, or x exceeds the reference width, the position
        // is used as is; otherwise checkDistance clamps it.
        if ((distanceVerce3.x!=0 && distanceVerce3.y!=0) || distanceVerce3.x > ScreenWidth)
        {
            curShowView.cachedGO.transform.localPosition = tvarvce3;
        }
        else
        {
            curShowView.cachedGO.transform.localPosition = checkDistance(tvarvce3);
        }

     
    }

    private Vector3 checkDistance(Vector3 parame)
    {
        Vector3 ilve3 = parame;
        float BoxWidth = displayObj.GetComponent<BoxCollider>().size.y;
        float BoxHeigth = displayObj.GetComponent<BoxCollider>().size.x;
        float i = ScreenWidth / Screen.width;
        float j = ScreenHeight / Screen.height;
        // x is kept between 0 and ScreenWidth minus tipWidth. If y is below 0, it becomes
        // tipHeight plus the collider's y size; if it is too high, it moves down by that same sum.
        if (ilve3.x < 0)
        {
            ilve3.x = 0;
        }

        if (ilve3.x + tipWidth > ScreenWidth)
        {
            ilve3.x = ScreenWidth - tipWidth;
        }

        if (ilve3.y < 0)
        {
            ilve3.y = tipHeight + BoxWidth;
        }

        if (ilve3.y > ScreenHeight - tipHeight)
        {
            ilve3.y = ilve3.y - tipHeight - BoxWidth;
        }

        return ilve3;
    }


    public void CloseTips()
    {
        // Needs an earlier showTips or updateTips call; before that, curShowView is null and this
        // throws.
        curShowView.Show(false);
    }
}
