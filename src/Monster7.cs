/*
 * Sky enemy that only sets its Monster7 flag during awake, leaving all other behaviour to
 * SkyEnemy.
 */
using UnityEngine;

public class Monster7 : SkyEnemy {

    protected override void SubAwake()
    {
        isMonster7 = true;

    }
}
