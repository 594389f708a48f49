/*
 * Shop item cell. On Awake it grabs the three labels of the shared tips panel tagged "Showtips"
 * and the scene's Shopmanager, then draws its own cost. SetInfo copies this item's number, name
 * and cost into the shared panel, and SetItemCost forwards the cost and currency kind to
 * Shopmanager.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour
{
    public int ImageNum;
    public string ImageName;
    public int ImageCost;
    public int CostKind;

    public UISprite CostKindSprite;
    public UILabel CostLabel;

    UILabel ImageNumLabel;
    UILabel ImageNameLabel;
    UILabel ImageCostLabel;

    Shopmanager Shopmanager;
    void Awake()
    {

        // Awake expects an object tagged "Showtips" that carries a Showtips component, and an
        // object named "Shopmanager". Without them the chained GetComponent call throws
        // NullReferenceException.
        ImageNumLabel = GameObject.FindGameObjectWithTag("Showtips").GetComponent<Showtips>().ImagenumLabel;
        ImageNameLabel = GameObject.FindGameObjectWithTag("Showtips").GetComponent<Showtips>().ImagenameLabel;
        ImageCostLabel = GameObject.FindGameObjectWithTag("Showtips").GetComponent<Showtips>().ImagecostLabel;
        Shopmanager = GameObject.Find("Shopmanager").GetComponent<Shopmanager>();

        ShowItemCost(CostKind, ImageCost);
    }
    void ShowItemCost(int costkind, int cost)
    {
        // Kind 1 shows the coin sprite and kind 2 the gold sprite. Every other kind keeps the
        // sprite the prefab already has, but the amount is still written.
        switch (costkind)
        {
            case 1:
                CostKindSprite.spriteName = "coin";
                break;
            case 2:
                CostKindSprite.spriteName = "gold";
                break;
            case 3:
                break;
            case 4:
                break;
            default:
                break;
        }
        CostLabel.text = cost.ToString();
    }

    public void SetInfo()
    {
        if (ImageNumLabel != null)
        {
            ImageNumLabel.text = ImageNum.ToString();
        }
        if (ImageNameLabel != null)
        {
            ImageNameLabel.text = ImageName;
        }
        if (ImageCostLabel != null)
        {
            ImageCostLabel.text = ImageCost.ToString();
        }
    }

    public void SetItemCost()
    {
        if (Shopmanager != null)
        {
            Shopmanager.SetItemCost(ImageCost, CostKind);
        }
    }
}
