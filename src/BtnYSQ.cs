/*
 * Runs a clickable reward button as a per-frame state machine. A click in state 1 shows the
 * background. Update then tweens the button to its parent's anchored position, and the tween's
 * completion starts the Open animation and the particles. When RedParket_Open finishes, the button
 * snaps back to its saved position and opens PanelGiftYSQ. SetOpen and the tween callback set
 * states 2 and 3, Update consumes them, and state 5 only waits for the tween.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class BtnYSQ : MonoBehaviour
{
    public RectTransform partentTrans;
    public RectTransform trans;
    public Transform background;
    public Transform openParticle;
    public Animator myAnimator;
    public AnimatorStateInfo animatorStateInfo;
    [System.NonSerialized]
    public bool beShowYSQBtn;

    //0.匹配到游戏
    //1.能点击打开红包
    //2.已点击打开，但正在移位
    //3.已移位，播放打开动画
    //4.正在播打开动画
    //5.移位动画已开始，等待完成
    int state = 0;

    Vector2 initPos;

    void Awake()
    {
        // Saved once so that every finished open can return the button to where it started.
        initPos = new Vector2(trans.anchoredPosition.x, trans.anchoredPosition.y);
        EventTriggerListener.Get(this.gameObject).onClick = OnButtonClick;
        beShowYSQBtn = ShowGiftBox.self.beShowGiftYSQBtn();
    }

    void OnEnable()
    {
        state = 0;
        openParticle.gameObject.SetActive(false);
        background.gameObject.SetActive(false);

        // When JudgeChannel returns true, the button switches itself off as soon as it is enabled,
        // right after its reset.
        if (AldeniaManager.GetInstance.JudgeChannel())
        {
            gameObject.SetActive(false);
            return;
        }
    }

    void Update()
    {
        if (state == 0)
        {
            myAnimator.SetBool("Open", false);
            state = 1;
        }
        else if (state == 2)
        {
            // State moves to 5 before the tween starts, so later frames cannot start a second
            // tween while the first is running.
            state = 5;
            SetMove();
        }
        else if (state == 3)
        {
            openParticle.gameObject.SetActive(true);
            state = 4;
        }
        else if (state == 4)
        {
            animatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (animatorStateInfo.IsName("RedParket_Open") && animatorStateInfo.normalizedTime >= 1)
            {
                state = 0;
                openParticle.gameObject.SetActive(false);
                background.gameObject.SetActive(false);
                trans.anchoredPosition = new Vector2(initPos.x, initPos.y);
                PanelGiftYSQ.OpenPanel(null);
            }
        }
    }

    public void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == gameObject)
        {
            SetOpen();
        }
    }

    public void SetOpen()
    {
        // Only state 1 accepts a click, so clicks during a running open are ignored.
        if (state != 1)
            return;
        state = 2;
        if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_YSQ)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_YSQ);
        }
        background.gameObject.SetActive(true);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Open_ReadPacket);
    }
    void SetMove()
    {
        trans.DOAnchorPos(new Vector2(partentTrans.anchoredPosition.x, partentTrans.anchoredPosition.y), 0.5f).OnComplete(()=>{ state = 3; myAnimator.SetBool("Open", true); });
    }
}
