using System.Collections;
using UnityEngine;

/// <summary>
/// Evolution show of the JinHua effect: the card before evolving, then the evolved card;
/// the close button then hides the effect.
/// </summary>
public class EvolveManager : MonoBehaviour
{
    public CardMsLoad OldCard;
    public CardMsLoad NewCard;
    public GameObject CloseButton;
    const float ShowTime = 1f;

    public void Reset()
    {
        StopAllCoroutines();
        OldCard.gameObject.SetActive(true);
        NewCard.gameObject.SetActive(false);
        CloseButton.SetActive(false);
    }

    public void Setup(HeroConfig oldData, HeroConfig newData)
    {
        OldCard.Setup(oldData, false, true);
        NewCard.Setup(newData, false, true);
    }

    public void StarGo()
    {
        StartCoroutine(Go());
    }

    IEnumerator Go()
    {
        yield return new WaitForSeconds(ShowTime);
        OldCard.gameObject.SetActive(false);
        NewCard.gameObject.SetActive(true);
        yield return new WaitForSeconds(ShowTime);
        CloseButton.SetActive(true);
        UIEventListener.Get(CloseButton).onClick = Close;
    }

    void Close(GameObject go)
    {
        UITool.jinHua.gameObject.SetActive(false);
    }
}
