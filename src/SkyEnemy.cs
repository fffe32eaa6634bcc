/*
 * Flying enemy base. On enable it turns off gravity, raises itself flyheigh above the player's y,
 * runs the base enable, and then places its shadow at the player's height. Hurt types are ignored
 * while it is rising, being pulled or already debuffed; otherwise Red turns it red and HardHurt
 * puts it in Hurt. It never creates a bubble.
 */
using UnityEngine;

public class SkyEnemy : Enemy {

    public float flyheigh;
    protected override void SubOnEnable()
    {
        myRigidbody.useGravity = false;
        // Height is relative to the player's current y; for example, player y 0 and flyheigh 3 put
        // it at y 3.
        Tool.SetPositionY(myTF, Data.self.CurPlayer.myTF.position.y +
            flyheigh);
        base.SubOnEnable();
        SetShadowPos();
    }

    //影子高度与主角一致
    public void SetShadowPos()
    {
        if (shadowTF)
            shadowTF.position = new Vector3(myTF.position.x, Data.self.CurPlayer.myTF.position.y, myTF.position.z);
    }

    public override void SetAttackTarget()
    {

        base.SetAttackTarget();
    }

    protected override void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm)
    {
        // Any active debuff blocks a new hurt reaction, as do the Up and Adsorption states.
        if (curStateType == StateEnum.Up || curStateType == StateEnum.Adsorption || curDebuffType != HurtType.NULL)
            return;
        switch (hurtType)
        {
            case HurtType.Red:
                SetTurnRed();
                break;
            case HurtType.HardHurt:
                SetState(StateEnum.Hurt);
                break;
        }
    }

    /// <summary>
    /// 天空敌机是没有的,默认不可以被吸附
    /// </summary>
    /// <returns></returns>
    public override bool CreateBubble()
    {
        // Always refuses, so sky enemies never get a bubble.
        return false;
    }
}
