/*
 * Plays a card-draw reveal for one hero. ChouKaAnimationGo resets the shared flags and a reused
 * info-card instance parented to Camera, and 0.5 s later MyClick starts fading the card back. Once
 * OnFinishAlp is called, RoteCard1 turns the back edge-on, RoteCard2 swaps in the info card and
 * turns it face-on, and OnFinishRote shows the buttons. Music is muted during the reveal and
 * restored in CloseBtn. The static _bGuide, set by BGuideDisableAgianBtn and cleared on disable,
 * decides whether both buttons appear or only a centred Btn2.
 */
using System.Collections.Generic;
using UnityEngine;

public class Chouka : MonoBehaviour
{
	public GameObject Camera;
	public GameObject CardBgEf;
	public GameObject PreCardMsLoad;
	public GameObject InsCardMsLoad;
	public CardMsLoad m_CardMsLoad;
	public UITexture Hero;
	public UISprite Charecter;
	public UISprite County;
	public UIGrid StarGrid;
	public UILabel Name;
	public List<GameObject> Stars;
	public GameObject StarOff;
	public GameObject Ef;
	public HeroConfig MyConfig;
	public TweenAlpha CardBMasktTweenAlpha;
	public UITexture CardBMaskt;
	public GameObject Tips;
	public bool HasRote;
	public bool FinishRote;
	public bool HasClick;
	public bool HasClickBtn;
	public GameObject EfBg;
	public GameObject Btn1;
	public GameObject Btn2;
	Chouka.AgainOneCard _callback;
	/// <summary>
	/// Static, so one guide flag is shared by every instance.
	/// </summary>
	private static bool _bGuide;
	private Vector3 _btn1Pos;
	private Vector3 _btn2Pos;
	private float _musicVolume;
	private bool _musicSaved;

	private void OnEnable()
	{
		// These positions are put back on disable and by Open_Button, which undoes the x = 0 shift
		// made by GuideStepAgainBtnDisable.
		_btn1Pos = Btn1.transform.position;
		_btn2Pos = Btn2.transform.position;
	}

	private void OnDisable()
	{
		_bGuide = false;
		if(Btn1 != null)
		{
			Btn1.transform.position = _btn1Pos;
		}
		if(Btn2 != null)
		{
			Btn2.transform.position = _btn2Pos;
		}
		NewGuildManager.Instance.removeGuild(this.gameObject.transform.Find("UI Root (3D)").gameObject, true);
	}

	public static bool BGuideDisableAgianBtn(int val)
	{
		// True only when the local guide step equals val, and the flag stays set until OnDisable
		// clears it.
		_bGuide = UIDataManager.Instance.localGuideStep == val;
		return _bGuide;
	}

	public void ChouKaAnimationGo(HeroConfig config, bool bsuipian, int amount, LianChou.MyHero.CardType cardType, Chouka.AgainOneCard callback = null)
	{
		Setup();
		this.MyConfig = config;
		this.SetupCardInfo(config, bsuipian);
		// The fragment overlay shows (alpha 1) only for fragment draws.
		m_CardMsLoad.Suipian.GetComponent<UITexture>().alpha = (bsuipian == true ? 1 : 0);
		switch (cardType)
		{
			case LianChou.MyHero.CardType.Card:
				m_CardMsLoad._Message.text = config.EnglishName;
				break;
			case LianChou.MyHero.CardType.Frame:
				// Frame draws append the literal and the count, so amount 3 makes the text end in
				// "x3".
				m_CardMsLoad._Message.text = config.EnglishName + "碎片x" + amount;
				break;
			default:
				break;
		}
		m_CardMsLoad._Message.gameObject.SetActive(true);
		this.gameObject.SetActive(true);
		Invoke("Wait", 0.2f);
		_callback = callback;
	}


	private void Setup()
	{
		if (InsCardMsLoad == null)
		{
			InsCardMsLoad = (GameObject)Instantiate(PreCardMsLoad);
		}
		InsCardMsLoad.transform.parent = this.Camera.transform;
		InsCardMsLoad.transform.localPosition = new Vector3(-5f, 65f, 625f);
		InsCardMsLoad.transform.localScale = new Vector3(0.82f, 0.82f, 0.82f);
		// Starts the info card turned -90 degrees about Y, so RoteCard2 can spin it back to 0.
		InsCardMsLoad.transform.Rotate(new Vector3(0f, -90f, 0f));
		InsCardMsLoad.SetActive(false);
		m_CardMsLoad = InsCardMsLoad.GetComponent<CardMsLoad>();
		// Reset deactivates InsCardMsLoad, so it has to run after the instance exists.
		this.Reset();
		this.Tips.SetActive(false);
		this.OpenTips();
		// Starts the reveal after 0.5 s with no tap. If a tap came first, HasClick and HasRote are
		// already set, so this call only hides Tips.
		Invoke("MyClick", 0.5f);
	}

	private void Wait()  
	{
		Camera.SetActive(true);
	}

	private void OpenTips()
	{
		if (this.HasClick)
		{
			return;
		}
		this.Tips.SetActive(true);
	}

	public void Go_Close()
	{
		this.gameObject.SetActive(false);
	}

	public void MyClick()
	{
		this.Tips.SetActive(false);
		this.HasClick = true;
		// HasRote makes the fade start once per draw.
		if (!this.HasRote)
		{
			this.Ef.SetActive(true);
			this.HasRote = true;
			this.Go();
		}
	}

	private void Go()
	{
		CardBMasktTweenAlpha.ResetToBeginning();
		CardBMasktTweenAlpha.PlayForward();
	}

	public void OnFinishAlp()
	{
		Invoke("RoteCard1", 0.5f);
	}

	private void RoteCard1()
	{
		if(CardBgEf != null)
        {
			CardBgEf.SetActive(false);
		}
		// The volume is saved only once, so a second draw before CloseBtn does not store the muted
		// 0 as the value to restore.
		if (!_musicSaved)
		{
			_musicVolume = AudioTool.musicVolume;
			_musicSaved = true;
		}
		AudioTool.musicVolume = 0;
		AudioTool.PlaySound("Chouka2.mp3");
		// At 90 degrees the back is edge-on, so RoteCard2 can swap it for the info card out of
		// sight.
		LeanTween.rotateY(CardBMaskt.gameObject, 90f, 0.6f).setOnComplete(RoteCard2);
	}

	private void RoteCard2()
	{
		if (InsCardMsLoad != null)
		{
			this.InsCardMsLoad.SetActive(true);
			this.CardBMaskt.gameObject.SetActive(false);
			LeanTween.rotateY(this.InsCardMsLoad.gameObject, 0f, 0.5f).setOnComplete(OnFinishRote);
		}
	}

	private void OnFinishRote()
	{
		this.FinishRote = true;
		this.SetCardEffect(this.MyConfig);
		// In guide mode only Btn2 is shown, moved to x = 0.
		if (_bGuide)
		{
			GuideStepAgainBtnDisable();
		}
		else
		{
			Open_Button();
		}
		if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step3 || NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step6)
		{
			NewGuildManager.Instance.addGuild(this.gameObject.transform.Find("UI Root (3D)").gameObject, new Vector3(82.4f, -34.6f, 0f), 2, 0.4f, 0, string.Empty);
		}
	}

	private void GuideStepAgainBtnDisable()
	{
		if (Btn2 != null)
		{
			Transform t = Btn2.transform;
			Btn2.SetActive(true);
			t.position = new Vector3(0f, t.position.y, t.position.z);
		}
	}

	private void Open_Button()
	{
		if (Btn1 != null)
		{
			Btn1.SetActive(true);
			Btn1.transform.position = _btn1Pos;
		}
		if (Btn2 != null)
		{
			Btn2.SetActive(true);
			Btn2.transform.position = _btn2Pos;
		}
	}

	public void CloseButton()
	{
		if (Btn1 != null)
		{
			Btn1.SetActive(false);
		}
		if(Btn2 != null)
		{
			Btn2.SetActive(false);
		}
	}

	private void SetupCardInfo(HeroConfig config, bool bsuipian)
	{
		m_CardMsLoad.Reset();
		m_CardMsLoad.Setup(config, bsuipian, true);
	}

	private void SetCardEffect(HeroConfig config)
	{
        // For example, MaxQuality 8 shows EfBg, while 7 leaves it off as Reset set it.
        if (config.MaxQuality >= 8)
        {
			EfBg.SetActive(true);
        }
	}

	private void Reset()
	{
		CardBgEf.SetActive(true);
		EfBg.SetActive(false);
		this.CardBMasktTweenAlpha.enabled = false;
		this.CardBMasktTweenAlpha.GetComponent<UITexture>().alpha = 1f;
		this.HasRote = false;
		this.FinishRote = false;
		this.HasClick = false;
		this.CardBMaskt.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
		this.InsCardMsLoad.SetActive(false);
		this.Ef.SetActive(false);
		this.CardBMaskt.gameObject.SetActive(true);
		this.CloseButton();
		this.HasClickBtn = false;
	}

	public void AgainBtn()
	{
		//通知再抽一张
		if (_callback != null)
		{
			_callback(this.gameObject);
		}
	}

	public void CloseBtn()
	{
		this.Go_Close();
		// Restores the volume saved in RoteCard1 only if a reveal muted it.
		if (_musicSaved)
		{
			AudioTool.musicVolume = _musicVolume;
			_musicSaved = false;
		}
	}

	/// <summary>
	/// Receives this component's GameObject when the again button is pressed.
	/// </summary>
	public delegate void AgainOneCard(GameObject ob);
}
