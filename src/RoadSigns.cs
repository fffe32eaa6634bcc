/*
 * Shows a distance sign with its number and one random icon. OnEnable hides every icon so a pooled
 * sign shows only the one SetData picks. Once outside the camera and behind the player in attack
 * mode, the sign returns itself to the pool three seconds later.
 */
using UnityEngine;

public class RoadSigns : MonoBehaviour
{
    public GameObject[] icon;
    public TextMesh num;
    [CNName("出屏幕后延迟消失时间")]
    public float destroyTime;

    private bool isHide;

    void Start()
    {

    }

    void OnEnable()
    {
        for (int i = 0; i < icon.Length; i++)
        {
            icon[i].SetActive(false);
        }
        isHide = false;
    }

    void Update()
    {
        if (Data.self.CurPlayer == null)
            return;

        if (Tool.CheckInCamera(transform, Mathf.Abs(transform.position.x - Camera.main.transform.position.x)) == false)
        {
            if (transform.position.z < Data.self.CurPlayer.transform.position.z && isHide == false && Data.self.isAttackMode == true)
            {
                // isHide stops a second delayed hide from being queued while the first is pending.
                EndLessModeMgr.Instance.HidePoolItem(gameObject, 3);
                isHide = true;
            }
        }
    }

    public void SetData(int dis)
    {
        num.text = dis + "M";
        icon[UnityEngine.Random.Range(0, icon.Length)].SetActive(true);
    }
}
