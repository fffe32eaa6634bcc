/*
 * On enable it starts an endless yoyo colour tween on its Image, pulsing it. On disable it kills
 * the tween and restores the colour.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 闪烁
/// </summary>
public class FlashHp : MonoBehaviour
{

    private Image FlashIma;

    void Awake()
    {
        FlashIma = GetComponent<Image>();
    }

    private void OnEnable()
    {
        var two=FlashIma.DOColor(new Color(255, 255, 255, 0), 0.5f);
        two.SetLoops(-1, LoopType.Yoyo);
    }

    private void OnDisable()
    {
        FlashIma.DOKill();
        FlashIma.color = new Color(255, 255, 255, 255);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
