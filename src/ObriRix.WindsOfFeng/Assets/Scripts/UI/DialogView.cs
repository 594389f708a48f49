/*
 * Runs the pre-battle and post-victory dialog sequences of a fight, one line per tap on the
 * background mask. Callers check TryRunDialog or TryRunWinDialog first, then call RunDialog or
 * RunWinDialog. Both sequences read DataSource.DiaList, and the victory script sits under the
 * start key plus one. Each click advances ClickCount and ShowView hands the current entry to the
 * player or enemy DialogItemCr. After the last entry, Start decides whether GameManager's battle
 * setup or its win/game-over continuation runs.
 */
using UnityEngine;
using System.Linq;

public class DialogView : MonoBehaviour
{
    public static DialogView Instance;
    public DialogItemCr Player;
    public DialogItemCr Enemy;
    public GameObject ShowOb;
    public NpcDialogConfig Config;
    public GameObject BtnMask;
    public int DialogCount;
    public int ClickCount;
    public bool Start;
    void Awake()
    {
        Instance = this;
        UIEventListener.Get(BtnMask).onClick += OnClickBg;
    }
	/// <summary>
	/// Only reports whether a non-empty start script exists. RunDialog reads the same key through
	/// the dictionary indexer, which throws KeyNotFoundException when the key is missing.
	/// </summary>
	public bool TryRunDialog()
	{
		var key = GetDialogKey ();
		if (DataSource.DiaList.ContainsKey (key)) {
			var values = DataSource.DiaList [key];
			if (values.DialogList != null && values.DialogList.Count > 0) {
				return true;
			}
		}

		return false;
	}
    public bool TryRunWinDialog()
    {
        var key = GetDialogKey(true);
        if (DataSource.DiaList.ContainsKey(key))
        {
            var values = DataSource.DiaList[key];
            if (values.DialogList != null && values.DialogList.Count > 0)
            {
                return true;
            }
        }

        return false;
    }
    public void RunDialog()
    {
		// Start records which sequence is running; OnClickBg uses it to choose FinishStartDialog
		// over FinishEndDialog.
		Start = true;
        ShowOb.SetActive(true);
        var key = GetDialogKey();
        Config = GetDialogData(key);
        DialogCount = Config.DialogList.Count;
        ClickCount = 0;
        ShowView();
    }
    public void RunWinDialog()
    {
        Start = false;
        ShowOb.SetActive(true);
        var key = GetDialogKey(true);
        Config = GetDialogData(key);
        DialogCount = Config.DialogList.Count;
        ClickCount = 0;
        ShowView();
    }
    /// <summary>
    /// Normal stages key on chapter and stage: chapter 2, stage 3 gives 2*1000 + 3*10 = 2030, and
    /// the win script is 2031. Boss fights key on the enemy card id, which must parse as an integer
    /// or Convert.ToInt32 throws. SHOWGAME uses 1000, and any other mode leaves 0.
    /// </summary>
    string GetDialogKey(bool add1 =false)
    {
        int key = 0;
        if (GameManager.GAMEMODE == GameManager.GameMODE.NORMAL)
        {
            int chapter = DataSource.CurrentEnemyZhen.Chapter;
            int stage = DataSource.CurrentEnemyZhen.Stage;
            key = chapter * 1000 + stage * 10;

        }
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
        { 
            key = System.Convert.ToInt32(Global.enimyCreateConfig.CardID);
        }
        if(GameManager.GAMEMODE== GameManager.GameMODE.SHOWGAME)
        { 
            key = 1000; 
        }
        if (add1)
        {
            key++;
        }
        return key.ToString();
    }
    NpcDialogConfig GetDialogData(string key)
    {
        return DataSource.DiaList[key];
    }
    void ShowView()
    {
        // Clamps the index to the last entry so ShowView never indexes past the list.
        ClickCount = Mathf.Min(ClickCount, Config.DialogList.Count - 1);
        var diaCfg = Config.DialogList[ClickCount];
        if (diaCfg.Name=="主角")
        {
            Enemy.gameObject.SetActive(false);
            Player.Refresh(diaCfg);
        }
        else
        {
            Player.gameObject.SetActive(false);
            Enemy.Refresh(diaCfg);
        }
 
    }
    void OnClickBg(GameObject go)
    {
        ClickCount++;
        // With three entries, the third click makes ClickCount 3 and ends the sequence instead of
        // showing an entry.
        if (ClickCount == Config.DialogList.Count)
        {
            if (Start)
            {
                FinishStartDialog();
            }
            else
            {
                FinishEndDialog();
            }
			return;
        }

        ShowView();
    }
    void FinishStartDialog()
    {
        ShowOb.SetActive(false);


        if (GameManager.GAMEMODE == GameManager.GameMODE.NORMAL)
        {
			DataSource.GameManager.SetupNormalContinue();
		}
		if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
        {
			DataSource.GameManager.SetupBossContinue();
		}
        if (GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
        {
            DataSource.GameManager.SetupShowGame();
			DataSource.GameManager.SkillCanUse = true;
		}
    }
    void FinishEndDialog()
    {
        ShowOb.SetActive(false);

        if (GameManager.GAMEMODE == GameManager.GameMODE.NORMAL)
        {
            DataSource.GameManager.GameWinNormalContinue();
        }
        // Boss victory only hides the dialog; no continuation is called here.
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
        {
        }
        if (GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
        {
            DataSource.GameManager.ShowGameOver();
        }
    }

}
