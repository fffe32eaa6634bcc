/*
 * Trigger that starts either a tutorial step or a try-a-role offer when a player passes. OnEnable
 * re-arms it and may hide it for a role the player already owns. OnTriggerEnter ignores direct
 * starts and calls SetTeach, which schedules the attack tutorial, or opens the try panel and
 * replays the effect.
 */
using KV;
using UnityEngine;

public class Teach : MonoBehaviour {
    public bool beTryRole = false;
    [VisibilityWithBool("beTryRole", true)]
    public ItemEnum tryRoleItem;
    [VisibilityWithBool("beTryRole", false)]
    public TeachEnum teachEnum = TeachEnum.Teach_Attack;
    public float delayTime = 1;
    
    [VisibilityWithBool("beTryRole", true)]
    public bool bePushTryPanel = true;//是否弹出试用面板
    public GameObject tryEffect;//是用时特效
    
    public GameObject tryEffect2;//特效2，每次进来都要播的特效
    
    private bool isCollider = false;
    private void OnEnable() {
        isCollider = false;
        if (beTryRole) {
            Role tryRole = ItemID.GetRole((int) tryRoleItem);
            if (GameDataSave.BeHas(tryRole.roleType, tryRole.roleI)) {
                // Hidden only when the owned role is Car6_ZhanShen and Data.self.curCarI is 5.
                if (tryRoleItem == ItemEnum.Car6_ZhanShen && Data.self.curCarI == 5) {
                    gameObject.SetActive(false);
                }
            }
        }
    }

    private void OnTriggerEnter (Collider other) {
        if (isCollider || Data.self.isDirectStart)
            return;

        if (other.gameObject.layer == Data.self.playerLayer && other.GetComponent<Player>() != null) {
            //触发新手指引
            SetTeach();
            isCollider = true;
            if (tryEffect2)
            {
                tryEffect2.SetActive(false);
            }
        }
    }

    private void SetTeach() {
        if (!beTryRole) {
            // Only the attack step in chapter 0 does anything. The move step ends now, and 1 s
            // later the attack panel opens on the attack button, provided the game panel is still
            // showing and the game is not over.
            if (teachEnum == TeachEnum.Teach_Attack && Data.self.selectChapterI == 0) {
                PanelTeach.self.SetEndTeach(TeachEnum.Teach_Move);
                Tool.SetCoroutine(this, () => {
                    if (GamePanel.self && GamePanel.self.gameObject.activeSelf && !Data.self.isGameOver)
                        PanelTeach.OpenPanel(TeachEnum.Teach_Attack, GamePanel.self.attackBtn.transform,
                            Data.self.selectChapterI );
                }, 1);

            }
        }
        else {
            Role tryRole = ItemID.GetRole((int) tryRoleItem);

            if (!GameDataSave.BeHas(tryRole.roleType, tryRole.roleI)) {
                if (bePushTryPanel) {
                    PanelTryUseRole.OpenPanel(tryRole.roleType, tryRole.roleI);
                }
            }

            if (tryEffect) {
                Tool.SetCoroutine(this, () => {
                    // Turning the effect off and then on restarts it even if it is still active.
                    tryEffect.SetActive(false);
                    tryEffect.SetActive(true);
                }, delayTime);
            }
        }
    }
}
