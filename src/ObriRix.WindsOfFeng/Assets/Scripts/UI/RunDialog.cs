/*
 * Plays a tap-through dialog panel with separate player and NPC layouts. A caller passes the
 * script to GetConfig and calls SetDialog to show the first line. Each tap on Box advances
 * ClickCount and refreshes the panel. After the last entry the panel deactivates and the Gametype
 * callback runs, and OnDisable clears the counters so the next run starts from the first entry.
 */
using System;
public class RunDialog : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject Box;
    public UnityEngine.GameObject Man;
    public UnityEngine.GameObject Npc;
    public UILabel NpcName;
    public UILabel ManName;

    public UILabel NpcDialog;
    public UILabel ManDialog;

    public UITexture NpcTexture;
    public UITexture ManTexture;

    public int DiaCount;
    public int ClickCount;

    public int Level;
    public NpcDialogConfig Config;

    public Action Gametype;

    public void GetConfig(NpcDialogConfig config)
    {
        this.Config = config;
        this.DiaCount = config.DialogList.Count;
        this.ClickCount = 0;
    }
    private enum InfoType
    {
        Name,
        Message,
        Cardid
    }


    void Awake()
    {
        // Plain assignment replaces any click handler already on Box rather than adding one.
        UIEventListener.Get(Box).onClick = this.ClickBox;
    }


    string GetInfo(InfoType type)
    {
        string info = string.Empty;
        DialogConfig config = GetDialog();
        switch (type)
        {
            case InfoType.Cardid:
                info = config.Cardid;
                break;
            case InfoType.Message:
                info = config.Message;
                break;
            case InfoType.Name:
                info = config.Name;
                break;
        }
        return info;
    }

    private System.Func<int, string> _getInfo;
    DialogConfig GetDialog()
    {

        // Entries are read from DataSource.DiaList under Level, not from Config, while ClickBox
        // measures the end against Config's count. The lookup throws KeyNotFoundException if Level
        // has no entry.
        NpcDialogConfig Config = DataSource.DiaList[this.Level.ToString()];

        return Config.DialogList[this.ClickCount];

    }
    void ClickBox(UnityEngine.GameObject go)
    {
        this.ClickCount++;
        // With four entries, the fourth tap makes ClickCount 4, hides the panel and invokes
        // Gametype instead of indexing past the list.
        if (this.ClickCount == this.Config.DialogList.Count)
        {
            this.gameObject.SetActive(false);
            if (Gametype != null)
            {
                this.Gametype();
            }
            return;
        }
        SetDialog();
    }


    public void SetDialog()
    {
        this.ManTexture.gameObject.SetActive(false);
        this.NpcTexture.gameObject.SetActive(false);
        string na = GetInfo(InfoType.Name);
        string mes = GetInfo(InfoType.Message);
        string id = GetInfo(InfoType.Cardid);
        this.OpenDialog(na);
        // The name "主角" selects the player layout. Its label shows the role's nickname instead of
        // the configured name, and its portrait follows role.Sex: false loads the male texture,
        // true the female one.
        if (na == "主角")
        {
            this.ManName.text = UIDataManager.Instance.role.Nick;
            this.ManDialog.text = mes;
            this.ManTexture.gameObject.SetActive(true);
            if (UIDataManager.Instance.role.Sex == false)
            {
                this.ManTexture.mainTexture = UnityEngine.Resources.Load("ShowCard/player_male") as UnityEngine.Texture;
            }
            else
            {
                this.ManTexture.mainTexture = UnityEngine.Resources.Load("ShowCard/player_female") as UnityEngine.Texture;
            }
        }
        else
        {
            this.NpcName.text = na;
            this.NpcDialog.text = mes;
            this.NpcTexture.gameObject.SetActive(true);
            // NPC portraits load from Resources under Card/ plus the entry's card id.
            this.NpcTexture.mainTexture = UnityEngine.Resources.Load("Card/" + id) as UnityEngine.Texture;
        }
    }
    void OpenDialog(string na)
    {
        if (na == "主角")
        {
            this.Man.SetActive(true);
            this.Npc.SetActive(false);
            return;
        }
        this.Npc.SetActive(true);
        this.Man.SetActive(false);
    }
    void OnDisable()
    {
        this.DiaCount = 0;
        this.ClickCount = 0;
    }

}
