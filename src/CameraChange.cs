/****

    镜头动画。

*******/

using UnityEngine;
using DG.Tweening;

/// <summary>
/// Drives the camera rig in LateUpdate with a small state machine keyed on cameraMoveType. In the
/// NOMAL, QUICK and BACK states this object spins about its own vertical axis. In MOVEIN and
/// MOVEOUT the camera itself turns in place while a DOTween moves it. Timed states switch to the
/// next state on their own.
/// </summary>
public class CameraChange : MonoBehaviour
{
    public Transform cameraTF;
    public Transform cameraPosInit;
    public Transform cameraPosUpdate;
    public Transform cameraPosUpdateFor43;
    public PanelCarport panelCarport;
    public ChangeMaterialOffest backBGOffect;

    /// <summary>
    /// Degrees per second, multiplied by Time.deltaTime each frame. The same applies to quickSpeed,
    /// backSpeed and moveAngleSpeed.
    /// </summary>
    public float nomalSpeed;

    public float quickSpeed;
    /// <summary>
    /// quickTime, backTime and moveTime are seconds counted in startTime before a state moves on.
    /// For example, with quickTime 1 at 60 frames per second, QUICK lasts about 60 frames.
    /// </summary>
    public float quickTime;

    public float backSpeed;
    public float backTime;

    public float moveAngleSpeed;
    public float moveTime;

    public float selfRoundTime;

    public float backBGOffectMoveX;
    public float backBGOffectMoveY;

    [System.NonSerialized]
    public CameraMoveType cameraMoveType;

    float startTime;
    /// <summary>
    /// Killed and cleared when MOVEOUT begins.
    /// </summary>
    Tween rotationRoundSelf;

    /// <summary>
    /// One-shot callback, run and cleared the first time any timed state finishes.
    /// </summary>
    System.Action backAction;

    Transform myTF;

    void Awake()
    {
        myTF = transform;
		isInitNormal = false;
		isInitNull =false;
    }

    void LateUpdate()
    {
        cameraMove();
    }

	/// <summary>
	/// The camera's angles are captured the first time NOMAL runs. They are then written back on
	/// every NOMAL frame, which undoes the yaw left by MOVEIN and MOVEOUT.
	/// </summary>
	Vector3 initlocalEulerAnglesNormal;
	bool isInitNormal;
	Vector3 initlocalEulerAnglesNull;
	bool isInitNull;

    void cameraMove()
    {

        // Set only on the frame a timed state ends, after setCameraMoveChange has already switched
        // the state. The callback therefore fires once per transition. In the QUICK to BACK to
        // NOMAL chain it fires when QUICK ends, not when NOMAL is reached.
        bool backFlag = false;
        switch (cameraMoveType)
        {
            case CameraMoveType.NOMAL:
				if(!isInitNormal)
				{
					isInitNormal = true;
					initlocalEulerAnglesNormal = cameraTF.localEulerAngles;
				}
                myTF.RotateAround(myTF.position, new Vector3(0, 1.0f, 0), nomalSpeed * Time.deltaTime);
                // Pins the camera to cameraPosInit every NOMAL frame, overriding any tween still
                // moving it.
                cameraTF.position = cameraPosInit.position;
				cameraTF.localEulerAngles = initlocalEulerAnglesNormal;
                break;

            case CameraMoveType.QUICK:

                myTF.RotateAround(myTF.position, new Vector3(0, 1.0f, 0), quickSpeed * Time.deltaTime);
                startTime += Time.deltaTime;

                if (startTime >= quickTime)
                {
                    backFlag = true;
                    setCameraMoveChange(CameraMoveType.BACK);
                }
                break;

            case CameraMoveType.BACK:

                myTF.RotateAround(myTF.position, new Vector3(0, 1.0f, 0), backSpeed * Time.deltaTime);
                startTime += Time.deltaTime;

                if (startTime >= backTime)
                {
                    backFlag = true;
                    setCameraMoveChange(CameraMoveType.NOMAL);
                }
                break;

            case CameraMoveType.MOVEIN:

                // MOVEIN turns the camera by +moveAngleSpeed and MOVEOUT by -moveAngleSpeed over
                // the same moveTime, so the two roughly cancel. For example, 30 degrees per second
                // over 2 seconds gives 60 degrees in, then 60 degrees back.
                cameraTF.RotateAround(cameraTF.position, new Vector3(0, 1.0f, 0), moveAngleSpeed * Time.deltaTime);
                startTime += Time.deltaTime;

                if (startTime >= moveTime)
                {
                    backFlag = true;
                    // NULL has no case in the switch, so the camera stays put until a new state is
                    // set.
                    setCameraMoveChange(CameraMoveType.NULL);
                }
                break;

            case CameraMoveType.MOVEOUT:

                cameraTF.RotateAround(cameraTF.position, new Vector3(0, 1.0f, 0), -moveAngleSpeed * Time.deltaTime);
                startTime += Time.deltaTime;

                if (startTime >= moveTime)
                {
                    backFlag = true;
                    setCameraMoveChange(CameraMoveType.NOMAL);
                }
                break;
        }

        if (backFlag && backAction != null)
        {
            backAction();
            backAction = null;
        }
    }

    /// <summary>
    /// Every call restarts the timer. Every state except NULL also starts the background offset
    /// scrolling, while NULL stops it.
    /// </summary>
    public void setCameraMoveChange(CameraMoveType type)
    {
        cameraMoveType = type;
        startTime = 0;

        if (type == CameraMoveType.MOVEIN)
        {
            // The UiMgr resolution flag picks which of the two target transforms the camera moves
            // to. The same choice is repeated when NULL is entered.
            if (UiMgr.self.isOriresolution)
            {
                cameraTF.DOMove(cameraPosUpdate.position, moveTime);
            }
            else
            {
                cameraTF.DOMove(cameraPosUpdateFor43.position, moveTime);
            }
        }
        else if (type == CameraMoveType.MOVEOUT)
        {
            cameraTF.DOMove(cameraPosInit.position, moveTime);

            if (rotationRoundSelf != null)
            {
                rotationRoundSelf.Kill();
            }
            rotationRoundSelf = null;
        }

        if (type == CameraMoveType.NULL)
        {
            if (backBGOffect)
            {
                backBGOffect.setMove(0f,0f);
            }

			// Same lazy capture as NOMAL. The position snaps to the MOVEIN target and the first
			// recorded angles are restored.
			if(!isInitNull)
			{
				isInitNull =true;
				initlocalEulerAnglesNull = cameraTF.localEulerAngles;
			}
            cameraTF.position = (UiMgr.self.isOriresolution == true) ? cameraPosUpdate.position : cameraPosUpdateFor43.position;
			cameraTF.localEulerAngles = initlocalEulerAnglesNull;
        }
        else if (backBGOffect)
        {
            backBGOffect.setMove(backBGOffectMoveX, backBGOffectMoveY);
        }

    }

    /// <summary>
    /// Replaces any pending callback. The new one runs at the end of the next timed state.
    /// </summary>
    public void setMoveAction(System.Action action)
    {
        backAction = action;
    }
}
