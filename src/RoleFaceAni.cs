/*
 * Shows a pooled face-expression UI object that follows a world target on screen. SetShow spawns
 * it from Data.self.uiPool under the config's parent and calls SetInit. SetInit turns on only the
 * first FaceUIShow entry that matches the asked FaceEnum, mirrors it when beLeft is set, and plays
 * its appear animation. Each Update maps the target's world position plus offset through the main
 * camera into the UI camera's space, and counts down showTM. The object is recycled when the
 * target goes inactive, the timer runs out, or the target Player turns away from the facing it had
 * at start.
 */
using UnityEngine;

public class RoleFaceAni : MonoBehaviour
{

    public Animator faceAnimator;

    public FaceUIShow[] faceUIShow;


    Transform myTF;

    [System.Serializable]
    public enum FaceEnum
    {
        流汗,
        振奋,
        疑惑,
        高兴,
        待机1,
        待机2
    }

    [System.Serializable]
    public class FaceUIShow
    {
        public FaceEnum faceEnum;
        public GameObject faceShow;
        public string appearAniName;
    }

    public class FaceShowConfig
    {
        public FaceEnum faceEnum;
        public Transform parentTF;
        public Transform targetTF;
        public float showTM;
        public Vector3 offestPosV3;
        public bool beLeft;

        public FaceShowConfig(FaceEnum faceEnum, Transform parentTF, Transform targetTF, float showTM, Vector3 offestPosV3, bool beLeft)
        {
            this.faceEnum = faceEnum;
            this.parentTF = parentTF;
            this.targetTF = targetTF;
            this.showTM = showTM;
            // The offset always gains 5 units of height. When the current player is car id 5, it
            // then drops 10 on y and gains 5 on z. This checks the current player, not the target.
            this.offestPosV3 = offestPosV3 + new Vector3(0, 5, 0);
            if (Data.self.CurPlayer.curType == RoleType.T_Car && Data.self.CurPlayer.id == 5)  //长颈车特殊处理
            {
                this.offestPosV3 -= new Vector3(0, 10, -5);
            }
            this.beLeft = beLeft;
        }
    }

    FaceShowConfig faceShowConfig;

    bool beRight;
    Player parentBiont;
    private void Awake()
    {
        myTF = transform;
    }


    public void SetInit(FaceShowConfig _faceShowConfig)
    {
        faceShowConfig = _faceShowConfig;
        // The starting facing is stored so that Update can end the face as soon as IsLookRight no
        // longer matches it.
        beRight = faceShowConfig.beLeft;
        // If the target has no Player component this stays null and the facing check in Update is
        // skipped.
        parentBiont = faceShowConfig.targetTF.GetComponent<Player>();
        // All faces are hidden first because the object is pooled and may still show the face from
        // its last use.
        HideTransform();
        for (int i = 0; i < faceUIShow.Length; i++)
        {
            if (faceUIShow[i].faceEnum == _faceShowConfig.faceEnum)
            {
                faceUIShow[i].faceShow.SetActive(true);
                if (_faceShowConfig.beLeft)
                {
                    faceUIShow[i].faceShow.transform.localEulerAngles = new Vector3(0, 180, 0);
                }
                else
                {
                    faceUIShow[i].faceShow.transform.localEulerAngles = Vector3.zero;
                }
                if (faceAnimator)
                {
                    faceAnimator.Play(faceUIShow[i].appearAniName, -1, 0);
                }
                break;
            }
        }
    }

    private void Update()
    {
        if (!faceShowConfig.targetTF.gameObject.activeSelf)
        {
            SetOver();
            return;
        }
        Vector3 tempV3 = Vector3.zero;
        tempV3 = Camera.main.WorldToScreenPoint(faceShowConfig.targetTF.position + faceShowConfig.offestPosV3);
        tempV3 = UiMgr.self.UICamera.ScreenToWorldPoint(tempV3);
        // z is fixed at 1 so the face keeps a set depth in front of the UI camera whatever the
        // converted point was.
        tempV3.z = 1;
        transform.position = tempV3;
        // The countdown is written back into the config object itself.
        faceShowConfig.showTM -= Time.deltaTime;
        if (faceShowConfig.showTM <= 0)
        {
            SetOver();
        }
        if (parentBiont != null && parentBiont.IsLookRight != beRight)
        {
            SetOver();
        }
    }

    void HideTransform()
    {
        for (int i = 0; i < faceUIShow.Length; i++)
        {
            faceUIShow[i].faceShow.SetActive(false);
        }
    }

    void SetOver()
    {
        Pool.SetRecycleOrDestroy(gameObject);
    }

    public static void SetShow(FaceShowConfig faceShowConfig)
    {

        GameObject tempObj = Data.self.uiPool.SetSpawn(UiMgr.self.roleFaceAniObj, Vector3.zero, Quaternion.identity, faceShowConfig.parentTF, true);
        // SetInit runs only if the spawned prefab carries this component. Otherwise the object is
        // left spawned and uninitialised.
        if (tempObj.GetComponent<RoleFaceAni>())
        {
            tempObj.GetComponent<RoleFaceAni>().SetInit(faceShowConfig);
        }
    }
}
