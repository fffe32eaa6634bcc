/*
 * Displays a single role copy under this object, built once from PanelCarport's prefabs using
 * roleType and roleI. For cars it can seat the current player's sheep or sheep 0 as driver, with
 * two drivers for car 5, and can switch to the robot display. SetShow, SetGiftShow and
 * SetShowEffectParticle forward state and pose requests to the copy's UiDriver or UiVehicle. They
 * rely on SetInit having run, which Awake does.
 */
using UnityEngine;
using System;

public class RoleUiShowSingle : MonoBehaviour
{
    public RoleType roleType;
    public int roleI;

    /// <summary>
    /// beShowSheep and beRobotShow apply only to cars.
    /// </summary>
    [KV.VisibilityWithEnum("roleType",true, (int)RoleType.T_Car)]
    public bool beShowSheep;//展示羊
    [KV.VisibilityWithBool("beShowSheep", true)]
    public bool beShowSheepSelect;//true 展示当前羊

    [KV.VisibilityWithEnum("roleType", true, (int)RoleType.T_Car)]
    public bool beRobotShow;

    /// <summary>
    /// Set by SetInit and not serialized, so each instance builds its own copy at runtime.
    /// </summary>
    [NonSerialized]
    public GameObject roleObj;

    private void Awake()
    {
        SetInit();
    }

    public void SetInit()
    {
        // The guard lets SetInit be called again without creating a duplicate copy.
        if (roleObj)
        {
            return;
        }
        if (roleType == RoleType.T_Sheep)
        {
            roleObj = Instantiate(PanelCarport.self.driverCreate[roleI].transform).gameObject;
            roleObj.transform.SetParent(gameObject.transform, false);
            roleObj.GetComponent<UiDriver>().beShowInGift = true;
        }

        if (roleType == RoleType.T_Car)
        {
            roleObj = Instantiate(PanelCarport.self.vehicleCreate[roleI].transform).gameObject;
            roleObj.transform.SetParent(gameObject.transform, false);
            roleObj.GetComponent<UiVehicle>().beShowInGift = true;

            if (beShowSheep)
            {
                // With beShowSheepSelect the current player's sheep drives; otherwise sheep 0
                // does.
                var tt = Instantiate(PanelCarport.self.driverCreate[beShowSheepSelect ? Data.self.curPlayerI : 0].transform).GetComponent<UiDriver>();
                tt.SetUpToCar(true, false);
                tt.transform.SetParent(roleObj.GetComponent<UiVehicle>().driverPosTF, false);
                
                //对于汽车人的显示，需要显示两个羊
                if (roleI == 5)
                {
                    // Car 5 gets a second, identical driver under its Rob_Car_UIVehicle robot
                    // driver position, so that component must be on car 5's prefab.
                    var ttt = Instantiate(PanelCarport.self.driverCreate[beShowSheepSelect ? Data.self.curPlayerI : 0].transform).GetComponent<UiDriver>();
                    ttt.SetUpToCar(true, false);
                    ttt.transform.SetParent(roleObj.GetComponent<Rob_Car_UIVehicle>().robDriverPosTF, false);
                }
            }

            if (beRobotShow)
            {
                roleObj.GetComponent<Rob_Car_UIVehicle>().SetRobotShow();
            }
        }
        if (roleType == RoleType.T_Rabbit)
        {
            roleObj = Instantiate(PanelCarport.self.rabbitCreate[roleI].transform).gameObject;
            roleObj.transform.SetParent(gameObject.transform, false);
        }
        // For any other role type roleObj stays null and nothing is activated.
        if (roleObj)
            { roleObj.gameObject.SetActive(true); }
    }

    public void SetShow(int stateI = -1, bool backIdle = false)
    {
        // A stateI of -1 only activates the copy without changing its state.
        if (roleObj)
        {
            roleObj.SetActive(true);
        }
        // Any role type that isn't a driver is sent to UiVehicle here when its copy has one.
        if (stateI != -1)
        {
            if (roleType == RoleType.T_Sheep)
            {
                roleObj.GetComponent<UiDriver>().SetState(stateI, backIdle);
            }
            else if (roleObj.GetComponent<UiVehicle>())
            {
                roleObj.GetComponent<UiVehicle>().SetState(stateI, backIdle);
            }
        }
    }

    public void SetGiftShow(bool beGift = true)
    {
        if (roleType == RoleType.T_Sheep)
        {
            if(beGift)
            {
                roleObj.GetComponent<UiDriver>().SetGiftShow();
            }
            else
            {
                roleObj.GetComponent<UiDriver>().SetLiBaoShow();
            }

        }
        else if (roleObj.GetComponent<UiVehicle>())
        {
            // Car 5 switches to the robot display when beRobotShow is set and skips the effect
            // particle; other vehicles play the particle. Every vehicle then takes the gift pose,
            // while a role with neither a sheep type nor a UiVehicle is left unchanged.
            if (roleI == 5)
            {
                if (beRobotShow)
                {
                    roleObj.GetComponent<Rob_Car_UIVehicle>().SetRobotShow();
                }
            }
            else
            {
                roleObj.GetComponent<UiVehicle>().SetShowEffectParticle();
            }

            
            roleObj.GetComponent<UiVehicle>().SetGiftPose();
        }
    }

    public void SetShowEffectParticle()
    {
        if (roleType == RoleType.T_Car && roleObj.GetComponent<UiVehicle>())
        {
            roleObj.GetComponent<UiVehicle>().SetShowEffectParticle();
        }
    }
}
