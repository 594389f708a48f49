/*
 * Wraps the settings section. Two sliders expose music and sound volume as float properties, while
 * the reset buttons and notice toggles forward clicks through delegates. The toggles start from
 * the isEnbaleTip preference, where 1 means on, and report their GameObject names through
 * onClickBtn.
 */
using UnityEngine;
using Zaldara;


public class SystemSettingView : BaseView
{
    private GameObject musicResetBtn;
    private GameObject soundResetBtn;

    private UISlider musicSlider;
    private UISlider soundSlider;

    private GameObject NoticeOn;
    private GameObject NoticeOff;

    public VoidDelegate onClickMusicResetBtn;
    public VoidDelegate onClickSoundResetBtn;

    public StringDelegate onClickBtn;

    public SystemSettingView(GameObject go) : base(go)
    {
    }

    /// <summary>
    /// Write-only: assigning passes the handler to UIChangeEvent.Add for the music slider, which
    /// InitStatic must already have found.
    /// </summary>
    public ObjectDelegate changeMusic
    {
        set
        {
            UIChangeEvent.Add(musicSlider, value);
        }
    }

    public ObjectDelegate changeSound
    {
        set
        {
            UIChangeEvent.Add(soundSlider, value);
        }
    }

    /// <summary>
    /// Reads and writes the slider value directly; NGUI slider values run from 0 to 1, which
    /// matches SystemMediator's default volume of 1.
    /// </summary>
    public float musicVolume
    {
        get
        {
            return musicSlider.value;
        }
        set
        {
            musicSlider.value = value;
        }
    }

    public float soundVolume
    {
        get
        {
            return soundSlider.value;
        }
        set
        {
            soundSlider.value = value;
        }
    }

    protected override void InitStatic()
    {
        Transform musicTr = mTrans.Find("Music");
        musicResetBtn = musicTr.Find("Btn_Reset").gameObject;
        musicSlider = musicTr.Find("Slider").GetComponent<UISlider>();

        Transform soundTr = mTrans.Find("Sound");
        soundResetBtn = soundTr.Find("Btn_Reset").gameObject;
        soundSlider = soundTr.Find("Slider").GetComponent<UISlider>();

        NoticeOn = mTrans.Find("Notice/Toggle_ON").gameObject;
        NoticeOff = mTrans.Find("Notice/Toggle_OFF").gameObject;

        // A missing preference reads as 1, so the ON toggle starts selected; exactly one of the
        // two toggles is set true.
        bool showNoticeOn = PlayerPrefs.GetInt("isEnbaleTip", 1) == 1 ? true : false;
        NoticeOn.GetComponent<UIToggle>().value = showNoticeOn;
        NoticeOff.GetComponent<UIToggle>().value = !showNoticeOn;
    }

    protected override void AddEvent()
    {
        MouseClickEvent mc = MouseClickEvent.Get(musicResetBtn);
        mc.onClick = OnClickMusicResetBtn;

        mc = MouseClickEvent.Get(soundResetBtn);
        mc.onClick = OnClickSoundResetBtn;

        // Both toggles share one handler, and the receiver tells them apart by the names Toggle_ON
        // and Toggle_OFF.
        MouseClickEvent.Get(NoticeOn).onClick = OnClickNoticetn;
        MouseClickEvent.Get(NoticeOff).onClick = OnClickNoticetn;
    }

    void OnClickMusicResetBtn(GameObject source)
    {
        if (onClickMusicResetBtn != null)
        {
            onClickMusicResetBtn();
        }
    }

    void OnClickSoundResetBtn(GameObject source)
    {
        if (onClickSoundResetBtn != null)
        {
            onClickSoundResetBtn();
        }
    }

    void OnClickNoticetn(GameObject source)
    {
        if (onClickBtn != null)
            onClickBtn(source.name);
    }
}
