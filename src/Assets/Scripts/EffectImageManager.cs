/*
 * Plays a skill cut-in: a hero card icon slides vertically and a word panel slides horizontally,
 * each with an optional fade. The side is chosen by whether the owner is tagged Player. Setup
 * loads the icon texture and word for a RoleData. UiAnimation starts the icon chain at once and
 * the word chain 0.2 s later. Each chain is an In tween whose completion starts an Out tween,
 * which waits a keep time before moving. Panel alpha fades run as value tweens on this gameObject,
 * and ResetAlpha at the end of the word Out tween restores both panels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EffectImageManager : MonoBehaviour
{
    /// <summary>
    /// Heroes whose id is in this list play the cut-in with the icon hidden (see GoAnimation_Icon).
    /// </summary>
    public List<string> BandIconHeros=new List<string>(){"50001","50002","50003"};
    public Camera MainCamera;
    public GameManager GameManager;
    public float IconTimeIn;
    public float IconTimeOut;
    public float WordTimeOut;
    public float WordTimeIn;

    public float IconKeepTime;
    public float WordKeepTime;
    public float IconDisTime;
    public float WordDisTime;

    public ImageEfIcon ImageEfIcon;
    public GameObject Word;
    public Vector3 WordStartPos;
    public Vector3 WordStartPos2;
    public Vector3 WordEndPos;
    public GameObject Icon;
    public Vector3 IconStartPos;
    public Vector3 IconStartPos2;
    public Vector3 IconEndPos;

    public float MoveDic;
    public AnimationCurve IconCurve;
    public AnimationCurve WordCurve;

    public bool BWordComeBack;
    public bool BImageComeBack;

    public bool BWordDis;
    public bool BImageDis;

    UIPanel _wordPanel;
    UIPanel _iconPanel;
    Vector3 _startImagePos;
    Vector3 _startWordPos;
    string _noWord = string.Empty; 
    void Start()
    {
        //获取起始位置
        Icon.transform.localPosition = IconStartPos;
        // Enemy-side start positions mirror the player ones on x; e.g. IconStartPos (-400, 0, 0)
        // gives (400, 0, 0).
        IconStartPos2 = new Vector3(-IconStartPos.x, IconStartPos.y, IconStartPos.z);

        Word.transform.localPosition = WordStartPos;
        WordStartPos2 = new Vector3(-WordStartPos.x, WordStartPos.y, WordStartPos.z);

        _wordPanel = Word.GetComponent<UIPanel>();
        _iconPanel = Icon.GetComponent<UIPanel>();
    }

    public void UiAnimation(HeroManager owner)
    {
        // Stops alpha tweens registered on this gameObject; movement tweens on Icon and Word are
        // cancelled in their own start methods.
        LeanTween.cancel(gameObject);//直接根据对象cancel LeanTween
        GoAnimation_Icon(owner);
        StartCoroutine(SetWordAniDelay(owner));
    }

    private IEnumerator SetWordAniDelay(HeroManager owner)
    {
        yield return new WaitForSeconds(0.2f);
        GoAnimation_Word(owner);     
    }

    public void Setup(RoleData data)
    {
        string id = data.HeroId;
        int quality = data.Quality;
      
        // Quality 0 is treated as 5. A first-card name at quality 4 also uses image variant 5, so
        // (name match, 4) and (any, 5) load the same suffix.
        if (quality == 0)
        {
            quality = 5;
        }
        string iconname = "C" + id + DataSource.GetImageInfo(Config.GetIsFirstCardName(data.Name) && quality == 4 ? 5 : quality);

        Icon.SetActive(true);
        Word.SetActive(true);

        ImageEfWord word = Word.GetComponent<ImageEfWord>();
        word.Setup(id);

        // The texture is applied before ImageEfIcon.Setup runs on the same icon component.
        TextureManager.Instance.card.SetTexture(iconname, ImageEfIcon.Icon);

        this.ImageEfIcon.Setup();
    }

    private void TestFight(string imageName)
    {
        Texture texture = Resources.Load("Card/" + imageName) as Texture;

        if (texture == null)
        {
            Texture texture2 = Resources.Load("CardTest/" + imageName) as Texture;
            ImageEfIcon.Icon.mainTexture = texture2;
        }
    }

    private void SetWordPanel(float val)
    {
        _wordPanel.alpha = val;
    }

    private void SetIconPanel(float val)
    {
        _iconPanel.alpha = val;
    }

    private void GoAnimation_Icon(HeroManager owner)
    {
        if (owner.RoleData.tag == "Player")
        {
            Icon.transform.localPosition = IconStartPos;
            _startImagePos = IconStartPos;
            // The icon rises to a fixed local y of 300 and keeps its start x.
            IconEndPos = new Vector3(_startImagePos.x, 300, 0);
        }
        else
        {
            Icon.transform.localPosition = IconStartPos2;
            _startImagePos = IconStartPos2;
            IconEndPos = new Vector3(_startImagePos.x, 300, 0);
        }

        // Cancelling before the new In tween keeps an earlier chain's completion from firing
        // mid-animation.
        LeanTween.cancel(Icon);
        Tween_IconIn();
        // The active state is set after the tween starts, so a banned hero's icon still tweens
        // while hidden.
        Icon.SetActive(!BandIconHeros.Contains(owner.RoleData.HeroId));
    }

    private void Tween_IconOut()
    {
        if (BImageComeBack)
        {
            // With BImageComeBack the icon leaves to the mirrored y; e.g. a start y of -200 exits
            // at 200. Without it, the icon returns to its start y.
            LeanTween.moveLocalY(Icon,  -_startImagePos.y, IconTimeOut).setOnComplete(Tween_IconResetPosition).setDelay(IconKeepTime).setEase(LeanTweenType.linear);

            if (BImageDis)
            {
                // The fade has no delay, so it runs during the IconKeepTime hold rather than after
                // it.
                LeanTween.value(gameObject, SetIconPanel, 1, 0, IconDisTime);
            }
        }
        else
        {
            LeanTween.moveLocalY(Icon, _startImagePos.y, IconTimeOut).setOnComplete(Tween_IconResetPosition).setDelay(IconKeepTime).setEase(LeanTweenType.linear);
            if (BImageDis)
            {
                LeanTween.value(gameObject, SetIconPanel, 1, 0, IconDisTime);
            }
        }
    }

    private void Tween_IconResetPosition()
    {
        // Only the position is restored here; icon alpha is restored by ResetAlpha at the end of
        // the word chain.
        Icon.transform.localPosition = _startImagePos;
    }




    private void Tween_IconIn()
    {
        LeanTween.moveLocalY(Icon, IconEndPos.y, IconTimeIn).setOnComplete(Tween_IconOut).setEase(IconCurve);
    }

    void AnimationEnd()
    {

    }

    private void ResetAlpha()
    {
        // Pending alpha tweens are cancelled first, otherwise a running fade would overwrite the
        // restored alpha on its next update.
        LeanTween.cancel(gameObject);
        _wordPanel.alpha = 1;
        _iconPanel.alpha = 1;
    }

    private void GoAnimation_Word(HeroManager owner)
    {
        if (owner.RoleData.tag == "Player")
        {
            // The word chain picks its side with the same Player tag test as the icon, so both
            // slide in from matching sides.
            Word.transform.localPosition = WordStartPos;
            _startWordPos = WordStartPos;
        }
        else
        {
            Word.transform.localPosition = WordStartPos2;
            _startWordPos = WordStartPos2;
        }

        LeanTween.cancel(Word);
        Tween_WorldIn();
        Word.SetActive(true);
    }
    private void Tween_WorldIn()
    {
        AudioController.Play("Attack_skill_01",AudioTool.soundVolume, 0, 0);
        LeanTween.moveLocalX(Word, WordEndPos.x, WordTimeIn).setOnComplete(Tween_WordOut).setEase(IconCurve);
    }

    private void Tween_WordOut()
    {

        // With BWordComeBack the word exits to the mirrored x; otherwise it slides back to its
        // start x. Either way it waits WordKeepTime and then moves linearly.
        if (BWordComeBack)
        {
            LeanTween.moveLocalX(Word, -_startWordPos.x, WordTimeOut).setOnComplete(Tween_WordResetPositon).setOnComplete(ResetAlpha).setDelay(WordKeepTime).setEase(LeanTweenType.linear);
        }
        else
        {
            LeanTween.moveLocalX(Word, _startWordPos.x, WordTimeOut).setOnComplete(Tween_WordResetPositon).setOnComplete(ResetAlpha).setDelay(WordKeepTime).setEase(LeanTweenType.linear);
        }


        if (BWordDis)
        {
            // Like the icon fade, this starts immediately, without the keep delay.
            LeanTween.value(gameObject, SetWordPanel, 1, 0, WordDisTime);
        }
    }

    private void Tween_WordResetPositon()
    {

        Word.transform.localPosition = _startWordPos;
    }
}
