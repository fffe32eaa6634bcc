/*
 * Shows the incoming-wave warning, using the final-wave image when the wave number equals the
 * maximum, and hides itself once its animation finishes one cycle.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskTip : MonoBehaviour
{
    public Transform waveNear;

    public Animator myAnimator;

    public RawImage waveImg;

    public SpriteNumber waveNums;

    public Texture[] waveType;

    private AnimatorStateInfo curAnimatorStateInfo;

    private void Update()
    {
        checkTaskTip();
    }

    private void checkTaskTip()
    {
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (curAnimatorStateInfo.normalizedTime >= 1f)
        {
            gameObject.SetActive(false);
        }
    }

    public void showTaskTip(int wavenums,int maxwave)
	{
        waveNear.gameObject.SetActive(true);
		// Example: wave 5 of 5 shows waveType[1] with no count, while wave 3 of 5 shows the number
		// 3 with waveType[0].
		if(wavenums == maxwave)
		{
            waveImg.texture = waveType[1];
            waveNums.gameObject.SetActive(false);
        }
		else
		{
            waveNums.setNumber(wavenums);
            waveNums.gameObject.SetActive(true);
            waveImg.texture = waveType[0];
		}
        gameObject.SetActive(true);
    }
}
