/*
 * Publishes the latest instance as SpecialBg.Instance and, in Start, looks up the Texture and
 * Texture2 children that SpecialSkill fades.
 */
using UnityEngine;
using DG.Tweening;
public class SpecialBg : MonoBehaviour
{
    public static SpecialBg Instance;
    public UITexture Bg;
    public UITexture Bg2;
    void Awake()
    {
        Instance = this;
    }


    void Start()
    {
        Bg = transform.FindChild("Texture").GetComponent<UITexture>();
        Bg2 = transform.FindChild("Texture2").GetComponent<UITexture>();
    }


}
