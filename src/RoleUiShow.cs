/*
 * Showcase that displays one character at a time, using prefabs copied from PanelCarport. Awake
 * builds hidden copies for each position of the enabled role kinds (every kind when canShowAll,
 * otherwise roleType alone) and parents them under their position transforms. ShowRole hides every
 * copy, then shows the requested sheep, car or rabbit. For cars it can also seat a sheep driver,
 * and car index 5 gets a second driver kept in robotRoleList. ShowUISpecialIdle plays a special
 * idle on a copy. List positions match PanelCarport's create arrays by index.
 */
using System.Collections.Generic;
using UnityEngine;


public class RoleUIShow : MonoBehaviour
{
    public Transform[] sheepPos;
    public Transform[] carPos;
    public Transform[] rabbitPos;

    //是否可以展示所有的角色
    public bool canShowAll = false;
    /// <summary>
    /// roleType only matters when canShowAll is false.
    /// </summary>
    [KV.VisibilityWithBool("canShowAll", false)]
    public RoleType roleType;
    public bool carShowSheepCur = false;
    /// <summary>
    /// Local rotation for each car's driver position, indexed by car; cars beyond this array's
    /// length keep their own rotation.
    /// </summary>
    public Vector3[] sheepOnCarAngle;

    List<UiDriver> sheepLists = new List<UiDriver>();
    List<UiVehicle> carLists = new List<UiVehicle>();
    List<Transform> rabbitLists = new List<Transform>();
    //存放机器人
    GameObject[] robotRoleList = new GameObject[Data.MaxPlayer];

    bool beCar5HasRole = false;

    void Awake()
    {
        // Copies are made only for kinds that may be shown. ShowRole checks list counts, so asking
        // for an unbuilt kind shows nothing.
        if (canShowAll || roleType == RoleType.T_Sheep)
        {
            for (int i = 0; i < sheepPos.Length; i++)
            {
                // PanelCarport.self must exist, and driverCreate must hold at least
                // sheepPos.Length prefabs.
                sheepLists.Add(Instantiate(PanelCarport.self.driverCreate[i].transform).GetComponent<UiDriver>());
                sheepLists[i].gameObject.SetActive(false);
                sheepLists[i].transform.SetParent(i < sheepPos.Length ? sheepPos[i] : sheepPos[0], false);
                sheepLists[i].beShowInGift = true;
            }
        }
        if (canShowAll || roleType == RoleType.T_Car)
        {
            for (int i = 0; i < carPos.Length; i++)
            {
                carLists.Add(Instantiate(PanelCarport.self.vehicleCreate[i].transform).GetComponent<UiVehicle>());
                carLists[i].gameObject.SetActive(false);
                carLists[i].transform.SetParent(i < carPos.Length ? carPos[i] : carPos[0], false);
                carLists[i].beShowInGift = true;
            }
        }
        if (canShowAll || roleType == RoleType.T_Rabbit)
        {
            for (int i = 0; i < rabbitPos.Length; i++)
            {
                rabbitLists.Add(Instantiate(PanelCarport.self.rabbitCreate[i].transform));
                rabbitLists[i].gameObject.SetActive(false);
                rabbitLists[i].SetParent(i < rabbitPos.Length ? rabbitPos[i] : rabbitPos[0], false);
            }
        }
    }

    public void ShowRole(RoleType roleType, int roleI, int _roleI = -1)
    {
        // A rabbit that is already visible is left as it is, so the call does not hide and re-show
        // it.
        if (roleType == RoleType.T_Rabbit)
        {
            if (roleI < rabbitLists.Count && rabbitLists[roleI].gameObject.activeSelf)
            {
                return;
            }
        }

        // Deactivates every copy of every kind, so at most one role stays visible after this call.
        Hide();

        if (roleType == RoleType.T_Sheep)
        {
            // An out-of-range index leaves everything hidden.
            if (roleI < sheepLists.Count)
            {
                sheepLists[roleI].gameObject.SetActive(true);
                // Reparenting returns the sheep to its own slot, since an earlier car display may
                // have moved it onto a car as driver.
                sheepLists[roleI].transform.SetParent(roleI < sheepPos.Length ? sheepPos[roleI] : sheepPos[0], false);
                sheepLists[roleI].SetUpToCar(false, false);
            }
        }

        else if (roleType == RoleType.T_Car)
        {
            if (roleI < carLists.Count)
            {
                carLists[roleI].gameObject.SetActive(true);
                
                // For example, car 2 with a three-entry sheepOnCarAngle uses sheepOnCarAngle[2].
                if (roleI < sheepOnCarAngle.Length)
                {
                    carLists[roleI].driverPosTF.localEulerAngles = sheepOnCarAngle[roleI];
                }
                //在展示时，展示特殊的idle
                if (roleI == 5)
                {
                    ShowUISpecialIdle(roleType, roleI);
                }
                else
                {
                    carLists[roleI].SetShowEffectParticle();
                    carLists[roleI].SetState(0, false);
                }

                // _roleI of -1 means no driver. Any other value indexes sheepLists, so sheep
                // copies must have been built.
                if (_roleI != -1)
                {
                    //司机显示
                    //对于汽车人，需要显示两个羊
                    if (roleI == 5)
                    {
                        // Only one second driver is visible at a time; drivers made by earlier
                        // calls are hidden and reused.
                        for (int i =0; i < robotRoleList.Length; i++)
                        {
                            if (robotRoleList[i])
                            {
                                robotRoleList[i].SetActive(false);
                            }
                        }
                        
                        if (robotRoleList[_roleI] == null)
                        {
                            // The second driver is created once per sheep index, seated on car 5's
                            // robot driver position, and cached.
                            var ro = Instantiate(PanelCarport.self.driverCreate[_roleI].transform).GetComponent<UiDriver>();
                            ro.SetUpToCar(true, false);
                            ro.transform.SetParent(carLists[roleI].GetComponent<Rob_Car_UIVehicle>().robDriverPosTF, false);
                            robotRoleList[_roleI] = ro.gameObject;
                        }
                        else
                        {
                            robotRoleList[_roleI].SetActive(true);
                        }
                    }
                    sheepLists[_roleI].gameObject.SetActive(true);
                    
                    // The sheep copy moves from its own slot onto this car's driver position;
                    // showing that sheep later moves it back.
                    sheepLists[_roleI].transform.SetParent(carLists[roleI].driverPosTF, false);
                    sheepLists[_roleI].SetUpToCar(true, false);
                }
            }
        }

        else if (roleType == RoleType.T_Rabbit)
        {
            if (roleI < rabbitLists.Count)
            {
                rabbitLists[roleI].gameObject.SetActive(true);
            }
        }
    }

    void Hide()
    {
        for (int i = 0; i < sheepLists.Count; i++)
        {
            sheepLists[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < carLists.Count; i++)
        {
            carLists[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < rabbitLists.Count; i++)
        {
            rabbitLists[i].gameObject.SetActive(false);
        }
    }

    public void ShowUISpecialIdle(RoleType roleType, int index)
    {
        if (roleType == RoleType.T_Sheep)
        {
            sheepLists[index].SetState(37, true);
        }
        else if (roleType == RoleType.T_Car)
        {
            // Every car except the one named VehicleName.汽车人 uses state 40. That one picks state
            // 18 or 16 from its animator's IsRobot flag.
            if (carLists[index].name != VehicleName.汽车人)
            {
                carLists[index].SetState(40, true);
            }
            else
            {
                if (carLists[index].myAnimator.GetBool("IsRobot"))
                {
                    carLists[index].SetState(18, true);//喷火
                }
                else
                {
                    carLists[index].SetState(16, true);
                }
            }
        }
        else if (roleType == RoleType.T_Rabbit)
        {
            // Rabbits use their UiRabbit component's own special idle.
            rabbitLists[index].GetComponent<UiRabbit>().OnClickToSpecialIdle();
        }
    }
}
