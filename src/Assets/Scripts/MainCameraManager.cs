/*
 * Drives the battle camera with LeanTween tweens on this object: it moves it, tweens the
 * orthographic size of MainCamera (and of SkillCamera in skill and reset moves) and slides
 * FrontScence for three fight stages, skill close-ups and returns to rest. NormalPositon is the
 * rest point that ResetPos returns to. Start sets it, and each stage move or SetNormalPos advances
 * it. CameraSize mirrors the live size so ResetPos can tween from it, and Limit blocks SpecialPos
 * while a FocusOnEnemy hold runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainCameraManager : MonoBehaviour {
    public static MainCameraManager Instance;
    //cameras
    public Camera MainCamera;
    public Camera SkillCamera;
    //相机视野大小
    public float CameraSize;
    public float SpecailSize;
    //front scence
    public GameObject FrontScence;
    //ui
    public Transform UI;
    //start posiotn

    public Vector3 NormalPositon;
    public float NormalSize;
    //mask screen
    public GameObject ScreenMaskPanel;
    public UISprite FadeIn;
    public GameObject EffectPool;
    public GameManager GameManager;
    //震动系数
    public float PunchRo;
    //相机起始位置
    public float StartPos;
    //第一次战斗后中间位置
    public float MiddlePos;
    //第二次战斗后最终位置
    public float EndPos;
    //第一次战斗起始位置
    public float FightStartPos;
    //到第一次战斗移动中的过度时间
    public float DurationToFight1;
    //到第二次战斗的时间
    public float DurationToFight2;
    //最终时间
    public float DurationToFight3;
    //重置的时间
    private float _durationBack;
    //最小视野角度
    public float MinSize;
    //最大视野角度
    public float MaxSize;
    //动画播放部分限制相机
    public bool Limit;

    void Awake() {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        NormalPositon = new Vector3(FightStartPos, 0, -50);
        // Forces the rest size to 20 whatever the Inspector holds, which matches the literal start
        // size that SpecialPos tweens from.
        NormalSize = 20;
        AudioController.PlayMusic("Main_sound_02", AudioTool.soundVolume);
        // Requires a scene object named _GameManager that carries a GameManager component.
        this.GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
        ScreenMaskPanel.SetActive(false);
    }
    //放技能时设置相机位置
    public void SetStartPostion()
    {
        this.transform.position = new Vector3(StartPos, 0, -50);
        this.GameManager.LimitSkillUse();
        LeanTween.cancel(gameObject);
        // FrontScence overshoots to local x -50, then eases to -49, and each leg takes
        // DurationToFight1.
        LeanTween.moveLocalX(FrontScence, -50, DurationToFight1).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
            {
                LeanTween.moveLocalX(FrontScence, -49, DurationToFight1).setEase(LeanTweenType.easeOutCubic);
            });
        // The size dips and recovers: with NormalSize 20 it goes 20 to 16 to 20 over two
        // DurationToFight1 legs.
        LeanTween.value(gameObject, (float f) =>
        {
            CameraSize = f;
            MainCamera.orthographicSize = f;
        }, NormalSize, NormalSize - 4, DurationToFight1).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>
            {
                LeanTween.value(gameObject, (float f) =>
                {
                    CameraSize = f;
                    MainCamera.orthographicSize = f;
                }, NormalSize-4, NormalSize, DurationToFight1).setEase(LeanTweenType.easeOutCubic);
            });
        // The camera overshoots to FightStartPos + 2 and eases back. FinishMoveToFight1 runs when
        // the return leg starts, so the rest point is set before the camera arrives.
        LeanTween.moveX(gameObject, FightStartPos + 2, DurationToFight1).setOnComplete(() =>
        {
            LeanTween.moveX(gameObject, FightStartPos, DurationToFight1).setEase(LeanTweenType.easeOutCubic);
            FinishMoveToFight1();
        }).setEase(LeanTweenType.easeOutQuad);

    }
    //移动到第二场战斗
    public void MoveToFight2()
    {
        LeanTween.cancel(gameObject);
        // Stage two repeats the stage-one pattern from wherever the camera is, with FrontScence
        // going to -111 then -110 and a 1-unit camera overshoot.
        LeanTween.moveLocalX(FrontScence, -111, DurationToFight2).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
            {
                LeanTween.moveLocalX(FrontScence, -110, DurationToFight2).setEase(LeanTweenType.easeOutCubic);
            });
        LeanTween.value(gameObject, (float f) =>
        {
            CameraSize = f;
            MainCamera.orthographicSize = f;
        }, NormalSize, NormalSize - 4, DurationToFight2).setEase(LeanTweenType.easeOutCubic);
        LeanTween.moveX(gameObject, MiddlePos + 1, DurationToFight2).setOnComplete(() =>
        {
            LeanTween.moveX(gameObject, MiddlePos, DurationToFight2).setEase(LeanTweenType.easeOutCubic);
            LeanTween.value(gameObject, (float f) =>
            {
                CameraSize = f;
                MainCamera.orthographicSize = f;
            }, NormalSize-4, NormalSize, DurationToFight2).setEase(LeanTweenType.easeOutCubic);
            FinishMoveToFight2();

        }).setEase(LeanTweenType.easeOutQuad);
    }
    //最后一场战斗
    public void MoveToFight3() { 
        LeanTween.cancel(gameObject);
        // Stage three uses the same pattern, with FrontScence at -171 then -170 and the camera
        // moving around EndPos.
        LeanTween.moveLocalX(FrontScence, -171, DurationToFight3).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
            {
                LeanTween.moveLocalX(FrontScence, -170, DurationToFight3).setEase(LeanTweenType.easeOutCubic);
            });
        LeanTween.value(gameObject, (float f) =>
        {
            CameraSize = f;
            MainCamera.orthographicSize = f;
        }, NormalSize, NormalSize-4, DurationToFight3).setEase(LeanTweenType.easeOutCubic);
        LeanTween.moveX(gameObject, EndPos + 1, DurationToFight3).setOnComplete(() =>
        {
            LeanTween.moveX(gameObject, EndPos, DurationToFight3).setEase(LeanTweenType.easeOutCubic);
            LeanTween.value(gameObject, (float f) =>
            {
                CameraSize = f;
                MainCamera.orthographicSize = f;
            }, NormalSize - 4, NormalSize, DurationToFight3).setEase(LeanTweenType.easeOutCubic);
            FinishMoveToFight3();
        }).setEase(LeanTweenType.easeOutQuad);
    }
    /// <summary>
    /// One second after a focus, returns the camera without cancelling running tweens; Limit is
    /// released one second later.
    /// </summary>
    IEnumerator DelayRestPos() { 
        yield return new WaitForSeconds(1);
        ResetPos(false);
        yield return new WaitForSeconds(1);
        Limit = false;
    }
    //特殊技能移动摄像机
    public void SpecialPos(HeroManager target)
    {
        if (Limit == true)
        {
            return;
        }
        LeanTween.cancel(gameObject);
        Vector3 TargetPos = target.transform.position;
        float targetPosX;
        // Non-player targets return here after the cancel call, so they stop camera tweens without
        // moving the camera.
        if (target.RoleData.tag == "Player")
        {
            // Aims 4 units right of the player, clamped to -3.5..73; a hero at x 71 gives 73.
            targetPosX = Mathf.Clamp(TargetPos.x + 4, -3.5f, 73);
        }
        else { return; }

        Vector3 actionTargetPos = new Vector3(targetPosX, TargetPos.y + 5, transform.position.z);
        LeanTween.move(gameObject, actionTargetPos, .4f).setEase(LeanTweenType.easeOutCubic);
        // Zooms both cameras from a fixed 20 to SpecailSize in 0.4 s, whatever the current size
        // is.
        LeanTween.value(gameObject, (float f) =>
        {
            CameraSize = f;
            MainCamera.orthographicSize = f;
            SkillCamera.orthographicSize = f;
        }, 20, SpecailSize, 0.4f).setEase(LeanTweenType.easeOutCubic);
        
    }
    //攻击时移动到敌人附近
    public void FocusOnEnemy(HeroManager target)
    {
        LeanTween.cancel(gameObject);
        Limit = true;
        // Restarting the coroutine means each new focus restarts the two-second hold.
        StopAllCoroutines();
        StartCoroutine(DelayRestPos());
        Vector3 TargetPos = target.transform.position;
        // Aims 4 units left of the target, clamped to -3.5..73; a target at x 0 gives -4, which is
        // clamped to -3.5.
        float targetPosX = Mathf.Clamp(TargetPos.x - 4, -3.5f, 73);
        Vector3 actionTargetPos = new Vector3(targetPosX, TargetPos.y+5, transform.position.z);
        LeanTween.move(gameObject, actionTargetPos, .4f).setEase(LeanTweenType.easeOutCubic);

    }

    //重置摄像机到原位置
    public void ResetPos(bool cancel = true)
    {
        if (cancel)
        {
            LeanTween.cancel(gameObject);
        }
        // Both cameras tween from the live CameraSize to NormalSize in 0.4 s while the position
        // returns in 0.3 s.
        LeanTween.value(gameObject, (float f) =>
        {
            CameraSize = f;
            MainCamera.orthographicSize = f;
            SkillCamera.orthographicSize = f;
        }, CameraSize, NormalSize, 0.4f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.move(gameObject, NormalPositon, .3f).setEase(LeanTweenType.easeOutQuad);
    }
    //移动到第一次战斗的目标后执行
    void FinishMoveToFight1()
    {
        NormalPositon = new Vector3(FightStartPos, 0, -50);
    }
    void FinishMoveToFight2()
    {
        MaskScreenOff();
        NormalPositon = new Vector3(MiddlePos - 2, 0, -50);
        GameManager.Close_CutscenesTip();
    }
    void FinishMoveToFight3()
    {
        MaskScreenOff();
        NormalPositon = new Vector3(EndPos - 2, 0, -50);
        GameManager.Close_CutscenesTip();
    }
    public void SetNormalPos()
    {
        // Any FightNum other than 2 or 3 leaves NormalPositon unchanged.
        switch (GameManager.FightNum)
        {
            case 2:
                NormalPositon = new Vector3(MiddlePos - 2, 0, -50);
                break;
            case 3:
                NormalPositon = new Vector3(EndPos - 2, 0, -50);
                break;
        }
    }
    public void MaskScreenOn()
    {
        ScreenMaskPanel.SetActive(true);
    }
    public void MaskScreenOff()
    {
        ScreenMaskPanel.SetActive(false);
    }

    void OnValidate()
    {
        if (MainCamera != null)
        {
            MainCamera.orthographicSize = CameraSize;
        }
        if (SkillCamera != null)
        {
            SkillCamera.orthographicSize = CameraSize;
        }
        // Overwrites any Inspector value with the midpoint of the fight span; FightStartPos 0 and
        // EndPos 60 give 30.
        MiddlePos = (EndPos + FightStartPos) / 2;
    }
}
