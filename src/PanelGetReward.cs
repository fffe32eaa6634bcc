/*
 * Reward pop-up that shows either a granted role or a list of items. The static OpenPanel finds
 * and caches the panel instance. openPanel then stores the data, hides every piece and starts the
 * appear sequence: title, item or role group, items one by one, tip, and finally buttons. Clicks
 * are ignored until that sequence sets canClick. With neither a role nor a video reward, only a
 * back button appears and the panel closes itself after showTime seconds. Closing also backs out
 * of the seven-day login panel if it is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelGetReward : PanelBase
{
    public const string panelName = "PanelSevenLoginGet";
    public static PanelGetReward self;

    public GameObject rewardItemObj;
    public GameObject rewardRoleObj;
    public SortCompent roleSort;
    public RoleUiShowSingle roleUiShow;
    public GameObject speicalTitle;//特殊的展示标题

    public Text tipTX;
    public GameObject btnOK;
    public GameObject btnBack;

    public AudioClip getEffectAC;
    //奖励的物品
    List<GameItemData> rewardItemDatas = new List<GameItemData>();
    public List<RewardItem> rewardItems;
    bool beRewardRole;//是否奖励角色
    bool beShowVideoReward = false;

    public float showTime = 1;//展示时间

    /// <summary>
    /// True only when an instance is cached and its GameObject is itself active.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(List<GameItemData> rewardItemData, bool beRewardRole,string tipTX, bool beShowVideoReward = false)
    {
        // The instance is looked up once through UiMgr by panelName and kept in self for later
        // calls.
        if (self == null)
        {
            var panel = UiMgr.self.GetPanel(panelName);
            if (panel)
            {
                self = panel.GetComponent<PanelGetReward>();
            }
        }
        self.openPanel(rewardItemData, beRewardRole, tipTX, beShowVideoReward);
    }

    public void Awake()
    {
        AddEventListener(btnOK, btnBack);
    }

    public void openPanel(List<GameItemData> rewardItemData, bool beRewardRole, string _tipTX, bool beShowVideoReward)
    {
        gameObject.SetActive(true);
        this.rewardItemDatas = rewardItemData;
        this.beRewardRole = beRewardRole;
        this.beShowVideoReward = beShowVideoReward;
        this.tipTX.text = _tipTX;

        // Clicks stay blocked until AppearShow finishes the staged reveal.
        canClick = false;
        HideGameObject();

        InitAppear();
    }
    
    public void exitPanel()
    {
        gameObject.SetActive(false);
        if (PanelSevenLogin.bePanelActive())
        {
            PanelSevenLogin.self.BtnBack();
        }

    }

    /// <summary>
    /// appear动画展示
    /// </summary>
    void InitAppear()
    {
        
        if(beRewardRole)
        {
            // Role rewards read only the first entry, whose item enum is mapped to a role to pick
            // the sorted display.
            Role role = ItemID.GetRole((int)rewardItemDatas[0].itemEnum);
            roleSort.showSort(role.roleType, role.roleI);
            speicalTitle.SetActive(true);
        }else
        {
            // rewardItems needs at least as many slots as there are rewards. Each slot starts at
            // zero scale with its animation and particle off, so ShowRewardItems can reveal it.
            for (int i = 0; i < rewardItemDatas.Count; i++)
            {
                rewardItems[i].rewardItem.SetActive(true);
                rewardItems[i].appearAni.enabled = false;
                rewardItems[i].appearParticle.SetActive(false);
                rewardItems[i].rewardItem.transform.localScale = Vector3.zero;
                rewardItems[i].rewardImg.sprite = Constant.getItemImg((int)rewardItemDatas[i].itemEnum);
                rewardItems[i].rewardNum.text = "X" + rewardItemDatas[i].itemNum;
            }
        }
        SoundEffectMgr.self.SetPlayEffectAC(getEffectAC);
        StartCoroutine(AppearShow());
    }

    IEnumerator AppearShow()
    {
       
        if (beRewardRole)
        {
            speicalTitle.SetActive(true);
        }

        yield return new WaitForSeconds(0.1f);

        // Exactly one of the two groups is shown.
        rewardItemObj.SetActive(!beRewardRole);
        rewardRoleObj.SetActive(beRewardRole);

        if (beRewardRole)
        {
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            // Runs as its own coroutine so the tip and buttons are not held back by the one-by-one
            // item reveal.
            StartCoroutine(ShowRewardItems());
        }

        // An empty tip skips both the tip text and its 0.1 s delay.
        if (!tipTX.text.Equals(string.Empty))
        {
            tipTX.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }

        // OK appears for role or video rewards and waits for a click. Otherwise only back appears,
        // and the panel closes on its own after showTime.
        btnOK.SetActive(beRewardRole||beShowVideoReward);
        btnBack.SetActive(!beRewardRole && !beShowVideoReward);
        canClick = true;
        if (!beRewardRole && !beShowVideoReward)
        {
            yield return new WaitForSeconds(showTime);
            BtnBack();
        }
    }

    //一个个的出现
    IEnumerator ShowRewardItems()
    {
        // Each reward takes 0.1 s, so three items take 0.3 s plus the final 0.1 s.
        for (int i = 0; i < rewardItemDatas.Count; i++)
        {
            rewardItems[i].appearAni.enabled = true;
            rewardItems[i].appearParticle.SetActive(true);
            rewardItems[i].rewardItem.transform.localScale = Vector3.one;
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.1f);
    }

    void HideGameObject()
    {
        rewardItemObj.SetActive(false);
        rewardRoleObj.SetActive(false);
        tipTX.gameObject.SetActive(false);
        btnOK.SetActive(false);
        btnBack.SetActive(false);
        speicalTitle.SetActive(false);
        for (int i = 0; i < rewardItems.Count; i++)
        {
            rewardItems[i].rewardItem.SetActive(false);
        }
    }

    private void Update()
    {

    }


    [Serializable]
    public class RewardItem
    {
        public GameObject rewardItem;
        public Image rewardImg;
        public Text rewardNum;
        public Animator appearAni;
        public GameObject appearParticle;
    }

    protected override void OnButtonClick(GameObject go)
    {
        // Clicks made before the appear sequence ends do nothing, not even the sound.
        if (!canClick) return;
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnOK || btnBack)
        {
            BtnBack();
        }
    }
    public override void BtnBack()
    {
        exitPanel();
    }
}
