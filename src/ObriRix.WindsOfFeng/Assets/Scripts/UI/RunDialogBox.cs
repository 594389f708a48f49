/*
 * Dialog box for normal stages that keeps its own copy of the dialog table and walks a list of
 * entries with _step. Setup_Start or Setup_Win replaces DiaList, copies the entries for the start
 * key (or the start key plus one for victory) and draws the first entry. DialogOnClick then
 * advances one entry per call and, after the last, hands control back to GameManager. Each entry's
 * Cardid decides which portrait background slides in, while its Name decides the speaker label.
 */
using UnityEngine;
using System.Collections.Generic;

public class RunDialogBox : MonoBehaviour
{
    public UITexture ManImange;
    public UITexture NpcImage;

    public GameObject ManBg;
    public GameObject NpcBg;
    public Transform ManPos;
    public Transform NpcPos;
    public Transform ManMesPos;
    public Transform NpcMesPos;

    public GameObject DialogMessage;
    public GameObject DialogBox;

    public GameManager GameManager;
    public GameObject DialogName;
    public GameObject DialogMesName;

    public Dictionary<string, NpcDialogConfig> DiaList = new Dictionary<string, NpcDialogConfig>();
    List<DialogConfig> _mDialogConfig = new List<DialogConfig>();
    int _step;
    int _listLength;

    UILabel _dialogLabel;
    UILabel _dialognameLabel;

    public bool Start;
    public bool Win;

    public Vector3 DialogMesNamePosNpc;
    public Vector3 DialogMesNamePosMan;
    public Vector3 DialogBoxPosNpc;
    public Vector3 DialogBoxPosMan;
    void Awake()
    {

        // _dialogLabel is only cached when DialogMessage, DialogName and NpcImage are all
        // assigned, and SetDialogMessage writes through it.
        if (DialogMessage && DialogName && NpcImage != null)
        {
            _dialogLabel = DialogMessage.GetComponent<UILabel>();
        }
        _dialognameLabel = DialogName.GetComponent<UILabel>();
        // Requires a scene object named _GameManager that carries a GameManager component.
        GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
    }
    void PrintInfo(Dictionary<string, NpcDialogConfig> list)
    {
        foreach (var keyvalue in list)
        {
            foreach (var info in keyvalue.Value.DialogList)
            {
                print(info.Message);
            }
        }
    }
    public bool CheckRunDialog()
    {
        int chapter = DataSource.CurrentEnemyZhen.Chapter;
        int stage = DataSource.CurrentEnemyZhen.Stage;

        // Uses the same key rule as the dialog view: chapter 2, stage 3 gives 2030. It checks this
        // component's DiaList, so it reflects the table passed to the last Setup call, and it does
        // not check that the list is non-empty.
        int key = chapter * 1000 + stage * 10;

        if (DiaList.ContainsKey(key.ToString()))
        {
            return true;
        }
        return false;
    }
    public void Setup_Start(Dictionary<string, NpcDialogConfig> dialist)
    {
        _step = 0;
        Start = true;
        Win = false;
        DiaList = dialist;
        // Entries from a previous run are cleared before copying, so a missing key leaves an empty
        // list. The Set methods then draw nothing except the player portrait, and the first
        // DialogOnClick ends the dialog.
        _mDialogConfig.Clear();

        int chapter = DataSource.CurrentEnemyZhen.Chapter;
        int stage = DataSource.CurrentEnemyZhen.Stage;

        int key = chapter * 1000 + stage * 10;
        if (DiaList.ContainsKey(key.ToString()))
        {

            NpcDialogConfig config = DiaList[key.ToString()];
            foreach (var feiji in config.DialogList)
            {
                _mDialogConfig.Add(feiji);

            }

        }


        _listLength = _mDialogConfig.Count;

        SetupDialog();
        SetManOrWoman();
        SetDialogMessage();
        SetDialogName();
        SetDialogPics();
        ManOrNpc();
        gameObject.SetActive(true);
    }
    public void Setup_Win(Dictionary<string, NpcDialogConfig> dialist)
    {
        _step = 0;
        Start = false;
        Win = true;
        DiaList = dialist;
        _mDialogConfig.Clear();

        int chapter = DataSource.CurrentEnemyZhen.Chapter;
        int stage = DataSource.CurrentEnemyZhen.Stage;

        int key = chapter * 1000 + stage * 10;
        // The victory script sits under the start key plus one, such as 2031 for chapter 2, stage
        // 3.
        key++;
        if (DiaList.ContainsKey(key.ToString()) == true)
        {
            NpcDialogConfig config = DiaList[key.ToString()];
            foreach (var feiji in config.DialogList)
            {
                _mDialogConfig.Add(feiji);

            }
            gameObject.SetActive(true);
        }
        else
        {
            // Without a victory script, the win continuation runs at once and the box stays
            // hidden.
            GameManager.GameWinNormalContinue();
            gameObject.SetActive(false);
            return;

        }

        _listLength = _mDialogConfig.Count;
        SetupDialog();
        SetManOrWoman();
        SetDialogMessage();
        SetDialogName();
        SetDialogPics();
        ManOrNpc();
    }

    public void SetMyMesName(string mes, string npcname)
    {
        if (_dialogLabel != null)
        {
            _dialogLabel.text = mes;
        }
        if (_dialognameLabel != null)
        {
            _dialognameLabel.text = npcname;
        }
    }
    void SetupDialog()
    {
        if (_step >= _listLength) { return; }
        if (_step < _listLength && _mDialogConfig[_step].Cardid != null)
        {
            if (_mDialogConfig[_step].Cardid == "zhujue")
            {
                LeanTween.moveLocalX(ManBg, ManPos.position.x, .3f);
            }
            else
            {
                LeanTween.moveLocalX(NpcBg, NpcPos.position.x, .3f);
            }
        }

    }
    void SetDialogPics()
    {
        if (_step >= _listLength) { return; }
        string imageId = _mDialogConfig[_step].Cardid;
        Debug.LogError (imageId);

        // For "zhujue" entries after the first, the NPC portrait loads the previous entry's card.
        // The early return also keeps the image at its current position.
        if (imageId == "zhujue" && _step > 0)
        {
            string newImageId = _mDialogConfig[_step - 1].Cardid;
            NpcImage.mainTexture = (Texture)Resources.Load("Card/" + newImageId);
            return;
        }
        NpcImage.mainTexture = (Texture)Resources.Load("Card/" + imageId);
        // This card id uses its own vertical offset; every other card shares one offset.
        if (imageId == "C403224")
        {
            NpcImage.transform.localPosition = new Vector3(192, -2010, 0);
        }
        else {
			NpcImage.transform.localPosition = new Vector3(192, -779, 0);
        }
    }
    void DialogOnClick()
    {
        // With three entries, calls at steps 0 and 1 advance, and the call at step 2 hands control
        // back: Start runs the battle setup, otherwise the win continuation runs.
        if (_step == _listLength - 1)
        {
            if (Start)
            {
                GameManager.SetupNormalContinue();
            }
            else
            {
                GameManager.GameWinNormalContinue();
            }
            gameObject.SetActive(false);
        }
        if (_step < _listLength - 1)
        {
            print("过场对话中，现在是第 " + _step + " 步");
            _step++;
            SetDialogPics();
            SetDialogMessage();
            SetDialogName();
            ManOrNpc();
        }
        // An empty list makes _listLength - 1 equal -1, so neither branch above runs. Only a start
        // dialog continues the battle here; an empty victory list just hides the box.
        if (_listLength == 0)
        {
            if (Start)
            {
                GameManager.SetupNormalContinue();
            }
            gameObject.SetActive(false);
        }
    }

    void SetDialogMessage()
    {
        if (_step < _listLength && _mDialogConfig[_step].Message != null)
        {
            _dialogLabel.text = _mDialogConfig[_step].Message;
        }
    }

    void SetDialogName()
    {
        if (_step >= _listLength) { return; }
        if (_step < _listLength && _mDialogConfig[_step].Name != null)
        {
            _dialognameLabel.text = _mDialogConfig[_step].Name;
        }
        // The name "主角" overrides the configured name with the player's nickname; the layout is
        // chosen separately from Cardid.
        if (_step < _listLength && _mDialogConfig[_step].Name == "主角")
        {
            _dialognameLabel.text = UIDataManager.Instance.role.Nick;
        }
    }

    void ManOrNpc()
    {
        if (_mDialogConfig.Count > _step && _mDialogConfig[_step].Cardid != null)
        {
            if (_mDialogConfig[_step].Cardid == "zhujue")
            {
                LeanTween.moveLocalX(DialogMesName, DialogMesNamePosMan.x, .3f);
                LeanTween.moveLocalX(ManBg, ManPos.localPosition.x, .3f);
                // The other side's background is moved far aside, to local x 20000 (or -20000 for
                // the player side), instead of being deactivated.
                LeanTween.moveLocalX(NpcBg, 20000, .3f);
            }
            else if (_mDialogConfig[_step].Cardid != "zhujue")
            {

                LeanTween.moveLocalX(DialogMesName, DialogMesNamePosNpc.x, .3f);
                LeanTween.moveLocalX(ManBg, -20000, .3f);
                LeanTween.moveLocalX(NpcBg, NpcPos.localPosition.x, .3f);

            }
        }
    }
    void SetManOrWoman()
    {
        // role.Sex false selects the male portrait, true the female one.
        if (UIDataManager.Instance.role.Sex == false)
        {
            ManImange.mainTexture = Resources.Load("ShowCard/player_male") as Texture;
        }
        else
        {
            ManImange.mainTexture = Resources.Load("ShowCard/player_female") as Texture;
        }
    }


}
