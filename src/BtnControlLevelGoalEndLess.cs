/*
 * Routes clicks from five buttons to a PanelLevelGoalEndLess panel. Start binds every button to
 * the same handler. The handler drops clicks while the panel's isClick flag is false. It plays a
 * click sound for the endless button and a back sound for the others, then forwards each button to
 * the panel or to its goalPush's pushBtnContrl.
 */
using UnityEngine;
using UnityEngine.UI;
public class BtnControlLevelGoalEndLess : MonoBehaviour {
    public PanelLevelGoalEndLess panelLevelGoal;

    public Button btnEndless;
    public Button btnBack;
    public Button btnUnLock;
    public Button btnUpLv;
    public Button btnRepair;
    // Use this for initialization
    void Start() {
        // One shared handler serves all buttons, so OnButtonClick tells them apart by comparing
        // the clicked GameObject with each button's GameObject.
        EventTriggerListener.Get(this.btnEndless.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(this.btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(this.btnUnLock.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(this.btnUpLv.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(this.btnRepair.gameObject).onClick = OnButtonClick;
    }

    // Update is called once per frame
    void Update() {

    }

    void OnButtonClick(GameObject go) {
        // The panel owns the click gate, so input is ignored until the panel sets isClick.
        if (!panelLevelGoal.isClick) {
            return;
        }
        if (go == btnEndless.gameObject) {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);
            panelLevelGoal.BtnStart(true, true);
        } else {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
            // A clicked object that matches none of the buttons below still plays the back sound
            // but does nothing else.
            if (go == btnBack.gameObject) {
                panelLevelGoal.BtnBack();
            } else if (go == btnUnLock.gameObject) {
                panelLevelGoal.goalPush.pushBtnContrl.BtnUnLock();
            } else if (go == btnRepair.gameObject) {
                panelLevelGoal.goalPush.pushBtnContrl.BtnRepair();
            } else if (go == btnUpLv.gameObject) {
                panelLevelGoal.goalPush.pushBtnContrl.BtnUpLv();
            }
        }
    }
}
