/*
 * Flies a rabbit in by helicopter, drops it, and hands it back to its own behaviour. StartMove
 * switches off the rabbit's RabbitBase and has HelicopterPathLine tween the helicopter along its
 * path. When the tween ends, MoveEnd places the rabbit at bornPos and sets isMove. Update then
 * lowers the rabbit each frame until it falls below the player or downTime passes. HideSelf then
 * restores the rabbit and destroys the helicopter's parent. Data.self.BeRabbitComeCamera is true
 * from OnEnable until HideSelf or Skip clears it.
 */
using UnityEngine;
using DG.Tweening;
public class Helicopter : MonoBehaviour {
    public Animator myAnimator;
    public Tween moveTween;
    public HelicopterPathLine line;
    public GameObject rabbit;
    public Transform bornPos;
    public float downSpeed;
    public float downTime;
    private float downT;
    private bool isMove;
    public AudioClip helicopterAC;
    public float rabbitScale = 1.0f;
    public void OnEnable() {
        isMove = false;
        Data.self.BeRabbitComeCamera = true;
        SoundEffectMgr.self.SetPlayloopAC(helicopterAC);
    }
    public void OnDisable() {
        SoundEffectMgr.self.SetLoopAudioStop();
    }
    public void StartMove(GameObject _rabbit){
        myAnimator.Play("Move");
        rabbit = _rabbit;
        // RabbitBase stays off during the flight so the rabbit's own logic does not move it;
        // HideSelf and Skip turn it back on.
        rabbit.GetComponent<RabbitBase>().enabled = false;
        line.gameObject.SetActive(true);
        line.SetMove(this);
        // The skip panel is offered only after FirstSkipRabbit has been saved as 1, which HideSelf
        // does at the end of a full drop, so the first drop cannot be skipped.
        if(LPlayerUtils.GetInt("FirstSkipRabbit",0) == 1){
            SkipCamera.OpenPanel();
            SkipCamera.self.type = SkipCamera.SkipType.RabbitCamera;
            SkipCamera.self.hp = this;
        }
    }
    public void MoveEnd(){
        myAnimator.Play("Idle");
        CreatRabbit();
    }
    public void CreatRabbit(){
        rabbit.transform.position = bornPos.transform.position;
        rabbit.transform.rotation = bornPos.transform.rotation;
        rabbit.transform.localScale = Vector3.one * rabbitScale;
        rabbit.SetActive(true);
        if(rabbit.GetComponent<RabbitBase>().shadowTF != null){
            rabbit.GetComponent<RabbitBase>().shadowTF.gameObject.SetActive(false);
        }
        isMove = true;
    }
    public void HideSelf(){
        if(rabbit.GetComponent<RabbitBase>().shadowTF != null){
            rabbit.GetComponent<RabbitBase>().shadowTF.gameObject.SetActive(true);
        }
        rabbit.GetComponent<RabbitBase>().SetDirectBorn();
        rabbit.transform.rotation = Quaternion.Euler(Vector3.zero);
        rabbit.GetComponent<RabbitBase>().enabled = true;
        Data.self.BeRabbitComeCamera = false;
        Destroy(transform.parent.gameObject);
        LPlayerUtils.Save("FirstSkipRabbit",1);
        if(SkipCamera.self != null){
            SkipCamera.self.ClosePanel();
        }
    }
    /// <summary>
    /// Ends the drop at once with the same restore as HideSelf, but it activates the rabbit itself
    /// and leaves the FirstSkipRabbit flag and the skip panel untouched.
    /// </summary>
    public void Skip(){
        rabbit.SetActive(true);
        if(rabbit.GetComponent<RabbitBase>().shadowTF != null){
            rabbit.GetComponent<RabbitBase>().shadowTF.gameObject.SetActive(true);
        }
        rabbit.GetComponent<RabbitBase>().SetDirectBorn();
        rabbit.transform.rotation = Quaternion.Euler(Vector3.zero);
        rabbit.GetComponent<RabbitBase>().enabled = true;
        Data.self.BeRabbitComeCamera = false;
        Destroy(transform.parent.gameObject);
    }
    private void Update(){
        if(isMove){
            downT += Tool.deltaTime;
            // The drop ends at whichever comes first, the player's height or downTime; e.g.
            // downSpeed 2 at 60 frames per second lowers the rabbit about 0.033 units per frame.
            rabbit.transform.position -= new Vector3(0,downSpeed*Tool.deltaTime,0);
            if(rabbit.transform.position.y < Data.self.CurPlayer.myTF.position.y){
                isMove = false;
                HideSelf();
            }
            if(downT > downTime){
                isMove = false;
                HideSelf();
            }
        }
    }
}
