/*
 * Controls the in-battle pause window: Go opens it and freezes time, Close restores speed and
 * hides it, and Exit ends the battle and loads the UI level. GameManager is looked up by the
 * _GameManager object name in Start, so these calls depend on Start having run.
 */
using UnityEngine;
using PureMVC.Patterns;

public class SystemTap : MonoBehaviour
{
    public UIPanel ScreenFade;
    public GameManager GameManager;
    public GameObject Window;
    public UiSkillManager UiSkillManager;
    public UISprite ConfirmBtnSprite;
    public UISprite CloseBtnSprite;
    void Start()
    {
        GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
        // With English text, the button sprites are resized to their native pixel size.
        if (Localization.language == "English")
        {
            ConfirmBtnSprite.MakePixelPerfect();
            CloseBtnSprite.MakePixelPerfect();
        }
    }

    public void Go()
    {
        // SHOWGAME mode cannot be paused.
        if (GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
        {
            return;
        }

        Window.SetActive(true);
        GameManager.PauseTime();
        GameManager.Close_SkillCamera();
        // Boss mode also pauses the boss plot cooldown, which Close resumes.
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
        {
            GameManager.PlotManagerBoss.StopCd();
        }

        Time.timeScale = 0;
    }

    public void Close()
    {
        GameManager.RecoverTime();
        // Restores DataSource.TimeValue, then overrides it with 1.75 when the user's saved
        // SpeedControl value is exactly 0.5.
        Time.timeScale = DataSource.TimeValue;

        string speedControl = UIDataManager.Instance.user.name + "SpeedControl";
        if (PlayerPrefs.HasKey(speedControl))
        {
            float bf = PlayerPrefs.GetFloat(speedControl);
            if (bf == 0.5f) { Time.timeScale = 1.75f; }
        }
        GameManager.Open_SkillCamera();
        Window.SetActive(false);
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
        {
            GameManager.PlotManagerBoss.CD_Continue();
        }
        if (ScreenFade)
        {
          ScreenFade.alpha = 0;  
        }

    }
 
    public void Exit()
    {
        GameManager.GameOver = true;
        GameManager.RecoverTime();
        GameManager.CloseUi();
        SceneControl.Instance.LoadUILevel(null);
        Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
        Time.timeScale = 1;
    }

}
