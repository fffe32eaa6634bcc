/*
 * Heavy hit reaction. On entry, if the hurt sound is off cooldown, it sets the sheep to Hurt and
 * plays a random clip. The player goes back to Move when the clip ends.
 */
using UnityEngine;

public class HardHurtPlayer : StateMachineBehaviour
{
    public AudioClip[] hardHurtAudio;
    public float hurtAcCD;
	//初始化 
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if(Data.self.CurPlayer.isCanPlayHurtAC)
        {
            if (Data.self.CurPlayer.sheep && Data.self.CurPlayer.sheepObj != null)
                Data.self.CurPlayer.sheep.SetStateType(Sheep.StateType.Hurt);
            if (hardHurtAudio.Length > 0) SoundEffectMgr.self.SetPlayEffectAC(hardHurtAudio[Random.Range(0, hardHurtAudio.Length)]);
            // Blocks further hurt sounds; the callback given to Tool.SetCoroutine with hurtAcCD is
            // what re-enables them.
            Data.self.CurPlayer.isCanPlayHurtAC = false;
            Tool.SetCoroutine(Data.self.CurPlayer, () => { Data.self.CurPlayer.isCanPlayHurtAC = true; }, hurtAcCD, false);
        }

    }
    //主循环
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.HardHurt) return;
        if (stateInfo.normalizedTime >= 1)
            Data.self.CurPlayer.SetState(Player.StateEnum.Move);

    }
}
