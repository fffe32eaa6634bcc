/*
 * A drivable car built on Player. On wake it registers as Data.self.CurCar, records its guns'
 * starting rotations, and for id 4 keeps the rigidbody kinematic for a while. SetInitAttribute
 * derives HP and attack from CarPropertys and the saved level, then shows the weapon models
 * unlocked for that level's stage. GetAttackDirection aims GunTF at the auto-attack target, and
 * Gun2TF copies the aim. Getting off and dying hand control to Spring ground animations, on
 * spawned path prefabs or on downSpring, whose callbacks spawn effects and deactivate or destroy
 * the car.
 */
using UnityEngine;
using System.Collections.Generic;

public class Vehicle : Player {
    public Transform GunTF;
    public Transform Gun2TF;
    public Weapon[] weapons;
    /// <summary>
    /// Weapon stage 0 to 4, one stage per 5 levels; ShowCurWeapon shows weapons[0] through
    /// weapons[curStageI].
    /// </summary>
    private int curStageI;
    public Spring upSpring;
    public Spring downSpring;
    public SetGunTFRotate gunTFRotate;

    private Quaternion initGunQuate;
    private Quaternion initGun2Quate;

    public AudioClip boardAC;
    public AudioClip boardLoopAC;

    /// <summary>
    /// Seat placements per driver; OnEnable applies the first entry whose driver value equals
    /// curPlayerI + 1.
    /// </summary>
    public List<DriverParentInfo> driverParentInfoLst = new List<DriverParentInfo>();
    [HideInInspector]
    public float playerscale = 1;

    protected override void Awake() {
        base.Awake();
        Data.self.CurCar = this;
        curType = RoleType.T_Car;

        if (GunTF) {
            initGunQuate = GunTF.localRotation;
        }
        if (Gun2TF) {
            initGun2Quate = Gun2TF.localRotation;
        }

        // Car id 4 starts kinematic and is released after temporaryHpMutiple seconds through
        // Invoke.
        if (id == 4) {
            thisRigidbody.isKinematic = true;
            Invoke("SetKinematicFalse", temporaryHpMutiple);
        }
    }

    protected override void OnEnable() {
        base.OnEnable();

        // Scale resets to 1 on each enable, so a car with no matching driver entry does not keep
        // the previous seat size.
        playerscale = 1;
        if (upSpring) {
            upSpring.playerScale = 1;
        }
        for (int i = 0; i < driverParentInfoLst.Count; i++) {
            if (Data.self.curPlayerI + 1 == (int)driverParentInfoLst[i].driver) {
                SetDriverParentInfo(playerPos, driverParentInfoLst[i]);
                break;
            }
        }
    }
    public void SetDriverParentInfo(Transform driverParent, DriverParentInfo info) {
        driverParent.localPosition = info.localPos;
        driverParent.localEulerAngles = info.localRot;
        // localSize gives a uniform scale and is also stored in upSpring.playerScale and
        // playerscale.
        driverParent.localScale = info.localSize * Vector3.one;
        if (upSpring) {
            upSpring.playerScale = info.localSize;
        }
        playerscale = info.localSize;
    }

    private void SetKinematicFalse() {
        thisRigidbody.isKinematic = false;
    }

    protected override void SetInitAttribute() {
        base.SetInitAttribute();

        // Up to level 10, stats grow by the first-tier rates. Above it, the first 10 levels use
        // those rates and each further level the second-tier rates; each term is cast to int
        // before multiplying. For example, BaseHp 100, HpAddWithLevel 10, HpAddWithLevel2 20 at
        // level 12 gives 100 + 20×2 + 10×10 = 240.
        curLevel = GameDataSave.GetLevel(RoleType.T_Car, id);
        if (curLevel <= 10) {
            maxHp = (int)Data.self.CarPropertys[id].BaseHp + (int)Data.self.CarPropertys[id].HpAddWithLevel * curLevel;
            if (IsShiYong) {
                curHp = maxHp;
            }
            else {
                curHp = (int)Data.self._saveCar[id].Hp;
                // Saved HP of 0 or less, which SetDead writes, brings the car back at maxHp ×
                // temporaryHpMutiple; for example, 240 × 0.5 gives 120.
                curHp = (int)(curHp <= 0 ? maxHp * temporaryHpMutiple : curHp);
            }
            curAttackVal = (int)Data.self.CarPropertys[id].BaseDamage + (int)Data.self.CarPropertys[id].DamageAddWithLevel * curLevel;
        }
        else {
            maxHp = (int)Data.self.CarPropertys[id].BaseHp + (int)Data.self.CarPropertys[id].HpAddWithLevel2 * (curLevel - 10) + (int)Data.self.CarPropertys[id].HpAddWithLevel * 10;
            if (IsShiYong) {
                curHp = maxHp;
            }
            else {
                curHp = (int)Data.self._saveCar[id].Hp;
                curHp = (int)(curHp <= 0 ? maxHp * temporaryHpMutiple : curHp);
            }
            curAttackVal = (int)Data.self.CarPropertys[id].BaseDamage + (int)Data.self.CarPropertys[id].DamageAddWithLevel2 * (curLevel - 10) + (int)Data.self.CarPropertys[id].DamageAddWithLevel * 10;
        }
        maxAngry = (int)Data.self.CarPropertys[id].MaxAngry;

        // The stage depends on curLevel, so it is set after the level; all weapons are hidden
        // first so only stages up to curStageI stay visible.
        GetCurStage();
        HideAllWeapons();
        ShowCurWeapon();
    }
    public override void GetAttackDirection() {
        if (autoAttackEnemy != null && autoAttackEnemy.BeInvincible == false) {
            Vector3 dir;
            // Aims only at a target inside the camera view; otherwise, or with no target or an
            // invincible one, the gun turns back toward straight ahead.
            if (CameraMgr.self.IsInCameraView(autoAttackEnemy.myTF.position.z)) {
                dir = autoAttackEnemy.GetShootTarPos() - GunTF.position;
                // x is zeroed and z made non-negative, so the gun only pitches in the y-z plane
                // and never aims behind the car.
                dir.x = 0;
                dir.y = autoAttackEnemy.GetShootTarPos().y - GunTF.position.y;
                dir.z = Mathf.Abs(autoAttackEnemy.GetShootTarPos().z - GunTF.position.z);
                SetGunRotation(dir);
            }
            else {
                SetGunRotation(Vector3.forward);
            }
        }
        else {
            SetGunRotation(Vector3.forward);
        }
    }
    public override void SetGunRotation(Vector3 direction) {
        if (id == 5) {
            if (gunTFRotate) {
                SetGunRotation();
            }
        }
        else {
            if (GunTF) {
                // Car id 2 cannot aim downward.
                if (id == 2 && direction.y < 0) {
                    direction.y = 0;
                }
                // Slerp by 10 × Tool.deltaTime eases the gun toward the aim over several calls;
                // for example, a deltaTime of 0.02 covers 20% of the remaining angle.
                GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, Quaternion.LookRotation(direction), 10f * Tool.deltaTime);
                if (Gun2TF) {
                    // Gun2TF takes GunTF's world rotation, then has its local roll cleared, so it
                    // shares only pitch and yaw.
                    Gun2TF.eulerAngles = new Vector3(GunTF.eulerAngles.x, GunTF.eulerAngles.y, GunTF.eulerAngles.z);
                    Gun2TF.localEulerAngles = new Vector3(Gun2TF.localEulerAngles.x, Gun2TF.localEulerAngles.y, 0);
                }
            }
        }
    }
    public void SetGunRotation() {
        // While UpdateRotate returns true Gun2TF follows GunTF; otherwise Gun2TF is set back from
        // the rotation recorded in Awake.
        if (gunTFRotate && gunTFRotate.UpdateRotate(isAttack)) {
            if (Gun2TF) {
                Gun2TF.eulerAngles = new Vector3(GunTF.eulerAngles.x, GunTF.eulerAngles.y, GunTF.eulerAngles.z);
                Gun2TF.localEulerAngles = new Vector3(Gun2TF.localEulerAngles.x, Gun2TF.localEulerAngles.y, 0);
            }
        }
        else {
            if (Gun2TF) {
                Gun2TF.localEulerAngles = new Vector3(initGun2Quate.x, initGun2Quate.y, initGun2Quate.z);
            }
        }
    }

    public override void GetAttackI() {
        base.GetAttackI();
    }
    /// <summary>
    /// For example, level 12 gives stage 2 and level 20 or above gives stage 4.
    /// </summary>
    private void GetCurStage() {
        if (curLevel < 5) {
            curStageI = 0;
        }
        else if (curLevel < 10) {
            curStageI = 1;
        }
        else if (curLevel < 15) {
            curStageI = 2;
        }
        else if (curLevel < 20) {
            curStageI = 3;
        }
        else {
            curStageI = 4;
        }
    }
    private void HideAllWeapons() {
        for (int i = 0; i < weapons.Length; i++) {
            for (int j = 0; j < weapons[i].weaponTFs.Length; j++) {
                weapons[i].weaponTFs[j].gameObject.SetActive(false);
            }
        }
    }
    private void ShowCurWeapon() {
        // weapons must have more than curStageI entries, or the loop indexes past its end.
        if (weapons.Length == 0) {
            return;
        }
        for (int i = 0; i <= curStageI; i++) {
            for (int j = 0; j < weapons[i].weaponTFs.Length; j++) {
                weapons[i].weaponTFs[j].gameObject.SetActive(true);
            }
        }
    }

    public void LateUpdate() {
        // Pressing H starts getting off the car.
        if (Input.GetKeyDown(KeyCode.H)) {
            ToGround();
        }
    }

    public void ToGround() {
        // A separate path prefab runs the dismount at the car's position, and its Spring's
        // ToGround is given GetOffCallBack as the callback.
        GameObject fakeCar = Instantiate(Resources.Load("Car/GetOffCarPath")) as GameObject;
        fakeCar.transform.position = myTF.position;
        Spring fakeCarSpring = fakeCar.GetComponentInChildren<Spring>();
        fakeCarSpring.ToGround(GetOffCallBack);
    }

    public override void SetDead() {
        base.SetDead();
        // Zeroed saved HP makes the next SetInitAttribute revive the car at the temporaryHpMutiple
        // fraction.
        Data.self._saveCar[id].Hp = 0;
    }
    public override void CarDead() {
        base.CarDead();
        // In Ambush mode, or in Freedom mode with the driver less than 30 units past the camera's
        // first corner in z, a LockCarPath copy is placed at the driver's z and grounded while
        // this car destroys itself after 0.5 s. Otherwise downSpring grounds the car itself and
        // then calls SelfDestory.
        if (ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.Ambush) {
            GameObject fakeCar = Instantiate(Resources.Load("Car/LockCarPath")) as GameObject;
            fakeCar.transform.position = myTF.position;
            Tool.SetPositionZ(fakeCar.transform, playerPos.position.z);
            fakeCar.transform.rotation = myTF.localRotation;
            Spring fakeCarSpring = fakeCar.GetComponentInChildren<Spring>();
            Invoke("SelfDestory", 0.5f);
            fakeCarSpring.ToGround(null);
        }
        else if (ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.Freedom) {
            if (playerPos.position.z < CameraMgr.self.getCornersPos()[0].z + 30) {
                GameObject fakeCar = Instantiate(Resources.Load("Car/LockCarPath")) as GameObject;
                fakeCar.transform.position = myTF.position;
                Tool.SetPositionZ(fakeCar.transform, playerPos.position.z);
                fakeCar.transform.rotation = myTF.localRotation;
                Spring fakeCarSpring = fakeCar.GetComponentInChildren<Spring>();
                Invoke("SelfDestory", 0.5f);
                fakeCarSpring.ToGround(null);
            }
            else {
                downSpring.ToGround(SelfDestory);
            }

        }
        else {
            downSpring.ToGround(SelfDestory);
        }
    }
    private void GetOffCallBack() {
        if (JumpOffEffect) {
            Data.self.objectPool.SetSpawn(JumpOffEffect, myTF.position, Quaternion.identity);
        }
        // Disabling the component stops its updates at once; Tool.SetCoroutine is then given a
        // callback that deactivates the object, with 1.2 as its delay.
        enabled = false;
        Tool.SetCoroutine(this, () => {
            gameObject.SetActive(false);
        }, 1.2f);
    }
    private void SelfDestory() {
        if (DeadEffect) {
            Data.self.objectPool.SetSpawn(DeadEffect, myTF.position, Quaternion.identity);
        }
        // Destroy takes effect at the end of the frame, so setting enabled afterward still runs.
        Destroy(gameObject);
        enabled = false;
    }

    [System.Serializable]
    public class Weapon {
        public Transform[] weaponTFs;
    }
}
