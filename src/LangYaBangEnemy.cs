/*
 * Enemy subclass holding the combo effect object, its show time and the combo sound used by
 * LangYaBangEnemyCombo; it hides the effect whenever the enemy is enabled.
 */
using UnityEngine;

public class LangYaBangEnemy : Enemy
{
    public GameObject combEffect;
    [Range(0, 1)]
    public float showComboEffectTime = 0;
    public AudioClip combAC;


    protected override void SubOnEnable()
    {
        if (combEffect)
        {
            combEffect.SetActive(false);
        }
    }

}
