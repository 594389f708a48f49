/*
 * Connects the system panel to the global audio and notice settings. Init seeds the sliders from
 * AudioTool before base.Init. AddEvent then routes slider changes back into AudioTool and reset
 * buttons to fixed defaults of 1, and it routes both the close button and the notice toggles to
 * OnBtnClicked by GameObject name. The notice choice is saved in PlayerPrefs, where
 * SystemSettingView reads it when it is next built.
 */
using System.Collections.Generic;

using PureMVC.Interfaces;

using UnityEngine;

public class SystemMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "SystemMediator";

    public static SystemMediator Instance;

    SystemView view;
    
    float defaultMusicVolume = 1f;
    float defaultSoundVolume = 1f;

    public SystemMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.First;
        Instance = this;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> interests = new List<string>
        {
            NotifyDef.OPEN_SYSTEM,
        };

        return interests;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case NotifyDef.OPEN_SYSTEM:
                OpenView();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("System", UITool.PanelType.Center);
        baseView = view = new SystemView(go);
        
        view.settingView.musicVolume = AudioTool.musicVolume;
        view.settingView.soundVolume = AudioTool.soundVolume;
        
        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;

        view.settingView.changeMusic = ChangeMusicVolume;
        view.settingView.onClickMusicResetBtn = ResetMusicVolume;
        
        view.settingView.changeSound = ChangeSoundVolume;
        view.settingView.onClickSoundResetBtn = ResetSoundVolume;

        view.settingView.onClickBtn = OnBtnClicked;
    }

    void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
            case "Toggle_ON":
                ChangeNote(true);
                break;
            case "Toggle_OFF":
                ChangeNote(false);
                break;
        }
    }

    void ChangeNote(bool value)
    {
        // Stored as 1 for on and 0 for off, under the key SystemSettingView reads with a default
        // of 1, so a player who never chose sees notices on.
        int index = value ? 1 : 0;
        PlayerPrefs.SetInt("isEnbaleTip", index);

        // The SDK is told only when an SDK controller exists; the preference is saved either way.
        if (GameStart.Instance.sdkControl != null)
        {
            GameStart.Instance.sdkControl.SetNoticeTip(value, DataReader.refresh);
        }
    }

    void ChangeMusicVolume(object param)
    {
        // The handler ignores its argument and reads the slider itself.
        AudioTool.musicVolume = view.settingView.musicVolume;
    }

    void ResetMusicVolume()
    {
        // Reset writes both the audio setting and the slider, so the two stay equal.
        AudioTool.musicVolume = defaultMusicVolume;
        view.settingView.musicVolume = defaultMusicVolume;
    }

    void ChangeSoundVolume(object param)
    {
        AudioTool.soundVolume = view.settingView.soundVolume;
    }

    void ResetSoundVolume()
    {
        AudioTool.soundVolume = defaultSoundVolume;
        view.settingView.soundVolume = defaultSoundVolume;
    }
}
