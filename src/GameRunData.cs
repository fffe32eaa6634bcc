/*
 * Holds fly-camera offset and move-speed settings, and publishes the most recently awakened
 * instance through the static self field.
 */
using UnityEngine;

public class GameRunData : MonoBehaviour {

    public static GameRunData self;

    #region Constant变量
    public float FlyCameraOffestY = 5;
    public float FlyCameraOffestMoveSpeed = 1;
    public float FlyCameraOffestMoveASpeed = 1;
    #endregion

    private void Awake()
    {
        self = this;
    }
}
