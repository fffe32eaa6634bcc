/*
 * DoSlowmotion saves the current timeScale and fixedDeltaTime, drops timeScale to slowdownFactor
 * and disables buttons. Update then waits keepTm real seconds and raises timeScale by
 * 1/slowdownLength per real second; once it clamps at 1, it restores the saved values and
 * re-enables buttons.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{

    //倍减因素
    public float slowdownFactor = 0.05f;
    //减速长度
    public float slowdownLength = 2f;
    //减速等待时间
    public float keepTm = 1f;

    bool isUpdate;
    float keepLeft;
    float oriTimeScale;
    float oriFixedDeltaTime;

    // Update is called once per frame
    void Update()
    {
        if (!isUpdate)
            return;

        keepLeft -= Time.unscaledDeltaTime;
        if (keepLeft >= 0)
            return;

        Time.timeScale += (1f / slowdownLength) * Time.unscaledDeltaTime;
        Time.timeScale = Mathf.Clamp(Time.timeScale, 0f, 1f);

        if (Time.timeScale == 1f)
        {
            Time.timeScale = oriTimeScale;
            Time.fixedDeltaTime = oriFixedDeltaTime;
            isUpdate = false;
            Data.self.beBtnDisable = false;
        }
    }

    public void DoSlowmotion()
    {
        // A call during an active slowdown keeps the first saved values and only restarts the
        // wait.
        if (!isUpdate)
        {
            oriTimeScale = Time.timeScale;
            oriFixedDeltaTime = Time.fixedDeltaTime;
        }
        isUpdate = true;
        keepLeft = keepTm;

        Time.timeScale = slowdownFactor;
        // Keeps the physics step in step with the slowdown: 0.05 × 0.02 = 0.001 seconds.
        Time.fixedDeltaTime = Time.timeScale * .02f;
        Data.self.beBtnDisable = true;
    }

}
