/*
 * Collectible prop that the magnet system can pull in and that applies its effect when the player
 * touches it. OnInit registers it in Data's attract list and OnDispose removes it. SetBeAttract
 * removes it early and marks it as attracted, and after that GetIsCanDoubleSpeed turns off double
 * speed.
 */
using KV;
using UnityEngine;

public class Props : ObjectBase, IAttract
{
    public enum PropType
    {
        Accelerate,
        Shield,
        Magnet,
        Shotgun,
        Gem,
    }

    public PropType propType;
    private bool isBeAttract;
    public float attractSpeed;
    [VisibilityWithEnum("propType", true, new int[] { (int)PropType.Accelerate })]
    public float accelerateTm;

    [VisibilityWithEnum("propType", true, new int[] { (int)PropType.Shield })]
    public float shieldTm;
    [VisibilityWithEnum("propType", true, new int[] { (int)PropType.Shield })]
    public int shieldVal;
    [VisibilityWithEnum("propType", true, new int[] { (int)PropType.Magnet })]
    public float attractTm = 10;

    protected override void OnInit()
    {
        isBeAttract = false;
        Data.self.AddToAttract(this);
    }

    protected override void OnDispose()
    {
        Data.self.RemoveFromAttract(this);
    }

    protected override void UpdateLogic()
    {
    }

    public void SetBeAttract()
    {
        // Runs only once per prop; later calls return before touching movePathControl or the
        // attract list again.
        if (isBeAttract)
            return;
        ////////////修复加速不停止问题，先关闭加速
        if (!isAccelerate)
        {
            // SetTargetDead is called only when the prop is not accelerating; isAccelerate is
            // cleared right after in both cases.
            movePathControl.SetTargetDead();
        }
        isAccelerate = false;
        isBeAttract = true;
        Data.self.RemoveFromAttract(this);
    }

    public Vector3 GetPos()
    {
        return myTF.position;
    }

    protected override bool GetIsCanDoubleSpeed()
    {
        return !isBeAttract;
    }
//加速道具
    public AudioClip propAC;//加速音效
    private void OnTriggerEnter(Collider other)
    {
        // isDead makes the pickup happen once even if the trigger fires again before the object is
        // deactivated.
        if (other.CompareTag("Player") && !isDead)
        {
            isDead = true;
            
            SetEffect();
            
            //播放道具加速音效
            if (propAC)
            {
                SoundEffectMgr.self.SetPlayEffectAC(propAC);
            }
            // The object is deactivated, not destroyed, after its effect and sound have started.
            gameObject.SetActive(false);
        }
    }

    private void SetEffect()
    {
        switch (propType)
        {
            case PropType.Accelerate:
                FlyShootModel.self.SetAccelerateMode(true, accelerateTm);
                break;
            case PropType.Magnet:
                break;
            case PropType.Shield:
                break;
            case PropType.Shotgun:
                break;
            case PropType.Gem:
                LItemManager.Instance.AddItem(1, 1);
                break;
        }
    }

    public void SetDouble(float speedAdd)
    {
        SetDoubleSpeed(speedAdd);
    }

    public void StartAttract(bool start)
    {
    }
}
