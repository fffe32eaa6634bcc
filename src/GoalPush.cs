/*
 * Picks a role to promote on the level-goal panel and shows it through the sort, role view and
 * button components. OnEnable picks the role type from the selected chapter and then the role
 * index, but draws nothing. showPushDetails must be called to display it. ChangePushRole repeats
 * the pick against the current save data and redraws.
 */
using LSDK;
using UnityEngine;
public class GoalPush : MonoBehaviour {
    public SortCompent sortCompent;
    public RoleUIShow roleUIShow;
    public pushBtnContrl pushBtnContrl;
    RoleType roleType;
    int roleI;

    void OnEnable (){
		// Every third chapter promotes a sheep-type role. Example: selectChapterI 2 gives 3 % 3 ==
		// 0, so sheep; selectChapterI 0 gives car.
		if ((Data.self.selectChapterI + 1) % 3 == 0) {
            roleType = RoleType.T_Sheep;
        } else {
            roleType = RoleType.T_Car;
        }
        roleI = GetPushRoleType(roleType);
    }

    public void showPushDetails() {
        sortCompent.showSort(roleType, roleI);
        // The current player index is passed here for both role types.
        roleUIShow.ShowRole(roleType, roleI, Data.self.curPlayerI);
        this.pushBtnContrl.showDetials(roleType, roleI);
    }

    public void ChangePushRole() {
        roleI = GetPushRoleType(roleType);
        showPushDetails();
    }

    int GetPushRoleType(RoleType type) {
        if (type == RoleType.T_Sheep) {
            // Without the bePopRole switch, the pick falls through to the role the player already
            // uses.
            if (AldeniaManager.GetInstance.bePopRole) {
                return GetPushTank();
            }
        } else if (type == RoleType.T_Car) {
            if (AldeniaManager.GetInstance.bePopRole) {
                return GetPushPlane();
            }
        }

        return type == RoleType.T_Sheep ? Data.self.curPlayerI : Data.self.curCarI;
    }

    int GetPushTank() {
        // Scans from the highest index down, so the highest-indexed role not yet owned wins.
        for (int i = Data.self._savePlayers.Length - 1; i >= 0; i--) {
            if (!GameDataSave.BeHas(RoleType.T_Sheep, i)) {
                return i;
            }
        }

        // Runs only when every role is owned; it picks the highest-indexed one still below its max
        // level.
        for (int i = Data.self._savePlayers.Length - 1; i >= 0; i--) {
            if (GameDataSave.GetLevel(RoleType.T_Sheep, i) < RoleDataConfig.self.GetRoleMaxLevel(RoleType.T_Sheep, i)) {
                return i;
            }
        }

        // Falls back to the current role when all are owned and fully levelled.
        return Data.self.curPlayerI;
    }

    int GetPushPlane() {
        for (int i = Data.self._saveCar.Length - 1; i >= 0; i--) {
            if (!GameDataSave.BeHas(RoleType.T_Car, i)) {
                return i;
            }
        }

        for (int i = Data.self._saveCar.Length - 1; i >= 0; i--) {
            if (GameDataSave.GetLevel(RoleType.T_Car, i) < RoleDataConfig.self.GetRoleMaxLevel(RoleType.T_Car, i)) {
                return i;
            }
        }

        return Data.self.curCarI;
    }
}
