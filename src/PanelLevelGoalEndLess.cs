/*
 * An endless-mode goal panel opens with its goal display, roles, role buy button and start/exit
 * buttons hidden, then reveals them one after another as the intro Animator's normalized time
 * passes configured thresholds. OpenPanel looks up and caches the component through UiMgr on first
 * use, openPanel resets the staging state, and Update advances initAniIndex by at most one stage
 * per frame. While the panel is enabled, a back callback on the shared UiMgr.PanelAction list
 * closes it, but only once isClick is set at the end of the start button's scale-in. BtnStart
 * checks the current player's and car's HP, then energy, before handing off to BtnEndless.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelLevelGoalEndLess : MonoBehaviour
{
    public const string panelName = "PanelEndLessGoal";
    /// <summary>
    /// Filled lazily by OpenPanel, so bePanelActive reports false until the panel has been opened
    /// once.
    /// </summary>
    public static PanelLevelGoalEndLess self = null;

    public GoalPush goalPush;

    public Animator initAni;
    /// <summary>
    /// Set by openPanel and cleared in Update once the clip passes 1.0 with every stage done; while
    /// false, Update does nothing.
    /// </summary>
    bool beInitAni = false;

    public Transform selectRoleTF;
    public float selectRoleAniAppearTM;

    public Transform rolesTF;
    public Transform roleShadowTF;
    /// <summary>
    /// Each threshold is compared with normalizedTime of layer 0 of initAni; a value of 0.4 makes
    /// that element appear once 40% of the clip has played.
    /// </summary>
    public float rolesAniAppearTM;

    public Transform roleBuyBtnTF;
    public float roleBuyBtnAniAppearTM;

    public Transform btnStartTF;
    public Transform btnExitTF;
    public float btnStartAniAppearTM;

    [System.NonSerialized]
    public bool isClick = false;



    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }
    public static void OpenPanel()
    {
        if (self == null)
        {
            // The lookup runs only while self is null; later calls reuse the cached component.
            Transform task = UiMgr.self.GetPanel(panelName);
            if (task)
            {
                self = task.GetComponent<PanelLevelGoalEndLess>();
            }
        }
        self.openPanel();
    }
    private void OnEnable()
    {
        // OnDisable removes the last entry of PanelAction, which assumes this handler is still the
        // most recently added one when the panel closes.
        UiMgr.self.PanelAction.Add(() =>
        {
            if (isClick)
            {
                BtnBack();
            }
        });

        UiDepth.self.SetPanelDepthOrder(gameObject);

        
    }
    private void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();

        // The Count check keeps RemoveAt from throwing when the list is already empty.
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }
    /// <summary>
    /// Stage counter for Update: 0 waits one frame, 1 shows goal and roles, 2 the buy button, 3 the
    /// start and exit buttons; values above 3 mean every stage has run.
    /// </summary>
    int initAniIndex = 0;
    private void Update()
    {
        if (beInitAni)
        {
            AnimatorStateInfo initAniInfo = initAni.GetCurrentAnimatorStateInfo(0);

            switch (initAniIndex)

            {
                case 0:
                    initAniIndex++;
                    break;
                case 1:
                    if (initAniInfo.normalizedTime >= rolesAniAppearTM)
                    {
                        goalPush.gameObject.SetActive(true);

                        rolesTF.gameObject.SetActive(true);
                        // Each element pops from 0.1 scale to full size with a DOTween tween; the
                        // roles' shadow appears only when the 0.2 s roles tween completes.
                        rolesTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        rolesTF.DOScale(1f, 0.2f).OnComplete(() =>
                        {
                            roleShadowTF.gameObject.SetActive(true);
                        });

                        initAniIndex++;

                        // Called after the goal object is activated; openPanel also calls it while
                        // the goal object is still hidden.
                        goalPush.showPushDetails();
                    }
                    break;
                case 2:
                    if (initAniInfo.normalizedTime >= roleBuyBtnAniAppearTM)
                    {
                        roleBuyBtnTF.gameObject.SetActive(true);
                        roleBuyBtnTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        roleBuyBtnTF.DOScale(1f, 0.2f);

                        initAniIndex++;
                    }
                    break;
                case 3:
                    if (initAniInfo.normalizedTime >= btnStartAniAppearTM)
                    {
                        btnStartTF.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        // isClick is set in the completion callback, so back presses are honored
                        // only about 0.15 s after stage 3 begins.
                        btnStartTF.DOScale(1f, 0.15f).OnComplete(() => 
                        {
                            // The tutorial finger points at the start button only when
                            // GetPassChapterI() + 1 equals 7, that is, when it returns 6.
                            if(GameDataSave.GetPassChapterI() + 1 == 7)
                            PanelTeach.GetPanel().SetFreeTeach(btnStartTF, Vector3.zero, true, TeachFingerDic.F_RightDown);
                            isClick = true;
                        });

                        btnStartTF.gameObject.SetActive(true);
                        btnExitTF.gameObject.SetActive(true);

                        initAniIndex++;
                    }
                    break;
            }

            // Ends once the clip has passed 1.0 and every stage has run.
            if (initAniInfo.normalizedTime >= 1f && initAniIndex > 3)
            {
                beInitAni = false;
            }
        }
    }

    public void openPanel()
    {
        gameObject.SetActive(true);

        showLevelGoal();
        isClick = false;

        beInitAni = true;

        goalPush.gameObject.SetActive(false);

        rolesTF.gameObject.SetActive(false);
        roleShadowTF.gameObject.SetActive(false);
        roleBuyBtnTF.gameObject.SetActive(false);

        btnStartTF.gameObject.SetActive(false);
        btnExitTF.gameObject.SetActive(false);
        // Resetting the counter restarts staging from stage 0 on every open, even if a previous
        // intro was cut short.
        initAniIndex = 0;
    }
    public void exitPanel()
    {
        gameObject.SetActive(false);
    }
    public void BtnBack()
    {
        exitPanel();
    }
    /// <summary>
    /// Checks run in order: a player at HP 0 or below with showRepairTank opens the player repair
    /// panel; otherwise a car at HP 0 or below with showRepairPlane opens the car repair panel;
    /// only then is energy spent. A dead player with showRepairTank false falls through to the car
    /// check.
    /// </summary>
    public void BtnStart(bool showRepairTank, bool showRepairPlane)
    {
        // Clears any tutorial finger before any branch runs.
        PanelTeach.GetPanel().SetFreeTeach(null, Vector3.zero, false, TeachFingerDic.F_RightUp);

        if (Data.self._savePlayers[Data.self.curPlayerI].Hp <= 0 && showRepairTank)
        {
            PanelGameRepair.OpenPanel(RoleType.T_Sheep, Data.self.curPlayerI);
            return;
        }
        else if (Data.self._saveCar[Data.self.curCarI].Hp <= 0 && showRepairPlane)
        {
            PanelGameRepair.OpenPanel(RoleType.T_Car, Data.self.curCarI);
            return;
        }
        else
        {
            // When updateEnargy(1) returns false, the heart tips panel opens and the endless start
            // is abandoned.
            if (!EnargyMgr.self.updateEnargy(1))
            {
                PanelHeartTips.OpenPanel();
                return;
            }

            btnStartTF.GetComponent<BtnEndless>().btnWujin();
        }
    }
    public void showLevelGoal()
    {
        goalPush.showPushDetails();
    }
}
