/*
 * Shows a speech bubble over a SpecialEnemy in the UI. SetDialog picks the text texture by type
 * and one of three backgrounds, and stores the enemy to follow. Each Update projects the enemy's
 * dialog point through the main camera and back through UiMgr's UI camera to place the bubble. The
 * bubble deactivates itself once the enemy is gone, dead or inactive, or once the Animator's
 * current state has played through.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyDialog : MonoBehaviour
{
    [System.Serializable]
    public enum FlyDialogType
    {
        KBW,
        KLK,
        LD,
        LRP,
        CYB,
        DDX,
        
    }
    public RawImage dialogTX;
    public RawImage dialogBG;
    public Animator dialogAni;
    public Texture[] dialogTexts;
    public Texture[] dialogBacks;

    private Transform myTF;
    private RawImage dialogImg;

    private SpecialEnemy parentBiont;
    void Awake()
    {
        myTF = transform;
    }
    void OnDisable()
    {
       
            // Dropping the enemy makes Update hide the bubble on its next frame, so SetDialog has
            // to run before the first Update after enabling.
            parentBiont = null;
       
    }
    public void SetDialog(FlyDialogType type,SpecialEnemy biont)
    {
        // The enum value indexes dialogTexts directly, so the array needs one texture per member
        // in declaration order.
        dialogTX.texture = dialogTexts[(int)type];
        // KBW and KLK use background 0; LD and CYB use 1; LRP, DDX and any other value use 2.
        if (type == FlyDialogType.KBW || type == FlyDialogType.KLK)
        {
            dialogBG.texture = dialogBacks[0];
        }
        else if (type == FlyDialogType.LD || type == FlyDialogType.CYB)
        {
            dialogBG.texture = dialogBacks[1];
        }
        else
        {
            dialogBG.texture = dialogBacks[2];
        }
        parentBiont = biont;
    }
    void Update()
    {
        if (parentBiont == null || parentBiont.isDead||!parentBiont.gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            return;
        }
        // Follows DialogPosTF when it is set, otherwise bodyCenterV3.
        Vector3 pos = Camera.main.WorldToScreenPoint((parentBiont.DialogPosTF!=null)?parentBiont.DialogPosTF.position: parentBiont.bodyCenterV3);
        pos = UiMgr.self.UICamera.ScreenToWorldPoint(pos);
        // z is fixed to 1 so the bubble keeps a constant depth in front of the UI camera.
        pos.z = 1;
        myTF.position = pos;
        // normalizedTime of 1 or more means layer 0's current state has played through at least
        // once.
        if (dialogAni.GetCurrentAnimatorStateInfo(0).normalizedTime>=1 || parentBiont.isDead)
        {
            gameObject.SetActive(false);
        }
    }
}
