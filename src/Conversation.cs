/*
 * Shows a timed speech bubble for one of two roles over a world position. conversation takes the
 * current chapter's control entry and finds the dialogue whose kind matches its chapter type. It
 * then finds the line for the requested role, fills that role's bubble, plays the audio, and
 * starts PlaneSpeak. After speakSecond, PlaneSpeak hides the bubbles, marks the player's dialogue
 * as ended and deactivates this object. SetPlaneToSky shows a fixed line and switches to fly-shoot
 * mode two seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对话
/// </summary>
public class Conversation : MonoBehaviour
{
    //熊大
    public GameObject XiongDa;
    public GameObject XiongEr;
    public Text TextXiongDa;
    public Text TextXiongEr;
    public Dialoue[] PlayerDialogues;
    private float speakTm;

    private ChapterMgr.ChapterContrl chapterContrl;
    public void conversation(RoleType type, Vector3 position)
    {
        chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        var dialoue = GetDialoue();
        var typeDia = GetTypeDia(dialoue,type);
        // Any role other than XiongDa is shown in the XiongEr bubble.
        if (typeDia.type == RoleType.XiongDa)
        {
            XiongDa.SetActive(true);
            XiongEr.SetActive(false);
            TextXiongDa.text = typeDia.word;
        }
        else
        {
            XiongEr.SetActive(true);
            XiongDa.SetActive(false);
            TextXiongEr.text = typeDia.word;
        }
        SetPos(position);
        SoundEffectMgr.self.SetPlayEffectAC(typeDia.speakAudio);
        speakTm = typeDia.speakSecond;
        // The coroutine runs on this object, so it stops if the object is deactivated first, and
        // isEndDialogue is then never set.
        StartCoroutine(PlaneSpeak());
    }
    private Dialoue GetDialoue()
    {
        // Returns the first entry whose kind matches the chapter type, or null when none match.
        Dialoue dialoue = null;
        for (int i = 0; i < PlayerDialogues.Length; i++)
        {
            if (PlayerDialogues[i].kind == chapterContrl.chapterType)
            {
                dialoue = PlayerDialogues[i];
                break;
            }
        }
        return dialoue;
    }
    private TypeDia GetTypeDia(Dialoue dialoue,RoleType type)
    {
        // Returns the first line for the requested role, or null when none match.
        TypeDia typeDia = null;
        for (int i = 0; i < dialoue.typeDias.Length; i++)
        {
            if(dialoue.typeDias[i].type== type)
            {
                typeDia = dialoue.typeDias[i];
                break;
            }
        }
        return typeDia;
    }
    IEnumerator PlaneSpeak()
    {
        yield return new WaitForSeconds(speakTm);
        XiongDa.SetActive(false);
        XiongEr.SetActive(false);
        Data.self.CurPlayer.isEndDialogue = true;
        gameObject.SetActive(false);
    }
    private void SetPos(Vector3 pos)
    {
        Vector3 posScreen = Vector3.zero;
        // Same projection as the health bar: main camera to screen pixels, back through the UI
        // camera, with z fixed at 1.
        posScreen = Camera.main.WorldToScreenPoint(pos);//世界坐标从屏幕左下角到UI坐标左上角  
        posScreen = UiMgr.self.UICamera.ScreenToWorldPoint(posScreen);//将摄像机主屏幕坐标系下的坐标转换为摄像机坐  
        posScreen.z = 1;
        transform.position = posScreen;
    }

    #region 第一章二章剧情
    public void SetPlaneToSky(Vector3 position)
    {
        // Player control is turned off before the delayed switch to fly-shoot mode.
        Data.self.CurPlayer.IsDisControl = true ;
        XiongEr.SetActive(true);
        XiongDa.SetActive(false);
        TextXiongEr.text = "让俺出马吧！";
        SetPos(position);
        // Runs after 2 seconds of scaled time through Tool.SetCoroutine.
        this.SetCoroutine(() =>
        {            
            ChapterMgr.self.ShowFlyShootModel();
            XiongDa.SetActive(false);
            XiongEr.SetActive(false);
            gameObject.SetActive(false);
        },2);
    } 
    #endregion
     [Serializable]
    public class Dialoue
    {
        public ChapterTargetType kind;
        public TypeDia[] typeDias; 
    }
    [Serializable]
    public class TypeDia
    {
        public RoleType type;
        public string word;
        public AudioClip speakAudio;
        public float speakSecond;
    }
}
