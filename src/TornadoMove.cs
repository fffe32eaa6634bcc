/*
 * Moves a skill object relative to the current player with a DOTween tween. On enable it jumps to
 * disPositionV3 and tweens to addLocalMoveV3, both converted from the player's local space at that
 * moment. On disable it kills its tweens.
 */
using UnityEngine;
using DG.Tweening;


/// <summary>
/// 技能物体相对于角色位置的移动
/// </summary>
public class TornadoMove : MonoBehaviour
{
    private Transform thisTF;                    //为了缓存Transform减轻性能消耗
    public Vector3 disPositionV3;                //禁用角色坐标值
    public float time = 1;                      //移动用时
    public Vector3 addLocalMoveV3;               //运动到目标值
    public bool isLoop;                          //是否是连体
    public bool isUnscaled;                      //是否不受时间影响
    public LoopType _looptype = LoopType.Yoyo;   //连体方式
    public Ease ease;                            //曲线类型
    public bool isPlayerSpawn;                   //决定兔子技能，是要初始化话目标位置，还是要根据当前默认目标修正

    Biont biont;

    void Awake()
    {
        thisTF = this.transform;
    }

    private void OnEnable()     //进入状态时，初始化数据，对物体进行移动
    {
        biont = Data.self.CurPlayer;
        //改变坐标
        thisTF.position = biont.myTF.TransformPoint(disPositionV3);
        var target = biont.myTF.TransformPoint(addLocalMoveV3);

        var tweener = thisTF.DOMove(target, time).SetEase(ease);
        if (isLoop)
        {
            // A loop count of -1 repeats forever, with _looptype deciding how each cycle restarts.
            tweener.SetLoops(-1, _looptype);
        }

        if (isUnscaled)
        {
            // SetUpdate(true) runs the tween independently of Time.timeScale.
            tweener.SetUpdate(true);
        }
    }

    private void OnDisable()    //停用时杀死所有持续时间
    {
        thisTF.DOKill();
    }
}
