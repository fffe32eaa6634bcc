/*
 * Animator state behaviour. Once the state's normalized time reaches 1, it sets the win flag,
 * shows the win panel unless isDirectStart is set, and recycles or destroys the animator's parent
 * object. isStart makes this happen only once per entry into the state.
 */
using UnityEngine;

public class WinCameraFsm : StateMachineBehaviour {
    bool isStart;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        isStart = true;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1 && isStart)
        {
            Data.self.isGameWin = true;

            if (!Data.self.isDirectStart)
            {
                GamePanel.self.showGameWin();
            }
            else
            {
                Debug.Log("胜利了");
            }

              isStart = false;
               Pool.SetRecycleOrDestroy(animator.transform.parent.gameObject);
        }
    }
}
