/*
 * Shows a dialog string in a Text, either whole or a few characters at a time. Enabling clears the
 * text, and the first Update then calls ShowDialog once. ShowDialog writes the whole string or
 * starts ShowDialogWord, a coroutine that reveals dialogIndex more characters per step and
 * restarts itself until the string is complete. SetDialogOver ends the reveal early by writing the
 * full string and clearing showDialogAni.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DoDialogAni : MonoBehaviour
{
    public Text dialogTX;

    public DialogEnum dialogEnum;

    public bool ignoreTime;

    /// <summary>
    /// 显示时间
    /// </summary>
    [KV.VisibilityWithEnum("dialogEnum", true, new int[] { 1 })]
    public float intervalTime;

    /// <summary>
    /// 下一次显示文字数
    /// </summary>
    [KV.VisibilityWithEnum("dialogEnum", true, new int[] { 1 })]
    public int dialogIndex;

    string dialogStr;

    [System.NonSerialized]
    public bool showDialogAni;

    /// <summary>
    /// 开始播放
    /// </summary>
    bool dialogani;

    /// <summary>
    /// 当前显示的文字数
    /// </summary>
    int showWordIndex;

    void OnEnable()
    {
        dialogTX.text = string.Empty;

        dialogani = false;
    }


    void Update()
    {
        if (!dialogani)
        {
            dialogani = true;
            ShowDialog();
        }
    }

    public void SetDialogStr(string str)
    {
        // Toggling the object off and on stops its running coroutines and reruns OnEnable, so a
        // new string restarts the reveal from empty.
        gameObject.SetActive(false);
        this.dialogStr = str;
        gameObject.SetActive(true);
    }

    public void SetDialogOver()
    {
        this.dialogTX.text = this.dialogStr;
        showWordIndex = 0;
        showDialogAni = false;
    }


    void ShowDialog()
    {
        if(DialogEnum.Dialog_All == dialogEnum)
        {
            this.dialogTX.text = this.dialogStr;
            showDialogAni = false;
        }
        else
        {
            showWordIndex = 0;

            showDialogAni = true;

            StartCoroutine(ShowDialogWord());
        }  
    }

    IEnumerator ShowDialogWord()
    {
        // With ignoreTime the wait goes through Data.self.GameDelayTime; otherwise WaitForSeconds
        // follows scaled time.
        if (ignoreTime)
        {
            yield return StartCoroutine(Data.self.GameDelayTime(intervalTime));
        }
        else
        {
            yield return new WaitForSeconds(intervalTime);
        }
      
        // SetDialogOver clears this flag during the wait, which ends the chain without overwriting
        // the full text.
        if (!showDialogAni)
        {
            yield return null;
        }
        else
        {
            showWordIndex = showWordIndex + this.dialogIndex;

            // Example: "Hello" with dialogIndex 2 shows "He", then "Hell", then 6 ≥ 5 shows the
            // whole word.
            if (showWordIndex >= dialogStr.Length)
            {
                showDialogAni = false;
                this.dialogTX.text = this.dialogStr;

                yield break;
            }

            this.dialogTX.text = this.dialogStr.Substring(0, showWordIndex);

            StartCoroutine(ShowDialogWord());
        }
      
    }

    [System.Serializable]
    public enum DialogEnum
    {
        /// <summary>
        /// 整句
        /// </summary>
        Dialog_All, 

        /// <summary>
        /// 一个文字
        /// </summary>
        Dialog_Word
    }

}
