/*
 * Main menu panel, kept as a static instance that is created on demand through UiMgr. Awake wires
 * the buttons and service hooks. Start loads saved data and sets up the 360 login button. OnEnable
 * re-evaluates whether the lottery and service buttons are visible. Update waits for the intro
 * animation to finish, runs the post-login flow once, then keeps cycling the start animation.
 * Leaving the panel moves it off screen rather than disabling it, so its Update keeps running.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelMainMenu : PanelBase
{
    public const string panelName = "PanelMainMenu";

    public static PanelMainMenu self;
    public Transform startAniTF;
    public Text ID;
    public Transform emailNumTF;
    public Text emailnum;
    public CDKeyPanel cdKeyPanel;
    public MainMenuInitAni initAni;
    public Transform btn360TF;
    public Texture sprite360;
    public Texture spriteAnZhi;
    public GameObject btnStart;
    public GameObject btnExit;
    public GameObject btnOption;
    public GameObject btnService;
    public GameObject btnCDKey;
    public GameObject btnEmail;
    public GameObject btnActivity;
    public GameObject btnLogin;
    public GameObject btn360;
    public GameObject btnLottery;

    bool checkLogin;
    Vector3 initPos;

    bool beShowStartAni;

    /// <summary>
    /// True only when the instance exists and its GameObject is active.
    /// </summary>
    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf) { return false; }
        return true;
    }

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform panelTF = UiMgr.self.GetPanel(panelName, (int)UiMgr.UiMgrPanelLayerType.NORMAL);
            if (panelTF) { self = panelTF.GetComponent<PanelMainMenu>(); }
        }
        self.openPanel();
    }

    void Awake()
    {
        // Records the world position so exitPanel can move the panel 1000 units to the right of
        // it.
        initPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);

        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on while the game runs.
        Screen.sleepTimeout = -1;

        self = this;
        AldeniaManager.GetInstance.SetMailCountListener();
        AldeniaManager.GetInstance.ShowServerControl();
        AldeniaManager.GetInstance.initPusePaymentData();
        // Registers all ten buttons. This also installs BtnBack as the phone back handler.
        AddEventListener(btnStart, btnExit, btnOption, btnService, btnCDKey, btnEmail, btnActivity, btnLogin, btn360, btnLottery);

        ADManager.instance.OpenScreenAdvertisement(2);
    }

    void Start()
    {
        GameDataSave.ReadGameData();
        if (AldeniaManager.GetInstance.GetIsHaveInternet())
        {
            Payment.GetInstance.InitOperator();
        }

        // The 360 button shows only on the two 360 channels, and only before a 360 login has
        // happened. Its texture depends on which of the two channels is active.
        if (LBaseData.gameChannel == LGameChannel.Game360 || LBaseData.gameChannel == LGameChannel.Game360Lit)
        {
            if (!Data.self.beLogin360)
            {
                btn360TF.gameObject.SetActive(true);
                btn360TF.GetComponent<RawImage>().texture = (LBaseData.gameChannel == LGameChannel.Game360) ? sprite360 : spriteAnZhi;
            }
            else
            {
                btn360TF.gameObject.SetActive(false);
            }
        }
        else
        {
            btn360TF.gameObject.SetActive(false);
        }

        StepLoggerManager.Instance.SendStep(EStepType.GAME_SETTING_MAINPAGE);

        RoleDataConfig.self.LoadRolePayConfigData();

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_logo);

        if (doUiAniMgr)
        {
            doUiAniMgr.SetInit(false);
            doUiAniMgr.SetDoAni();
        }
    }

    void OnEnable()
    {
        // BeDisappearLottery overrides RandomControl. The lottery button appears only when the
        // first is false and the second is true.
        if (InitSet.self.BeDisappearLottery)
        {
            btnLottery.SetActive(false);
        }
        else if (AldeniaManager.GetInstance.RandomControl)
        {
            btnLottery.SetActive(true);
        }
        else
        {
            btnLottery.SetActive(false);
        }

        // The service button is hidden for the four listed channel ids and shown for every other
        // id. This is checked again on each enable.
        if (AldeniaManager.GetInstance.GetChannelId() == "1000000" || AldeniaManager.GetInstance.GetChannelId() == "2000000" || AldeniaManager.GetInstance.GetChannelId() == "3000000" || AldeniaManager.GetInstance.GetChannelId() == "0001582")
        {
            btnService.gameObject.SetActive(false);
        }
        else
        {
            btnService.gameObject.SetActive(true);
        }
    }

    public void BtnExit() 
    {
        Debug.Log("退出游戏");
        if (Payment.GetInstance == null)
        {
            Debug.Log("Payment.GetInstance == null");
        }
        Payment.GetInstance.ExitGame();
    }

    /// <summary>
    /// Setting localPosition to zero undoes the off-screen shift applied by exitPanel.
    /// </summary>
    public void openPanel()
    {
        if (!gameObject.activeSelf) { gameObject.SetActive(true); }
        transform.localPosition = Vector3.zero;

        initMainMenu();

    }

    public void exitPanel() 
    {
        transform.position = new Vector3(initPos.x + 1000, initPos.y, initPos.z);
        // Pops the last back action, which pairs with the one initMainMenu pushes on each open,
        // provided nothing else was pushed in between.
        if (UiMgr.self.PanelAction.Count >= 1) { UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1); }
    }

    public void initMainMenu()
    {
        // Every open pushes another exit action onto the shared UiMgr back stack.
        UiMgr.self.PanelAction.Add(() => { BtnExit(); });
        ID.text = "玩家编号：" + AldeniaManager.GetInstance.GetUID();
        emailNumTF.gameObject.SetActive(false);

        // Clearing the flag lets showStartAni run again.
        beShowStartAni = false;
    }

    /// <summary>
    /// A count above zero shows the badge with that number. Zero or a negative count hides it.
    /// </summary>
    public void showEmailNum(int count) { 
        if (count > 0) 
        { 
            emailnum.text = count.ToString(); 
            emailNumTF.gameObject.SetActive(true); 
        }
        else
        {
            emailNumTF.gameObject.SetActive(false); 
        }
    }

    /// <summary>
    /// 登录的时候直接打开联运广告
    /// </summary>
    public void showAdPage()
    {
        AldeniaManager.GetInstance.GetAdPage();
    }

    void showStartAni()
    {
        // Update calls this every frame once the intro is over. The guard turns those calls into a
        // cycle: the animation shows for 2 seconds, then stays hidden for a 2 second cooldown,
        // restarting about every 4 seconds.
        if (beShowStartAni) { return; }
        beShowStartAni = true;
        startAniTF.gameObject.SetActive(true);

        StartCoroutine(showStartAniDelay());
    }

    IEnumerator showStartAniDelay()
    {
        yield return new WaitForSeconds(2);

        startAniTF.gameObject.SetActive(false);

        StartCoroutine(canShowStartAni());
    }

    IEnumerator canShowStartAni()
    {
        yield return new WaitForSeconds(2);

        beShowStartAni = false;
    }

    void Update()
    {
        // checkLogin makes this block run once per instance. Offline, it opens the online reward
        // panel. Online, it tries PanelBanHao and falls back to the seven-day login when that
        // returns false. The ad page and the step log happen in both cases.
        if (initAni.initAniOver && !checkLogin)
        {
            checkLogin = true;

            if (!AldeniaManager.GetInstance.GetIsHaveInternet())
            {
                PanelOnlineReward.OpenPanel();
            }
            else
            {
                if (!PanelBanHao.OpenPanel())
                {
                    PanelSevenLogin.showSevenLogin();
                }
            }

            showAdPage();

            StepLoggerManager.Instance.SendStep(EStepType.GAME_SETTING_MAINPAGELOGEND);
        }

        if (initAni.initAniOver)
        {
            showStartAni();
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        // Every button is ignored until canClick is set.
        if (!canClick) { return; }

        if (go == btnStart)
        {
            // The start button plays its own sound. Every other button plays the back sound.
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Start);
            BtnStart();
        }
        else
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            if (go == btnExit)
            {
                BtnBack();
            }
            else if(go == btnOption)
            {
                BtnOption();
            }
            else if (go == btnLogin)
            {
                BtnLogin();
            }
            else if (go == btnEmail)
            {
                BtnEmail();
            }
            else if (go == btnService)
            {
                BtnService();
            }
            else if (go == btnCDKey)
            {
                BtnCDKey();
            }
            else if (go == btnActivity)
            {
                BtnActivity();
            }
            else if (go == btn360)
            {
                AldeniaManager.GetInstance.ShowAboutChannel();
                LSDKManager.Instance.sdkInstance.Login();
            }
            else if (go == btnLottery)
            {
                BtnLottery();
            }

        }
    }

    /// <summary>
    /// On the main menu, the phone back key exits the game.
    /// </summary>
    public override void BtnBack()
    {
        BtnExit();
    }

    public void BtnStart()
    {        

        // Moves the menu off screen instead of deactivating it. The carport is then shown, and
        // ShowDriver is called once before PanelSelectTank.SetPushRole and once after it, each
        // time with different arguments.
        exitPanel();

        PanelCarport.self.gameObject.SetActive(true);
        PanelCarport.self.ShowDriver(true, false);

        PanelSelectTank.SetPushRole();

        PanelCarport.self.ShowDriver(true, true);

        PanelSelectTank.OpenPanel();
        UiMgr.self.panelShowTips.HideAll();
    }

    public void BtnOption()
    {
        PanelGameOption.OpenPanel();
    }

    public void BtnLogin()
    {
        PanelSevenLogin.OpenPanel();
    }

    public void BtnActivity()
    {
        AldeniaManager.GetInstance.ShowActivityPage();
    }

    public void BtnService()
    {
        AldeniaManager.GetInstance.OpenKefu();
    }

    public void BtnCDKey()
    {
        // When beCheckCD is set, the configured cdKey reward is granted directly. Otherwise the
        // key entry panel opens.
        if (InitSet.self.beCheckCD)
        {
            AldeniaManager.GetInstance.giveUserReward(InitSet.self.cdKey);
        }
        else
        {
            cdKeyPanel.gameObject.SetActive(true);
        }
    }

    public void BtnEmail()
    {
        AldeniaManager.GetInstance.ShowMailAbout();
    }
    public void BtnLottery()
    {
        PanelLucky.OpenPanel();
    }
}
