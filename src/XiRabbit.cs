/*
 * Rabbit-pulling effect of the rhino enemy's skill 2. Each time it is enabled it makes a rabbit
 * fly toward target at speed and plays its sound. It uses the enemy's reserved rabbitTarget or,
 * failing that, the nearest free rabbit.
 */
using UnityEngine;
/// <summary>
/// 犀牛型奇怪
/// 召唤兔兔的技能2
/// </summary>
public class XiRabbit : MonoBehaviour
{
    public XiChenQiEnemy enemy;
    public float speed;
    public Transform target; //召唤兔兔的位置

    public AudioClip xiRabbitAC;

    private void OnEnable()
    {
        // Unity's object truth test also treats a destroyed rabbit as absent.
        if (enemy.rabbitTarget)
        {
            enemy.rabbitTarget.SetFly(target, speed);

            SoundEffectMgr.self.SetPlayEffectAC(xiRabbitAC);
        }
        else
        {
            // The fallback rabbit is not stored in enemy.rabbitTarget here.
            RabbitBase rabbit = enemy.GetTargetRabbit();
            if (rabbit)
            {
                rabbit.SetFly(target, speed);

                SoundEffectMgr.self.SetPlayEffectAC(xiRabbitAC);
            }

        }
    }
}
