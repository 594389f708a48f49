/*
 * Fits a scene panel to the screen and picks its two background sprites from an atlas. Awake
 * optionally scales the panel and fixes its render queue to start at 2000. Setup must run after
 * UiAtlas is assigned, because it fetches the child sprites Main1 and Main2 and names them from
 * the atlas name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScenesManager : MonoBehaviour
{
    public bool Fix = false;
    public UIAtlas UiAtlas;

    public List<UISprite> UiSprites = new List<UISprite>();

    void Awake()
    {
        if (Fix)
        {
            // Compares the screen's aspect ratio with 1280x720. Example: 1920x1080 gives 1.0,
            // while 2340x1080 gives about 1.22.
            float scale = (float)Screen.width / Screen.height * 720f / 1280;
            transform.localScale = transform.localScale * scale;
        }
        UIPanel myPanel = GetComponent<UIPanel>();
        myPanel.renderQueue = UIPanel.RenderQueue.StartAt;
        myPanel.startingRenderQueue = 2000;

    }

    public void Setup()
    {
        UiSprites.Clear();
        UiSprites.Add(transform.FindChild("Main1").GetComponent<UISprite>());
        UiSprites.Add(transform.FindChild("Main2").GetComponent<UISprite>());

        SetSprite();
    }

    void SetSprite()
    {
        UiSprites[0].atlas = UiAtlas;
        UiSprites[1].atlas = UiAtlas;
        string s = UiAtlas.name;
        // The last character of the atlas name selects the A/B pair when it is "1" and the C/D
        // pair otherwise. The prefix drops the last two characters, so "Forest_1" gives "ForestA"
        // and "ForestB".
        string c = s.Substring(s.Length -1);
        string n = s.Substring(0,s.Length-2);
        if (c == "1")
        {
            UiSprites[0].spriteName = n + "A";
            UiSprites[1].spriteName = n + "B";
        }
        else
        {
            UiSprites[0].spriteName = n + "C";
            UiSprites[1].spriteName = n + "D";
        }
    }
}
