/*
 * Drives a skill object's child steps from the owning Biont's current animation progress. Each
 * frame the owner allows updates, steps turn on in array order as normalizedTime passes their
 * StartWithAnim, and auto-hide steps turn off once it passes their HideWithAnim. The skill object
 * disables itself after the last step has started and every step is hidden. Enabling resets the
 * step index, and disabling hides every step. CommonSkill only groups three such skills for the
 * pre, middle and end phases.
 */
using UnityEngine;

[System.Serializable]
public class CommonSkill {
    /// <summary>
    /// 前期蓄力
    /// </summary>
    public NormalSkill PreSkill;

    /// <summary>
    /// 持续施法
    /// </summary>
    public NormalSkill MidSkill;

    /// <summary>
    /// 结束蓄力
    /// </summary>
    public NormalSkill EndSkill;
}

public class NormalSkill : MonoBehaviour {
    /// <summary>
    /// 技能cd
    /// </summary>
    public float skillCd;

    /// <summary>
    /// 技能范围
    /// </summary>
    public float skillRadius;

    /// <summary>
    /// Both times are fractions of the animation's normalized time, from 0 to 1.
    /// </summary>
    [System.Serializable]
    public class SkillStep {
        [Range(0, 1)]
        public float StartWithAnim;

        [Range(0, 1)]
        public float HideWithAnim;
        public bool isAutoHide;

        public Transform skillStepTF;
    }

    public SkillStep[] SkillSteps;

    /// <summary>
    /// The last step started. HideSelf compares it with the final step to tell when the sequence
    /// has reached its end.
    /// </summary>
    SkillStep CurSkillStep;
    int CurSkillStepI;

    Biont biont;

    /// <summary>
    /// 技能动画速率关联曲线
    /// </summary>
    public AnimationCurve SkillAnimSpeed;



    private void Awake() {
        biont = GetComponentInParent<Biont>();
    }

    private void OnEnable() {
        CurSkillStep = null;
        CurSkillStepI = 0;
    }

    private void Update() {
        if (!biont.GetIsCanUpdate()) return;

        SetCheckAnimState();

        HideSelf();
    }

    bool isAllSonHide;

    void SetCheckAnimState() {
        CheckHideStep();

        // At most one step starts per frame, so two steps with the same StartWithAnim start on
        // consecutive frames. Steps start strictly in array order.
        if (CurSkillStepI < SkillSteps.Length && biont.curAnimatorStateInfo.normalizedTime >= SkillSteps[CurSkillStepI].StartWithAnim) {
            CurSkillStep = SkillSteps[CurSkillStepI];
            CurSkillStep.skillStepTF.gameObject.SetActive(true);
            CurSkillStepI++;
        }
    }

    /// <summary>
    /// Only steps that have already started are checked. A step with isAutoHide false stays active
    /// until OnDisable.
    /// </summary>
    void CheckHideStep() {
        for (int i = 0; i < CurSkillStepI; i++) {
            if (SkillSteps[i].isAutoHide && SkillSteps[i].skillStepTF.gameObject.activeSelf && biont.curAnimatorStateInfo.normalizedTime >= SkillSteps[i].HideWithAnim) {
                SkillSteps[i].skillStepTF.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// isAllSonHide ends up true only if every step object is inactive. A non-auto-hide step that
    /// stays shown therefore keeps the object alive through this check.
    /// </summary>
    void HideSelf() {
        for (int i = 0; i < SkillSteps.Length; i++) {
            if (SkillSteps[i].skillStepTF.gameObject.activeSelf) {
                isAllSonHide = false;
                break;
            } else {
                isAllSonHide = true;
            }
        }

        if (SkillSteps.Length > 0 && CurSkillStep == SkillSteps[SkillSteps.Length - 1] && isAllSonHide && biont.curAnimatorStateInfo.normalizedTime >= CurSkillStep.HideWithAnim) {
            gameObject.SetActive(false);
        }
    }

    private void OnDisable() {
        for (int i = 0; i < SkillSteps.Length; i++) {
            SkillSteps[i].skillStepTF.gameObject.SetActive(false);
        }
    }
}
