/*
 * Moves the current rider along a spring to this board and hands control to playerTank, through
 * the IBoard pair BeforeBoard and then AfterBoard. BeforeBoard picks what travels. A Tank-type
 * current player rides the spring itself and plays an arrival sound chosen by chapter type. Any
 * other type is disabled, and its detached sheepObj travels from the player's position instead.
 * AfterBoard parks the travelled object at playerPos, settles the old player, then makes
 * playerTank the current player with that object as its sheepObj. moveObj carries the travelled
 * object between the two calls, so AfterBoard must come after BeforeBoard.
 */
using UnityEngine;

public class UpBoard : MonoBehaviour,IBoard {
    public Player playerTank;

    Spring spring;
    public Transform playerPos;
    GameObject moveObj;
    void Awake(){
        spring=GetComponentInChildren<Spring>();
    }
	// Use this for initialization
	void Start () {
        // When this board's tank is not already the current player, it starts out not waiting for
        // a sheep.
        if (Data.self.CurPlayer!=playerTank)
        {
            playerTank.SetWaitSheep(false);
        }
    }
    #region IBoard 成员

    public void BeforeBoard()
    {
      

        // The sheep rides the spring itself. A car is disabled, and its sheepObj is detached and
        // moved along the spring instead.
        if (Data.self.CurPlayer.curType == RoleType.T_Tank)
        {
            spring.SetMoveTF(Data.self.CurPlayer.myTF);
            moveObj = Data.self.CurPlayer.gameObject;

            switch (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType)
            {
                case ChapterTargetType.Resuce_Animal:
                    SoundEffectMgr.self.SetPlayEffectAC(Data.self.CurPlayer.roleComeACInNumLevel);
                    break;
                case ChapterTargetType.Resuce_Animal_Mode:
                    SoundEffectMgr.self.SetPlayEffectAC(Data.self.CurPlayer.roleComeACInNumLevel);
                    break;
                case ChapterTargetType.Limit_Time:
                    SoundEffectMgr.self.SetPlayEffectAC(Data.self.CurPlayer.roleComeACInTimeLimitLevel);
                    break;
                case ChapterTargetType.Resuce_Boss:
                    SoundEffectMgr.self.SetPlayEffectAC(Data.self.CurPlayer.roleComeACInBossLevel);
                    break;
                case ChapterTargetType.Reach_End:
                    SoundEffectMgr.self.SetPlayEffectAC(Data.self.CurPlayer.roleComeACInZhongdianLevel);
                    break;
                case ChapterTargetType.SmashCage:
                    SoundEffectMgr.self.SetPlayEffectAC(Data.self.CurPlayer.roleComeACInRescueLevel);
                    break;
                case ChapterTargetType.FlyDistance:
                    SoundEffectMgr.self.SetPlayEffectAC(Data.self.CurPlayer.roleComeACInZhongdianLevel);
                    break;
            }
        }
        else
        {
            Data.self.CurPlayer.enabled = false;
            // Moves the spring path's first point to the player's position and rebuilds the
            // points, so the sheep's path starts where it stands.
            spring.springPath.pathPointTFs[0].position = Data.self.CurPlayer.playerPos.position;
            spring.springPath.GetPoints();
            spring.SetMoveTF(Data.self.CurPlayer.sheepObj.transform);
            moveObj = Data.self.CurPlayer.sheepObj;
            // Detached from the car so it can move on its own while the car is disabled.
            moveObj.transform.SetParent( null);
        }

        Data.self.CurPlayer.shadowTF.gameObject.SetActive(false);

        if (Data.self.CurPlayer.curType == RoleType.T_Tank)
        {
            Data.self.CurPlayer.SetState(Player.StateEnum.Board);
        }
        else
        {
            // For non-tank types the Board state is set on the Player component of sheepObj, the
            // object that actually travels.
            Data.self.CurPlayer.sheepObj.GetComponent<Player>().SetState(Player.StateEnum.Board);
        }
    }

    public void AfterBoard()
    {
        // Snaps the object to playerPos, then parents it there with zero local offset and
        // rotation, so it sits exactly on the board.
        moveObj.transform.position = playerPos.position;
        moveObj.transform.SetParent(playerPos);
        moveObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        moveObj.transform.localPosition = Vector3.zero;

        if (Data.self.CurPlayer.curType == RoleType.T_Tank)
        {
            // The tank is made kinematic with zero velocity and no gravity, so it stays fixed at
            // playerPos.
            Data.self.CurPlayer.thisRigidbody.useGravity = false;
            Data.self.CurPlayer.thisRigidbody.isKinematic = true;
            Data.self.CurPlayer.thisRigidbody.velocity = Vector3.zero;
            Data.self.CurPlayer.SetWaitSheep(false);
        }
        else
        {
            playerTank.isComeEnd = true;
            // The old car is deactivated, and its sheep switches to SpecialIdle now that it has
            // arrived.
            Data.self.CurPlayer.gameObject.SetActive(false);
            moveObj.GetComponent<Sheep>().SetStateType(Sheep.StateType.SpecialIdle);

            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_CarI_PlayerI[5].playerI_Audio[Data.self.curPlayerI]);
        }


        // From here on CurPlayer is playerTank, so the calls below act on the board's tank with
        // the travelled object as its sheep.
        Data.self.CurPlayer = playerTank;

        Data.self.CurPlayer.SetWaitSheep(true); 
        Data.self.CurPlayer.sheepObj = moveObj;
        Data.self.CurPlayer.SetHpInit(false);
        Data.self.CurPlayer.SetState(Player.StateEnum.BoardShow);

        if (Data.self.selectChapterI == 3)
        {
            GamePanel.self.GetSkillCD(false);
        }

        // Clears the static get-off flag once boarding has finished.
        GetOffCar.beGetOffCar = false;
    }
    #endregion
}
