/*
 * Shows the owned count of three card items and lets the player toggle each card on before a level
 * starts. PanelLevelGoal reads the three be* flags when the level starts. OnEnable clears the
 * flags, refreshes the counts and hides the markers, tip and particle. SetUseCard flips one flag
 * and, when it turns on, ShowUseCardTipAni shows the card's name and description, replays the tip
 * animation and slides a particle. Update hides the tip once its animation has played through.
 */
using System;
using DG.Tweening;
using LSDK;
using UnityEngine;
using UnityEngine.UI;

public class CardControl : MonoBehaviour {
    public Text[] cardNums;
    public Transform[] cardUses;
    public ItemEnum[] cardItems;
    public GameObject useCardTip;
    public Animator useCardTipAni;
    public Text cardName;
    public Text cardDetials;
    public Transform cardParticle;
    public float moveDis;
    public float moveTm;
    public bool beUseCardCoin = false;
    public bool beUseCardTime = false;
    public bool beUseCardDeris = false;
    Vector3 initParticlePos;

    void Awake() {
        // The start point is kept so every tip replays the particle slide from the same spot, not
        // from where the last tween stopped.
        initParticlePos = cardParticle.position;
    }

    private void OnEnable() {
        beUseCardCoin = false;
        beUseCardDeris = false;
        beUseCardTime = false;
        for (int i = 0; i < cardNums.Length; i++) {
            // cardNums[i] is paired with cardItems[i], so cardItems must be at least as long as
            // cardNums.
            cardNums[i].text = LItemManager.Instance.GetItem((int)cardItems[i]).Count.ToString();
        }

        for (int i = 0; i < cardUses.Length; i++) {
            cardUses[i].gameObject.SetActive(false);
        }
        useCardTip.SetActive(false);
        cardParticle.gameObject.SetActive(false);
    }

    void Update() {
        if (useCardTip.activeSelf) {
            AnimatorStateInfo stateInfo = useCardTipAni.GetCurrentAnimatorStateInfo(0);
            // A normalized time of 1 or more means the tip clip has run one full pass.
            if (stateInfo.normalizedTime >= 1f) {
                useCardTip.SetActive(false);
            }
        }
    }

    public void SetUseCard(int index) {
        // A card with zero or fewer in stock cannot be toggled on. Because OnEnable resets the
        // flags, a flag can only be on while stock was above zero.
        if (LItemManager.Instance.GetItem((int)cardItems[index]).Count <= 0) {
            return;
        }
        // The branch is chosen by the item stored in the slot, not by the slot index, so callers
        // that pass 0, 1 or 2 depend on the inspector order of cardItems.
        if (cardItems[index] == ItemEnum.Prop2_Card_CoinAdd) {
            beUseCardCoin = !beUseCardCoin;
            cardUses[index].gameObject.SetActive(beUseCardCoin);
            if (beUseCardCoin) {
                ShowUseCardTipAni(index, cardItems[index]);
            }
        } else if (cardItems[index] == ItemEnum.Prop4_Card_DebrisAdd) {
            beUseCardDeris = !beUseCardDeris;
            cardUses[index].gameObject.SetActive(beUseCardDeris);
            if (beUseCardDeris) {
                ShowUseCardTipAni(index, cardItems[index]);
            }
        } else if (cardItems[index] == ItemEnum.Prop3_Card_TimeAdd) {
            beUseCardTime = !beUseCardTime;
            cardUses[index].gameObject.SetActive(beUseCardTime);
            if (beUseCardTime) {
                ShowUseCardTipAni(index, cardItems[index]);
            }
        }
    }

    /// <summary>
    /// Only called when a card turns on; turning a card off just hides its marker.
    /// </summary>
    void ShowUseCardTipAni(int index, ItemEnum itemEnum) {
        useCardTip.SetActive(true);
        // Rewinds to normalized time 0 so the finish check in Update starts over for the new tip.
        useCardTipAni.Play(string.Empty, -1, 0);
        cardName.text = LItemManager.Instance.GetItem((int)itemEnum).name;
        cardDetials.text = LItemManager.Instance.GetItem((int)itemEnum).description;
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_PropTip);

        // Stops any running slide first, so a quick second toggle cannot let the older tween's
        // OnComplete hide the new particle.
        cardParticle.DOKill();
        cardParticle.gameObject.SetActive(true);
        cardParticle.position = initParticlePos;
        // Example: with moveDis 200 and moveTm 0.5, the particle moves 200 units right in half a
        // second and then hides.
        cardParticle.DOMove(
            initParticlePos + new Vector3(moveDis, 0, 0),
            moveTm
            ).OnComplete(
            () => {
                cardParticle.gameObject.SetActive(false);
            }
            );
    }
}
