/*
 * Serializable record pairing a chapter number with its story dialog array.
 */
using System;

[Serializable]
public class ChapterStroyDialog
{
    //关卡数
    public int chapterI;
    public StroyDialog[] stroyDialogList;

    /// <summary>
    /// 内部测试修改播放功能
    /// </summary>
    public bool beEditorShowFlag = false;
}
