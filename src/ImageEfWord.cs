/*
 * Shows a skill-name image chosen by id. Awake caches the GameObject, Start builds a fixed width
 * and height table, and Setup loads the texture, sizes it from that table or from the texture
 * itself, scales it and shows it. Clear hides it again. A Setup call made before Start has run
 * sees the empty initial table, so every id then falls back to MakePixelPerfect.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageEfWord : MonoBehaviour
{
    public UITexture WorldTexture;
    public Transform WorldTransform;
    public GameObject GameObject;
    /// <summary>
    /// Maps the same id string that Setup receives to the widget size to use. MakeData replaces the
    /// whole dictionary in Start.
    /// </summary>
    public Dictionary<string, ImageInfo> ImageInfos = new Dictionary<string, ImageInfo>();
    /// <summary>
    /// One fixed pixel size; width and height are applied to the UITexture as they are.
    /// </summary>
    public class ImageInfo
    {
        public int width;
        public int height;
        public ImageInfo(int w,int h)
        {
            width = w;
            height = h;
        }
    }

    void Start()
    {
        MakeData(); 
    }

    /// <summary>
    /// Caches gameObject in the field that Setup and Clear use to toggle visibility.
    /// </summary>
    void Awake()
    {
        GameObject = gameObject;
    }

    /// <summary>
    /// The id is used both in the resource path and as the key into ImageInfos, so both must use
    /// the same spelling.
    /// </summary>
    public void Setup(string id)
    {
        // The id is appended right after W, so id 10501 loads SkillNames/W10501.
        string path = "SkillNames/W" + id;
        Texture tx = Resources.Load(path, typeof(Texture)) as Texture;
        // A missing asset is retried under SkillNamesTest. If both loads fail, mainTexture is set
        // to null and the widget still shows.
        if (tx == null)
        {
            tx = Resources.Load("SkillNamesTest/W" + id, typeof(Texture)) as Texture;
        }
        WorldTexture.mainTexture = tx;
        // A listed id gets its table size whatever the loaded texture's real size is.
        if (ImageInfos.ContainsKey(id))
        {
            var imageinfo = ImageInfos[id];
            WorldTexture.width = imageinfo.width;
            WorldTexture.height = imageinfo.height;
        }else
        {
            // An unlisted id has its widget sized to the texture's own size.
            WorldTexture.MakePixelPerfect();
        }
        // Scale is set back to 2.5 on x and y on every call, so any scale change made between
        // calls is overwritten.
        WorldTransform.localScale = new Vector3(2.5f,2.5f,1);
        GameObject.SetActive(true);
    }

    public void Clear()
    {
        GameObject.SetActive(false);
    }

    /// <summary>
    /// Fills a new dictionary and assigns it at the end, replacing the field's empty initial
    /// instance in a single step.
    /// </summary>
    private void MakeData()
    {
        ImageEfWord t = this;
        // Dictionary.Add throws on a repeated key, so each new entry needs an id that is not
        // already listed.
        Dictionary<string, ImageInfo> dic = new Dictionary<string, ImageInfo>();
        // Most widths are 426, and a few ids use 505, 434 or 343; heights vary from image to
        // image.
        dic.Add("10501", new ImageInfo(426, 84));
        dic.Add("10502", new ImageInfo(426, 83));
        dic.Add("10503", new ImageInfo(426, 83));
        dic.Add("10504", new ImageInfo(426, 86));
        dic.Add("10505", new ImageInfo(426, 86));
        dic.Add("10506", new ImageInfo(426, 89));
        dic.Add("10507", new ImageInfo(426, 88));
        dic.Add("10508", new ImageInfo(426, 84));
        dic.Add("10509", new ImageInfo(426, 90));
        dic.Add("10510", new ImageInfo(426, 93));
        dic.Add("10511", new ImageInfo(505, 91));
        dic.Add("10512", new ImageInfo(426, 92));
        dic.Add("10513", new ImageInfo(426, 86));
        dic.Add("10514", new ImageInfo(426, 89));
        dic.Add("10515", new ImageInfo(426, 83));
        dic.Add("10516", new ImageInfo(426, 84));
        dic.Add("10517", new ImageInfo(426, 95));
        dic.Add("10518", new ImageInfo(426, 84));
        dic.Add("10319", new ImageInfo(343, 119));
        dic.Add("10320", new ImageInfo(426, 92));
        dic.Add("10321", new ImageInfo(426, 86));
        dic.Add("10322", new ImageInfo(505, 94));
        dic.Add("10323", new ImageInfo(426, 91));
        dic.Add("10324", new ImageInfo(505, 90));

        // Second block of ids, which all start with 2.
        dic.Add("20501", new ImageInfo(426, 83));
        dic.Add("20502", new ImageInfo(426, 89));
        dic.Add("20503", new ImageInfo(426, 92));
        dic.Add("20504", new ImageInfo(426, 98));
        dic.Add("20505", new ImageInfo(426, 95));
        dic.Add("20506", new ImageInfo(426, 101));
        dic.Add("20507", new ImageInfo(426, 92));
        dic.Add("20508", new ImageInfo(426, 102));
        dic.Add("20509", new ImageInfo(426, 94));
        dic.Add("20510", new ImageInfo(505, 94));
        dic.Add("20511", new ImageInfo(426, 94));
        dic.Add("20512", new ImageInfo(426, 88));
        dic.Add("20513", new ImageInfo(505, 84));
        dic.Add("20514", new ImageInfo(426, 86));
        dic.Add("20515", new ImageInfo(426, 94));
        dic.Add("20516", new ImageInfo(426, 103));
        dic.Add("20517", new ImageInfo(505, 86));
        dic.Add("20518", new ImageInfo(505, 92));
        dic.Add("20319", new ImageInfo(426, 84));
        dic.Add("20320", new ImageInfo(426, 88));
        dic.Add("20321", new ImageInfo(434, 116));
        dic.Add("20322", new ImageInfo(426, 84));
        dic.Add("20323", new ImageInfo(426, 94));
        dic.Add("20324", new ImageInfo(426, 85));

        // Third block of ids, which all start with 3.
        dic.Add("30501", new ImageInfo(426, 96));
        dic.Add("30502", new ImageInfo(426, 86));
        dic.Add("30503", new ImageInfo(426, 87));
        dic.Add("30504", new ImageInfo(426, 88));
        dic.Add("30505", new ImageInfo(426, 83));
        dic.Add("30506", new ImageInfo(426, 93));
        dic.Add("30507", new ImageInfo(426, 83));
        dic.Add("30508", new ImageInfo(426, 97));
        dic.Add("30509", new ImageInfo(426, 106));
        dic.Add("30510", new ImageInfo(426, 100));
        dic.Add("30511", new ImageInfo(426, 83));
        dic.Add("30512", new ImageInfo(426, 92));
        dic.Add("30513", new ImageInfo(426, 93));
        dic.Add("30514", new ImageInfo(426, 88));
        dic.Add("30515", new ImageInfo(426, 94));
        dic.Add("30516", new ImageInfo(426, 100));
        dic.Add("30517", new ImageInfo(426, 94));
        dic.Add("30518", new ImageInfo(426, 88));
        dic.Add("30319", new ImageInfo(426, 98));
        dic.Add("30320", new ImageInfo(426, 89));
        dic.Add("30321", new ImageInfo(426, 91));
        dic.Add("30322", new ImageInfo(426, 98));
        dic.Add("30323", new ImageInfo(426, 83));
        dic.Add("30324", new ImageInfo(343, 91));


        // Fourth block of ids, which all start with 4; a further run of ids starting with 401
        // follows it.
        dic.Add("40501", new ImageInfo(426, 90));
        dic.Add("40502", new ImageInfo(426, 84));
        dic.Add("40503", new ImageInfo(426, 97));
        dic.Add("40504", new ImageInfo(426, 90));
        dic.Add("40505", new ImageInfo(343, 97));
        dic.Add("40506", new ImageInfo(505, 68));
        dic.Add("40507", new ImageInfo(426, 87));
        dic.Add("40508", new ImageInfo(426, 95));
        dic.Add("40509", new ImageInfo(505, 72));
        dic.Add("40510", new ImageInfo(426, 85));
        dic.Add("40511", new ImageInfo(426, 95));
        dic.Add("40512", new ImageInfo(426, 94));
        dic.Add("40513", new ImageInfo(426, 88));
        dic.Add("40514", new ImageInfo(505, 75));
        dic.Add("40515", new ImageInfo(505, 150));
        dic.Add("40516", new ImageInfo(426, 74));
        dic.Add("40517", new ImageInfo(426, 90));
        dic.Add("40518", new ImageInfo(426, 89));
        dic.Add("40319", new ImageInfo(426, 93));
        dic.Add("40320", new ImageInfo(426, 93));
        dic.Add("40321", new ImageInfo(426, 90));
        dic.Add("40322", new ImageInfo(426, 83));
        dic.Add("40323", new ImageInfo(426, 94));
        dic.Add("40324", new ImageInfo(426, 93));

        dic.Add("40125", new ImageInfo(426, 86));
        dic.Add("40126", new ImageInfo(426, 86));
        dic.Add("40127", new ImageInfo(426, 93));
        dic.Add("40128", new ImageInfo(426, 101));
        dic.Add("40129", new ImageInfo(426, 102));
        dic.Add("40130", new ImageInfo(426, 96));
        dic.Add("40131", new ImageInfo(426, 97));
        dic.Add("40132", new ImageInfo(426, 96));
        dic.Add("40133", new ImageInfo(426, 93));
        // Because t refers to this object, this sets the instance field that Setup reads.
        t.ImageInfos = dic;
    }
}
