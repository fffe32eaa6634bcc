/*
 * A floating number that, on each activation, tweens its inner hurtNum sideways and upward, then
 * deactivates after showTime plus deadTime. Update keeps it over the world point it was spawned at
 * by projecting that point through the main camera into the UI camera.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UINumber : MonoBehaviour {

    private Vector3 TFScreenPosition;

    private Vector3 TFWorldPosition;

    public Image[] NumImage;

    public UiMgr.NumSpriteEnum color;

    public Transform hurtNum;

    private Vector3 inithurtNumLocalV3;

    public float showTime;

    public float deadTime;

    public float Xmove;

    public float Ymove;

    private float distanceX;

    private bool isStarted;



    private AnimatorStateInfo CurAnimatorStateInfo;

    private void Awake()
    {
        inithurtNumLocalV3 = hurtNum.localPosition;
    }
    private void OnEnable()
    {
        // OnEnable runs before Start on the first activation, so isStarted keeps SetInit from
        // running twice at that point. Later re-enables from the pool start the animation here.
        if (isStarted)
        {
            SetInit();
        }
    }

    private void Start()
    {
        isStarted = true;
        SetInit();
    }

    private void SetInit()
    {
        TFWorldPosition = transform.position;
        Quaternion tempQ = Quaternion.Euler(Vector3.zero);
        if (Data.self.CurPlayer != null)
        {
            tempQ = Data.self.CurPlayer.transform.rotation;
        }
        // A nonzero y in the player's rotation quaternion mirrors the sideways move, so the number
        // drifts the other way.
        distanceX = tempQ.y != 0 ? -Xmove : Xmove;
        // Restoring the local position cached in Awake makes every reuse start from the same
        // point.
        hurtNum.localPosition = inithurtNumLocalV3;
        hurtNum.DOLocalMove(new Vector3(hurtNum.localPosition.x + distanceX, hurtNum.localPosition.y + Ymove, hurtNum.localPosition.z), showTime).SetEase(Ease.OutCubic);
        Tool.SetCoroutine(this, () =>
        {
            transform.DOKill();
            gameObject.SetActive(false);
        }, showTime + deadTime);
    }

    private void Update()
    {
        if (Camera.main==null)
        {
            return;
        }
        Vector3 TFScreenPosition = Camera.main.WorldToScreenPoint(TFWorldPosition);
        TFScreenPosition = UiMgr.self.UICamera.ScreenToWorldPoint(TFScreenPosition);
        // z is fixed at 1 after the projection.
        TFScreenPosition.z = 1;
        transform.position = TFScreenPosition;
    }

    public void SetImaNum(int num)
    {
        SpriterNumberMgr.self.SetImageNumber(num, NumImage, color, false, false);
    }
}
