/*
 * Places up to five dialog boxes in the UI over two boss points and the player. SetShow(index)
 * activates one box, restarts its "Appear" animation and records the world transform it should
 * follow. Each Update re-projects every active box from the world point to a screen point and back
 * through UiMgr's UI camera. Boss boxes use the camera passed to SetShow and player boxes use
 * CameraMgr.self.thisCamera. Enabling hides every box and disabling drops the followed transforms.
 */
using UnityEngine;

public class GetBossRobotDialog : MonoBehaviour {
    public Transform dialog_HuiTL1;
    public Transform dialog_HuiTL2;
    public Vector3 dialog_HuiTL_OffestPosV3;
    public Transform dialog_HongTL;
    public Vector3 dialog_HongTL_OffestPosV3;
    public Transform dialog_Role1;
    public Transform dialog_Role2;
    public Vector3 dialog_Role_OffestPosV3;

    private Transform bossHuiTL;
    private Transform bossHongTL;
    private Transform playerPos;
    private Camera dislogCamera;
    void OnEnable()
    {
        Hide();
    }

    void OnDisable()
    {
        bossHongTL = null;
        bossHuiTL = null;
        playerPos = null;
    }


    public void StopShow()
    {
        this.gameObject.SetActive(false);
        UiMgr.self.uiCanvas_UP.SetShow(false);
    }

    /// <summary>
    /// Index 0 shows HuiTL1, 1 shows HongTL, 3 shows HuiTL2, 4 shows Role1 and 5 shows Role2; any
    /// other index, 2 included, only activates the root.
    /// </summary>
    public void SetShow(int index,Transform posTF, Camera _dislogCamera = null)
    {
        // Used for the boss boxes only; when null, GetUICameraPos places them at Vector3.zero.
        dislogCamera = _dislogCamera;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        if (index == 0)
        {
            bossHuiTL = posTF;
            SetShowAni(dialog_HuiTL1);
        }
        else if (index == 1)
        {
            bossHongTL = posTF;
            SetShowAni(dialog_HongTL);
        }
        else if (index == 3)
        {
            bossHuiTL = posTF;
            SetShowAni(dialog_HuiTL2);
        }
        else if (index == 4)
        {
            // When the current player's type is T_Car, the face point of the Player on its
            // sheepObj is followed instead.
            playerPos = Data.self.CurPlayer.faceShowPoint;
            if (Data.self.CurPlayer.curType == RoleType.T_Car)
            {
                playerPos = Data.self.CurPlayer.sheepObj.GetComponent<Player>().faceShowPoint;
            }
            SetShowAni(dialog_Role1);
        }
        else if (index == 5)
        {
            playerPos = Data.self.CurPlayer.faceShowPoint;
            if (Data.self.CurPlayer.curType == RoleType.T_Car)
            {
                playerPos = Data.self.CurPlayer.sheepObj.GetComponent<Player>().faceShowPoint;
            }
            SetShowAni(dialog_Role2);
        }
    }

    private void SetShowAni(Transform ani)
    {
        ani.gameObject.SetActive(true);
        // Until the next Update projects it, the box sits at local x -1000 instead of wherever it
        // was left.
        ani.localPosition = new Vector3(-1000, 0, 0);
        // Playing with normalizedTime 0 restarts "Appear" from its first frame even if it is
        // already playing.
        ani.GetComponentInChildren<Animator>().Play("Appear",-1,0);
    }

    void Update()
    {
        if (bossHuiTL)
        {
            // Both HuiTL boxes follow the same boss point with the same offset.
            if (dialog_HuiTL1.gameObject.activeSelf)
            {
                dialog_HuiTL1.position = GetUICameraPos(bossHuiTL.position + dialog_HuiTL_OffestPosV3, dislogCamera);
            }
            if (dialog_HuiTL2.gameObject.activeSelf)
            {
                dialog_HuiTL2.position = GetUICameraPos(bossHuiTL.position + dialog_HuiTL_OffestPosV3, dislogCamera);
            }
        }
        if (dialog_HongTL&& dialog_HongTL.gameObject.activeSelf)
        {
            dialog_HongTL.position = GetUICameraPos(bossHongTL.position + dialog_HongTL_OffestPosV3, dislogCamera);
        }
        if (dialog_Role1.gameObject.activeSelf)
        {
            var v3 = Vector3.zero;
            // For a T_Car player whose id is 5, an extra offset of (0,-10,3) is added to the
            // followed point.
            if(Data.self.CurPlayer.curType == RoleType.T_Car
                && Data.self.CurPlayer.id == 5)
            {
                v3 = new Vector3(0.00f, -10.00f, 3.00f);
            }
            dialog_Role1.position = GetUICameraPos(playerPos.position + dialog_Role_OffestPosV3 + v3, CameraMgr.self.thisCamera);
        }
        if (dialog_Role2.gameObject.activeSelf)
        {
            var v3 = Vector3.zero;
            if (Data.self.CurPlayer.curType == RoleType.T_Car
                && Data.self.CurPlayer.id == 5)
            {
                v3 = new Vector3(0.00f, -10.00f, 3.00f);
            }
            dialog_Role2.position = GetUICameraPos(playerPos.position + dialog_Role_OffestPosV3 + v3, CameraMgr.self.thisCamera);
        }
    }

    /// <summary>
    /// Converts a world point to a screen point through the scene camera, then to a world point of
    /// the UI camera at that screen position, with z forced to 1; it returns Vector3.zero when no
    /// scene camera is given.
    /// </summary>
    private Vector3 GetUICameraPos(Vector3 scenePos, Camera seceneCamera)
    {
        if (seceneCamera == null)
        {
            return Vector3.zero;
        }
        Vector3 UIPos = Vector3.zero;
        UIPos = seceneCamera.WorldToScreenPoint(scenePos);
        UIPos =UiMgr.self.UICamera.ScreenToWorldPoint(UIPos);
		UIPos.z = 1f;
        return UIPos;
    }

    /// <summary>
    /// The boxes stay hidden until SetShow reactivates them one by one.
    /// </summary>
    private void Hide()
    {
        dialog_HuiTL1.gameObject.SetActive(false);
        dialog_HuiTL2.gameObject.SetActive(false);
        dialog_HongTL.gameObject.SetActive(false);
        dialog_Role1.gameObject.SetActive(false);
        dialog_Role2.gameObject.SetActive(false);
    }
}
