/*
 * Animal inside a Cage. SetDown, called when the cage breaks, detaches it and makes it fall until
 * it reaches the player's shadow height. It then plays Rescued, triggers the cage's save effect
 * and thankAC at 40% of that clip, and at the clip's end flees while dropping coins every
 * perCreatCoinTime until escapeTm runs out. The idle clips choose Idle or IdleSpecial at random on
 * each loop. GamePanel's help indicator shows only before escape and while the squirrel is off
 * camera more than 20 units behind the player.
 */
using UnityEngine;
using System;

public class Squirrel : MonoBehaviour
{
    private Transform myTF;

    private Animator animator;
    private AnimatorStateInfo stateInfo;

    public float downSpeed;
    private bool isDown;
    public float escapeSpeed;
    public float escapeTm;
    private float endEscapeTm;

    //Cage
    private Cage cage;
    /// <summary>
    /// Reset only in Awake, so the saved effect and thank sound play once in the object's lifetime.
    /// </summary>
    private bool isPlaySavedAC;

    public float perCreatCoinTime;
    public GameObject coinObj;
    private float coinTm;    

    public AudioClip thankAC;
    private bool beHasEscape;

    void Awake()
    {
        myTF = transform;
        animator = GetComponentInChildren<Animator>();
        isDown = false;
        isPlaySavedAC = false;
        cage = GetComponentInParent<Cage>();
        beHasEscape = false;
    }
    private void OnEnable()
    {
        beHasEscape = false;
    }

    void Update()
    {
        // stateInfo is read before any Play in this frame, so state changes made below are seen
        // only on later frames.
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);

        if (isDown)
        {
            myTF.Translate(Vector3.down * downSpeed * Tool.deltaTime);
            if (myTF.position.y <= Data.self.CurPlayer.shadowTF.position.y)
            {
                cage.SetPlayBom();
                isDown = false;
                animator.Play("Rescued", -1, 0);
                Tool.SetLocalPositionY(animator.transform, 0);

                // After 0.5 s, the latest stored stateInfo is checked, and Rescued is replayed if
                // the animator has not entered it.
                Tool.SetCoroutine(this, delegate 
                {
                    if (!stateInfo.IsName("Rescued"))
                    {
                        animator.Play("Rescued", -1, 0);
                    }
                }, 0.5f);
            }
        }
        if (stateInfo.IsName("Idle") || stateInfo.IsName("IdleSpecial"))
        {
            if (stateInfo.normalizedTime >= 1)
            {
                // Range(0, 2) returns 0 or 1, giving an even split between Idle and IdleSpecial.
                int idleI = UnityEngine.Random.Range(0, 2);
                if (idleI == 0)
                {
                    animator.Play("Idle", -1, 0);
                }
                else
                {
                    animator.Play("IdleSpecial", -1, 0);
                }
            }
        }

        if (stateInfo.IsName("Rescued"))
        {
            // Because the next branch is else-if, a frame that fires the sound skips the end
            // check, so escape starts on a later frame.
            if (stateInfo.normalizedTime >= 0.4f && !isPlaySavedAC)
            {
                isPlaySavedAC = true;
                cage.SetSaved();
                SoundEffectMgr.self.SetPlayEffectAC(thankAC);
            }
            else if (stateInfo.normalizedTime >= 1)
            {
                animator.Play("Escape", -1, 0);
                endEscapeTm = escapeTm + Tool.time;
               

                cage.transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
                // The animator is detached with its world position kept, so it moves off on its
                // own while the cage is rotated separately.
                animator.transform.SetParent(null, true);
                animator.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));

                coinTm = 0;
            }
        }

        if (stateInfo.IsName("Escape"))
        {
            coinTm += Tool.deltaTime;
            if (coinTm > perCreatCoinTime)
            {
                coinTm = 0;
                CreatCoin();
            }
            // The flee direction is the animator's local left after the 90-degree turn applied
            // when Rescued ends.
            animator.transform.Translate(Vector3.left * escapeSpeed * Tool.deltaTime);
            if (Tool.time >= endEscapeTm)
            {
                gameObject.SetActive(false);
                animator.gameObject.SetActive(false);
            }
        }
        CheckShowHelpAni();
    }

    public void CreatCoin()
    {
        GameObject obj = Data.self.objectPool.SetSpawn(coinObj, new Vector3(Data.self.CurPlayer.myTF.position.x, Data.self.CurPlayer.myTF.position.y + 2.3f, animator.transform.position.z), Quaternion.identity, null, true);
    }

    public void  SetDown()
    {
        isDown = true;
        myTF.SetParent(null, true);
        beHasEscape = true;
    }

    private void CheckShowHelpAni()
    {
        if (!beHasEscape)
        {
            if (!CameraMgr.self.IsInCameraView(transform.position.z))
            {
                // For example, with the player at z 100, the help indicator shows only while the
                // squirrel is below z 80 and out of camera view.
                if (myTF.position.z + 20 < Data.self.CurPlayer.myTF.position.z)
                {
                    GamePanel.self.SetShowRabbitHelpAni(gameObject, true);
                }
                else
                {
                    GamePanel.self.SetShowRabbitHelpAni(gameObject, false);
                }
            }
            else
            {
                GamePanel.self.SetShowRabbitHelpAni(gameObject, false);
            }
        }
        else
        {
            GamePanel.self.SetShowRabbitHelpAni(gameObject, false);
        }
    }
}
