/*
 * Plays a one-shot entrance effect on a UI transform with DOTween. Init records the transform's
 * starting position, rotation and scale, plus the colour of its Image, RawImage or Text, a single
 * time. InitAni(false) puts the target into a start state and clears the finished flag. DoAni
 * tweens the target back to the recorded values and sets the flag when the tween completes, and
 * BeAniOver reports that flag. Callers such as DoUIAniMgr reset through SetInit and start through
 * DoAni, while beAutoSelf makes OnEnable run that sequence itself. The 动画 kind uses no tween: the
 * Animator is disabled in the start state and re-enabled to play.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DoUIAni : MonoBehaviour {

    /// <summary>
    /// Init reads the target's position, rotation, scale and components through this reference, so
    /// it must be assigned before Awake runs.
    /// </summary>
    public Transform aniTF;
    public UIAniEnum uiAniEnum;
    /// <summary>
    /// The meaning depends on uiAniEnum. For 移动 it is an offset added to the recorded position, for
    /// 缩放 it is the absolute start scale, and for 旋转 the absolute start Euler angles. 动画 and 透明
    /// ignore it.
    /// </summary>
    public Vector3 setAniOffestV3;
    [KV.VisibilityWithEnum("uiAniEnum", false, (int)UIAniEnum.动画)]
    public float aniTime;
    [KV.VisibilityWithEnum("uiAniEnum", false, (int)UIAniEnum.动画)]
    public bool beLoop;
    [KV.VisibilityWithEnum("uiAniEnum", false, (int)UIAniEnum.动画)]
    public Ease ease = Ease.Linear;
    [KV.VisibilityWithEnum("uiAniEnum", false, (int)UIAniEnum.动画)]
    public bool beUnscaleTime = true;
    [CNName("自动执行动画", false)]
    public bool beAutoSelf = false;
    [CNName("初始显示", false)]
    public bool beInitActiveSelf = true;
  

    [System.Serializable]
    public enum UIAniEnum
    {
        动画,
        移动,
        缩放,
        旋转,
        透明,
    }

    /// <summary>
    /// Rest values captured by Init; every end state and every tween target is taken from these
    /// fields.
    /// </summary>
    private Vector3 initPosV3;
    private Vector3 initAngleV3;
    private Vector3 initScaleV3;
    /// <summary>
    /// Set only if the target has an Image, RawImage or Text, checked in that order; otherwise it
    /// keeps its default value.
    /// </summary>
    private Color initColor;
    private Animator myAnimator;
    private Image aniImg;
    private RawImage aniRawImg;
    private Text aniTX;
    private bool beAniOver;
    /// <summary>
    /// Guards Init so the rest values are taken only once; recording again later could capture a
    /// mid-animation state as the rest state.
    /// </summary>
    private bool beInit;

    void Awake() {
        // Capturing here takes the layout before any InitAni call has moved the transform.
        Init();
    }

    void OnEnable() {
        if (beAutoSelf) {
            // InitAni(true) first kills tweens left from an earlier enable and snaps to the rest
            // values, then InitAni(false) moves to the start state for DoAni.
            InitAni(true);
            InitAni(false);
            DoAni();
        }
    }

    private void Init()
    {
        if (beInit)
            return;
        beInit = true;
        //初始化
        initPosV3 = new Vector3(aniTF.localPosition.x, aniTF.localPosition.y, aniTF.localPosition.z);
        initAngleV3 = new Vector3(aniTF.localEulerAngles.x, aniTF.localEulerAngles.y, aniTF.localEulerAngles.z);
        initScaleV3 = new Vector3(aniTF.localScale.x, aniTF.localScale.y, aniTF.localScale.z);
        aniImg = aniTF.GetComponent<Image>();
        aniRawImg = aniTF.GetComponent<RawImage>();
        aniTX = aniTF.GetComponent<Text>();
        if (aniImg)
        {
            initColor = new Color(aniImg.color.r, aniImg.color.g, aniImg.color.b, aniImg.color.a);
        }
        else if (aniRawImg)
        {
            initColor = new Color(aniRawImg.color.r, aniRawImg.color.g, aniRawImg.color.b, aniRawImg.color.a);
        }
        else if(aniTX)
        {
            initColor = new Color(aniTX.color.r, aniTX.color.g, aniTX.color.b, aniTX.color.a);
        }
        myAnimator = aniTF.GetComponent<Animator>();
    }
    /// <summary>
    /// With end true the target shows in its finished state; with end false it takes the start
    /// state and the visibility set by beInitActiveSelf.
    /// </summary>
    public void SetInit(bool end)
    {
        InitAni(end);

        if(end)
        {
            aniTF.gameObject.SetActive(true);
        }
        else
        {
            aniTF.gameObject.SetActive(beInitActiveSelf);
        }
    }

    #region Ani操作

    private void InitAni(bool end)
    {
        if (!end)
        {
            beAniOver = false;
            // Awake has not run on an object that was never active, so SetInit can reach this path
            // before the rest values exist; calling Init here records them first.
            Init();

            if (uiAniEnum == UIAniEnum.移动)
            {
                // Example: rest position (0,0,0) with offset (-500,0,0) starts 500 units left, and
                // DoAni slides it back to (0,0,0).
                aniTF.localPosition = initPosV3 + setAniOffestV3;
            }
            else if (uiAniEnum == UIAniEnum.缩放)
            {
                // The offset is used as the whole scale, so (0,0,0) starts the target invisible
                // and DoAni grows it to its rest scale.
                aniTF.localScale = setAniOffestV3;
            }
            else if (uiAniEnum == UIAniEnum.旋转)
            {
                aniTF.localEulerAngles = setAniOffestV3;
            }
            else if (uiAniEnum == UIAniEnum.动画)
            {
                // Keeps the Animator from playing until DoAni re-enables it.
                if (myAnimator)
                    myAnimator.enabled = false;
            }
            else if (uiAniEnum == UIAniEnum.透明)
            {
                if (aniImg)
                {
                    // Keeps the recorded RGB with alpha 0, so DoColor fades in to initColor.
                    aniImg.color = new Color(initColor.r, initColor.g, initColor.b, 0);
                }
                else if (aniRawImg)
                {
                   aniRawImg.color= new Color(initColor.r, initColor.g, initColor.b, 0);
                }
                else if (aniTX)
                {
                    aniTX.color = new Color(initColor.r, initColor.g, initColor.b, 0);
                }

            }
        }
        else
        {
            beAniOver = true;
            // DOKill(false) stops tweens on the transform without jumping them to their end; the
            // end values are then written directly. Colour tweens live on the graphic component,
            // so they are killed separately below.
            aniTF.DOKill(false);
            if (uiAniEnum == UIAniEnum.移动)
            {
                aniTF.localPosition = initPosV3;
            }
            else if (uiAniEnum == UIAniEnum.缩放)
            {
                aniTF.localScale = initScaleV3;
            }
            else if (uiAniEnum == UIAniEnum.旋转)
            {
                aniTF.localEulerAngles = initAngleV3;
            }
            else if (uiAniEnum == UIAniEnum.动画)
            {
                myAnimator.enabled = true;
            }
            else if (uiAniEnum == UIAniEnum.透明)
            {
                if (aniImg)
                {
                     aniImg.DOKill(false);
                     aniImg.color= initColor;
                }
                else if (aniRawImg)
                {
                    aniRawImg.DOKill(false);
                    aniRawImg.color= initColor;
                }
                else if (aniTX)
                {
                    aniTX.DOKill(false);
                    aniTX.color= initColor;
                }
            }
        }
    }
    public void DoAni()
    {
        // An object hidden by SetInit(false) becomes visible here as its effect starts.
        if (!aniTF.gameObject.activeSelf)
        {
            aniTF.gameObject.SetActive(true);
        }
        if (uiAniEnum == UIAniEnum.移动)
        {
            // Tweens only when the target is away from rest and the duration is nonzero; otherwise
            // it snaps and reports finished at once. Unity's Vector3 != compares approximately.
            if (aniTF.localPosition != initPosV3 && aniTime != 0f)
            {
                var tween = aniTF.DOLocalMove(initPosV3, aniTime);
                SetTween(tween.OnComplete(() => { beAniOver=true; }));
            }
            else
            {
                aniTF.localPosition = initPosV3;
                beAniOver = true;
            }
        }
        else if (uiAniEnum == UIAniEnum.缩放)
        {
            if (aniTF.localScale != initScaleV3 && aniTime != 0f)
            {
                // DOScale with a float drives all three axes toward initScaleV3.x.
                var tween = aniTF.DOScale(initScaleV3.x, aniTime);
                SetTween(tween.OnComplete(() => { beAniOver=true; }));
            }
            else
            {
                aniTF.localScale = initScaleV3;
                beAniOver = true;
            }
        }
        else if (uiAniEnum == UIAniEnum.旋转)
        {
            if (aniTF.localEulerAngles != initAngleV3 && aniTime != 0f)
            {
                var tween = aniTF.DOLocalRotate(initAngleV3, aniTime);
                SetTween(tween.OnComplete(() => { beAniOver=true; }));
            }
            else
            {
                aniTF.localEulerAngles = initAngleV3;
                beAniOver = true;
            }
        }
        else if (uiAniEnum == UIAniEnum.动画)
        {
            myAnimator.enabled = true;
            // The Animator runs on its own, so finished is reported immediately rather than when
            // its clip ends.
            beAniOver = true;
        }
        else if (uiAniEnum == UIAniEnum.透明)
        {
            // No duration or current-colour check here, so the fade always goes through a tween,
            // even one of zero length.
            if (aniImg)
            {
                SetTween(aniImg.DOColor(initColor, aniTime).OnComplete(() => { beAniOver=true; }));
            }
            else if (aniRawImg)
            {
                SetTween(aniRawImg.DOColor(initColor, aniTime).OnComplete(() => { beAniOver = true; }));
            }
            else if (aniTX)
            {
                SetTween(aniTX.DOColor(initColor, aniTime).OnComplete(() => { beAniOver = true; }));
            }
        }
    }

    /// <summary>
    ///  判断动画效果是否执行完毕
    /// </summary>
    public bool BeAniOver()
    {
        return beAniOver;
    }


    /// <summary>
    /// Applies the shared options to each tween DoAni creates, right after creation and before
    /// DOTween starts updating it.
    /// </summary>
    private void SetTween(Tween tween) {
        if (beLoop) {
            tween.SetLoops(-1);
        }
        if (beUnscaleTime) {
            tween.SetUpdate(true);
        }
        tween.SetEase(ease);
    }
    #endregion
}
