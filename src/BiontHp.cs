/*
 * Draws a head-up health bar for a Biont and manages its pooled instance. ShowHpBar.OnInit takes a
 * bar from Data.self.uiPool, or reuses its cached one, and binds it through setFatherTF.
 * ChangeBloodBar shows the bar, UpdateBloodBar hides it after ShowTime, and SetDispose recycles
 * it. While bound, BiontHp.Update places the bar over the Biont in UI space and sets the fill to
 * curHp over maxHp. It also latches a flashing warning look and drains a trailing image toward the
 * fill.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 怪物头上的血条（首先要木马在摄像机的后面即要小于边界
/// </summary>
public class BiontHp : MonoBehaviour
{
    #region 赋值等工具
    /// <summary>
    /// 血条对象
    /// </summary>
    public Transform HpShowTF;
    /// <summary>
    /// 血条
    /// </summary>
    public Transform Hp;
    /// <summary>
    /// 血条
    /// </summary>
    public Sprite[] HpSprite;
    /// <summary>
    /// 血条
    /// </summary>
    public Image HpIma;
    /// <summary>
    /// 底图
    /// </summary>
    public Image HpMutipleIma;
    /// <summary>
    /// 闪烁的底图
    /// </summary>
    public Image FlashIma;
    /// <summary>
    /// 自己血条面板坐标
    /// </summary>
    public Transform WorldBiontTF;
    /// <summary>
    /// 人世间的对象
    /// </summary>
    public Biont WorldBiont;
    /// <summary>
    /// 高度
    /// </summary>
    private float Heigh;
    /// <summary>
    /// 临时变量用血量
    /// </summary>
    private float tempFillAmount;
    /// <summary>
    /// 底图的血量
    /// </summary>
    private float HpMutipleFillAmount;
    /// <summary>
    /// 后面的血条的减少的时间
    /// </summary>
    public float MutipleIntervalTm = 0.05f;
    /// <summary>
    /// 多少时间减一个单位
    /// </summary>
    private float tempMutipleIntervalTm;
    /// <summary>
    /// 警戒线默认是20%
    /// </summary>
    private float warningNum;
    /// <summary>
    /// 是否变黄色预警
    /// </summary>
    private bool isWarning;
    /// <summary>
    /// 临时变量
    /// </summary>
    private Vector3 tempV3 = Vector3.zero;

    /// <summary>
    /// 血条的坐标点
    /// </summary>
    private Transform hpPoint;
    /// <summary>
    /// On the first enable, OnEnable runs before Start, so Start does the setup then. This flag
    /// makes later enables, such as reuse from the pool, rerun SetInit.
    /// </summary>
    private bool isStarted = false;

    #endregion

    private void Start()
    {
        isStarted = true;
        SetInit();
    }

    private void OnEnable()
    {
        if (isStarted)
        {
            SetInit();
        }
        HpShowTF.gameObject.SetActive(true);
        Hp.gameObject.SetActive(true);
    }
    /// <summary>
    /// 开始设置
    /// </summary>
    private void SetInit()
    {
        if (WorldBiontTF == null)
        {
            WorldBiontTF = transform;
        }
    }
    /// <summary>
    /// 设置血条对象的父亲
    /// </summary>
    public void setFatherTF(Biont biont, float heigh, int maxHp, float warning)
    {
        // Resets per-target state so a recycled bar bound to a new Biont starts full and unwarned.
        // This is the only place the warning latch clears.
        isWarning = false;
        WorldBiont = biont;
        WorldBiontTF = biont.myTF;    
        Heigh = heigh;
        HpIma.fillAmount = 1;
        HpMutipleIma.fillAmount = 1;
        HpMutipleFillAmount = 1;
        HpIma.sprite = HpSprite[0];
        warningNum = warning;
        FlashIma.gameObject.SetActive(false);
        HpIma.gameObject.SetActive(true);
    }
    //这样写的血条
    private void Update()
    {        
        // The bar hides itself when its target is gone or inactive, or when there is no main
        // camera. OnEnable restores the child objects when it is enabled again.
        if (WorldBiontTF == null || Camera.main==null || 
            WorldBiont == null || WorldBiont.gameObject.activeSelf == false)
        {
            transform.gameObject.SetActive(false);
            return;
        }
        // Global switch; SetActive is only called when the state actually changes.
        if (Data.self.isNonShowHpTF)
        {
            if (HpShowTF.gameObject.activeSelf)
            {
                HpShowTF.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!HpShowTF.gameObject.activeSelf)
            {
                HpShowTF.gameObject.SetActive(true);
            }
        }
        Vector3 posScreen = Vector3.zero;
        // Heigh lifts the point above the Biont's pivot in world units. The screen point is read
        // back through the UI camera so the bar sits over the Biont, with z fixed at 1.
        posScreen = Camera.main.WorldToScreenPoint(WorldBiontTF.position 
            + new Vector3(0,Heigh,0));//世界坐标从屏幕左下角到UI坐标左上角  
        posScreen = UiMgr.self.UICamera.ScreenToWorldPoint(posScreen);//将摄像机主屏幕坐标系下的坐标转换为摄像机坐  
        posScreen.z = 1;
        transform.position =posScreen;
        // The casts keep the ratio fractional, e.g. curHp 30 and maxHp 100 give 0.3.
        tempFillAmount = (float)WorldBiont.curHp / (float)WorldBiont.maxHp;
        // Latched once. When the ratio first reaches warningNum or lower (e.g. 0.2), the warning
        // sprite is set and FlashIma replaces HpIma. Healing back above the line does not undo
        // this.
        if (!isWarning)
        {
            if (tempFillAmount <= warningNum)
            {
                HpIma.sprite = HpSprite[1];
                isWarning = true;
                FlashIma.gameObject.SetActive(true);
                HpIma.gameObject.SetActive(false);
            }
        }
        if (tempFillAmount != HpIma.fillAmount)
        {
            HpIma.fillAmount = tempFillAmount;
        }
        // FlashIma follows the fill every frame because it stands in for HpIma during warning.
        FlashIma.fillAmount = tempFillAmount;
        showHpMutiple();
    }
    /// <summary>
    /// 显示后面血条的效果
    /// </summary>
    void showHpMutiple()
    {
        // When the wait has run out and the front fill is below the trailing one, one frame's
        // Tool.deltaTime comes off the trailing fill and the wait restarts at MutipleIntervalTm. A
        // drop from 1.0 to 0.6 at about 0.016 per frame takes about 25 such steps, so the back bar
        // lags behind.
        if (tempMutipleIntervalTm > 0)
        {
            tempMutipleIntervalTm -= Tool.deltaTime;
        }
        else
        {
            if (HpIma.fillAmount < HpMutipleIma.fillAmount)
            {
                HpMutipleFillAmount -= Tool.deltaTime;
                HpMutipleIma.fillAmount = HpMutipleFillAmount;
                tempMutipleIntervalTm = MutipleIntervalTm;
            }
        }
    }
}

/// <summary>
/// 怪物血条，包含生成，这里用到死亡优化
/// </summary>
[System.Serializable]
public class ShowHpBar
{
    /// <summary>
    /// 血条
    /// </summary>
    [System.NonSerialized]
    public GameObject MyHPTF;
    /// <summary>
    /// 血条类
    /// </summary>
    [System.NonSerialized]
    public BiontHp bh;
    /// <summary>
    /// 血条的比例
    /// </summary>
    public float hpBarHeight=10;
    /// <summary>
    /// 血条存在的时间
    /// </summary>
    public float ShowTime=2;
    /// <summary>
    /// 显示时间
    /// </summary>
    private float showTime;
    /// <summary>
    /// 低于多少血出现特效
    /// </summary>
    [Range(0, 1)]
    public float HpWarningNum = 0.2f;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="biont"></param>
    /// <param name="maxHp"></param>
    public void OnInit(Biont biont, int maxHp)
    {
        // Spawns only when nothing is cached, so repeated calls rebind the same bar. Afterwards
        // sprite 1 replaces setFatherTF's choice, and the Hp root stays hidden until
        // ChangeBloodBar.
        if (MyHPTF == null || bh==null)
        {
            MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, biont.bodyCenterV3, Quaternion.identity, null, true);
            bh = MyHPTF.GetComponent<BiontHp>();
        }
        bh.setFatherTF(biont, hpBarHeight, maxHp, HpWarningNum);
        bh.HpIma.sprite = bh.HpSprite[1];
        bh.HpMutipleIma.gameObject.SetActive(false);
        bh.FlashIma.gameObject.SetActive(false);
        bh.Hp.gameObject.SetActive(false);
    }
    /// <summary>
    /// 改变血条
    /// </summary>
    public void ChangeBloodBar()
    {
        if (bh)
        {
            bh.Hp.gameObject.SetActive(true);
            showTime = Time.time;
        }
    }
    /// <summary>
    /// 隐藏血条
    /// </summary>
    public void SetBloodDisappear()
    {
        if (bh)
        {
            bh.Hp.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 更新血条显示
    /// </summary>

    public void UpdateBloodBar()
    {
        var showTm = Time.time - showTime;
        // A showTime of 0 means the bar was never shown. Otherwise, a bar shown at 12.0 with
        // ShowTime 2 hides on the first call at 14.0 or later. A ShowTime of -1 hides it on every
        // call.
        if ((showTime != 0 && showTm >= ShowTime)||ShowTime==-1)
        {
            if (MyHPTF && bh)
            {
                bh.Hp.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 销毁
    /// </summary>
    public void SetDispose()
    {
        if (MyHPTF)
        {
            Pool.SetRecycleOrDestroy(MyHPTF);
        }
        // Dropping both references makes the next OnInit spawn a fresh bar.
        MyHPTF = null;
        bh = null;
    }
}
