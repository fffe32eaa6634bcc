/*
 * Drives a supply station's animator. It stays idle during the ComeIn, Transform and Null states,
 * then turns on the effect and cycles between Idle1 and Idle2 on timers. Idle1ToIdle2time
 * accumulates in both idle states, while jumpTime counts only in Idle2 and gates the random Show
 * and Welcome states. StationAni clears the bool parameters when those states are entered.
 */
using UnityEngine;

public class Station : MonoBehaviour
{
    Animator myAnimator;
    [CNName("切换到welcome的时间")]
    public float toWelcomeTime = 10;
    [CNName("切换到welcome的概率")]
    public float toWelcomeRate = 1;
    [CNName("idle2存在的时间")]
    public float idle2ExistTime = 10;
    [CNName("切换到show的时间")]
    public float toShowTime = 10;
    [CNName("切换到show的概率")]
    public float toShowRate = 1;
    [CNName("idle1存在的的时间")]
    public float idle1ExistTime = 10;

    float Idle1ToIdle2time;
    float jumpTime;

    public GameObject effect;
    AnimatorStateInfo aniInfo;

    bool isPlayShowEnd;
    bool isPlayWelcomeEnd;

    void Awake()
    {
        myAnimator = transform.GetComponentInChildren<Animator>();
    }

    void Start()
    {

    }

    void OnEnable()
    {
        // Resetting to Null makes a reused pooled station wait for SetComeIn before playing again.
        myAnimator.Play("Null");
        isPlayShowEnd = false;
        isPlayWelcomeEnd = false;
        effect.SetActive(false);
    }

    void Update()
    {
        aniInfo = myAnimator.GetCurrentAnimatorStateInfo(0);

        if (aniInfo.IsName("ComeIn") || aniInfo.IsName("Transform") || aniInfo.IsName("Null"))
        {
            return;
        }

        if (effect.activeSelf == false)
        {
            effect.SetActive(true);
        }

        if (aniInfo.IsName("Idle2") || aniInfo.IsName("Idle1"))
        {
            Idle1ToIdle2time += Tool.deltaTime;
        }

        if (aniInfo.IsName("Idle2"))
        {
            jumpTime += Tool.deltaTime;
        }

        // Show and Welcome share one draw per frame. With rates 0.3 and 0.5, a draw of 0.4 allows
        // only Welcome.
        float randomNum = UnityEngine.Random.Range(0f, 1f);
        // Outside Idle1, for example in Idle2, passing idle2ExistTime fires beTakeUp and resets
        // the counters and the one-shot flags.
        if (Idle1ToIdle2time > idle2ExistTime && !aniInfo.IsName("Idle1"))
        {
            myAnimator.SetTrigger("beTakeUp");
            Idle1ToIdle2time = 0;
            isPlayShowEnd = false;
            isPlayWelcomeEnd = false;
            jumpTime = 0;
            return;
        }

        // From Idle1, passing idle1ExistTime fires beThrow and sets beIdle2.
        if (Idle1ToIdle2time > idle1ExistTime
            && !aniInfo.IsName("Idle2")
            && !aniInfo.IsName("Show")
            && !aniInfo.IsName("Welcome"))
        {
            if (aniInfo.IsName("Idle1"))
                myAnimator.SetTrigger("beThrow");
            myAnimator.SetBool("beIdle2", true);
            Idle1ToIdle2time = 0;
            jumpTime = 0;
        }

        // isPlayShowEnd limits Show to once per Idle2 stay, until beTakeUp clears it.
        if (aniInfo.IsName("Idle2") && jumpTime > toShowTime && !aniInfo.IsName("Show") && randomNum < toShowRate && !isPlayShowEnd)
        {
            myAnimator.SetBool("beShow", true);
            isPlayShowEnd = true;
        }

        if (aniInfo.IsName("Idle2") && jumpTime > toWelcomeTime && !aniInfo.IsName("Welcome") && randomNum < toWelcomeRate && !isPlayWelcomeEnd)
        {
            myAnimator.SetBool("beWelcome", true);
            isPlayWelcomeEnd = true;
        }
    }

    public void SetComeIn()
    {
        // The entrance starts with beTransform. CheckStation calls this once the animation
        // distance is reached.
        myAnimator.SetTrigger("beTransform");
    }

    public void ShowWindows(bool show)
    {
        if (show)
        {
            Debug.Log("SHOW");
        }
        else
        {
            Debug.Log("HIDE");
        }
    }
}
