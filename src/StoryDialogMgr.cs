/*
 * Picks the story dialog to show for a chapter and dialog path, and keeps each dialog's shown flag
 * across sessions through LPlayerUtils. Awake publishes the instance and loads the flags, so
 * chapterStroyDialogList must already hold its entries by then. beShow is not changed here;
 * SaveDialogFlag writes whatever it holds.
 */
using UnityEngine;

public class StoryDialogMgr : MonoBehaviour
{
    public static StoryDialogMgr self;
    [HideInInspector]
    public ChapterStroyDialog[] chapterStroyDialogList;

    void Awake()
    {
        self = this;
        GetDialogFlag();
    }
    /// <summary>
    /// Returns null when dialogs are switched off. A group matches when its chapterI equals the
    /// zero-based chapterI plus one, or is -1. Within a group, the first dialog on this path that
    /// is repeatable or not yet shown wins, and one failing its chapter-type check is skipped.
    /// </summary>
    public StroyDialog beShowDialog(int chapterI,DialogPath dialogPath, DialogShowType dialogShowType)
    {
        if (InitSet.self.beCancleDialog)
            return null;

        for (int i = 0; i < chapterStroyDialogList.Length; i++)
        {
            if (chapterI + 1 == chapterStroyDialogList[i].chapterI || chapterStroyDialogList[i].chapterI == -1)
            {
                for (int j = 0; j < chapterStroyDialogList[i].stroyDialogList.Length; j++)
                {
                    if (dialogPath == chapterStroyDialogList[i].stroyDialogList[j].dialogPath)
                    {
                        if (chapterStroyDialogList[i].stroyDialogList[j].BeShowAgain || !chapterStroyDialogList[i].stroyDialogList[j].beShow)
                        {
                            if (chapterStroyDialogList[i].stroyDialogList[j].beCheckChapterType)
                            {
                                if (ChapterMgr.self.chaptersCtrl[chapterI].chapterType == chapterStroyDialogList[i].stroyDialogList[j].chapterType)
                                {
                                    return chapterStroyDialogList[i].stroyDialogList[j];
                                }
                            }
                            else
                                return chapterStroyDialogList[i].stroyDialogList[j];
                        }
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Keys use the group and dialog positions, so reordering either list makes saved flags apply
    /// to other dialogs.
    /// </summary>
    public void SaveDialogFlag()
    {
        for (int i = 0; i < chapterStroyDialogList.Length; i++)
        {
            for (int j = 0; j < chapterStroyDialogList[i].stroyDialogList.Length; j++)
            {
                LPlayerUtils.Save("StroyDialog_" + i + "Path_" + j + "_beShow", chapterStroyDialogList[i].stroyDialogList[j].beShow ? 1 : 0);
            }
        }
    }
    public void GetDialogFlag()
    {
        for (int i = 0; i < chapterStroyDialogList.Length; i++)
        {
            for (int j = 0; j < chapterStroyDialogList[i].stroyDialogList.Length; j++)
            {
                chapterStroyDialogList[i].stroyDialogList[j].beShow = LPlayerUtils.GetInt("StroyDialog_" + i + "Path_" + j + "_beShow", 0) == 1 ? true : false;
            }
        }
    }
}
