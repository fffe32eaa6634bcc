/*
 * Launches the player along a SpringPath, either when touched or when ToGround is called. Both
 * routes turn off control and gravity. SetPlayerMove then calls the board's BeforeBoard and tweens
 * moveTF along the path. When the tween completes it calls AfterBoard and an optional one-shot
 * callback, then restores control. A board can set moveTF first through SetMoveTF, as it does for
 * a vehicle's rider.
 */
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

public class Spring : MonoBehaviour
{
    public delegate void OnMoveEnd();
    
    private Transform thisTF;
    private Transform movePointTF;
    private Tween moveTween;

    public SpringPath springPath;
    private Vector3 initScale;
    private Transform moveTF;
    
    
    public float mSpeed = 30f;

    public float speed
    {
        get { return mSpeed; }
        set { mSpeed = value; }
    }

    public float playerScale = 1;

    private void Awake()
    {
        thisTF = transform;
        initScale = thisTF.localScale;
        // Without an assigned path, the path comes from the parent; the IBoard is always read from
        // the path's object.
        if (springPath == null)
            springPath = thisTF.parent.GetComponent<SpringPath>();
        board = springPath.GetComponent<IBoard>();
        isCollider = false;
    }
    
    private bool isCollider;
    private IBoard board;
    public void OnTriggerEnter(Collider other)
    {
        // isCollider is reset only in Awake, so each spring launches once through its trigger;
        // ToGround has no such guard.
        if (isCollider)
            return;

        if (other.gameObject.layer != Data.self.playerLayer)
            return;
        
        Player player = other.GetComponent<Player>();
        if (player == null)
            return;
        
        isCollider = true;
        // Bounce: the spring scales to 1.2× over 0.1 s, then back to its original scale over 0.5
        // s.
        thisTF.DOScale(initScale * 1.2f, 0.1f).OnComplete(() =>
        {
            thisTF.DOScale(initScale, 0.5f);
        });

        Data.self.CurPlayer.IsDisControl = true;
        Data.self.CurPlayer.thisRigidbody.useGravity = false;
        Data.self.CurPlayer.thisRigidbody.velocity = Vector3.zero;
        SetPlayerMove();
    }

    private OnMoveEnd callBack = null;
    /*此方法用来把主角从 落地弹簧 弹到终 点*/
    public void ToGround(OnMoveEnd _callBack)
    {
        Data.self.CurPlayer.IsDisControl = true;
        Data.self.CurPlayer.thisRigidbody.useGravity = false;
        Data.self.CurPlayer.thisRigidbody.velocity = Vector3.zero;
        this.callBack = _callBack;
        SetPlayerMove();
    }
    
    public void SetPlayerMove()
    {
        if (board != null)
        {
            board.BeforeBoard();
        }
        
        // When BeforeBoard has not supplied a mover, the current player itself rides the path;
        // once set, moveTF is kept for later launches.
        if (moveTF == null)
        {
            moveTF = Data.self.CurPlayer.myTF;
            Data.self.CurPlayer.SetState(Player.StateEnum.Board);
            Data.self.CurPlayer.shadowTF.gameObject.SetActive(false);
        }

        // Old move and scale tweens are killed so they cannot fight the new ones.
        if (Data.self.CurPlayer.moveTween != null)
        {
            Data.self.CurPlayer.moveTween.Kill();
        }

        if (Data.self.CurPlayer.scaleTween != null)
        {
            Data.self.CurPlayer.scaleTween.Kill();
        }

        Data.self.CurPlayer.scaleTween = moveTF.DOScale(playerScale, 1);
        springPath.speed = speed;
        Data.self.CurPlayer.moveTween = springPath.SetPathMove(moveTF).OnComplete(() =>
        {
            if (Data.self.CurPlayer != null)
            {
                Data.self.CurPlayer.moveTween = null;
                Data.self.CurPlayer.myTF.eulerAngles = Vector3.zero;
                Data.self.CurPlayer.thisRigidbody.velocity = Vector3.zero;
            }

            // AfterBoard may make another object CurPlayer, so the checks below read the new
            // current player.
            if (board != null)
            {
                board.AfterBoard();
            }

            //飞起乘坐后 乘客跳下来摄像机也跳回来解决办法
            if (Data.self.CurPlayer.isComeEnd || Data.self.CurPlayer.IsShiYong)
            {
                CameraMgr.self.SetFollowTarget(Data.self.CurPlayer.transform);
            }

            if (callBack != null)
            {
                callBack();
                callBack = null;
            }
            Data.self.CurPlayer.IsDisControl = false;
        });
    }

    public void SetMoveTF(Transform moveTF)
    {
        this.moveTF = moveTF;
    }
}
