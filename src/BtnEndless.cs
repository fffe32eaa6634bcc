using UnityEngine;

// The endless mode's start button (on PanelLevelGoalEndLess's start): it leaves the menus, clears the
// rewards of the last run and loads the endless level the way a chapter loads, in endless mode.
public class BtnEndless : MonoBehaviour
{
    // The ChapterMgr.chaptersCtrl entry whose scene is the endless level.
    public int endLessChapterI;

    public void btnWujin()
    {
        PanelLevelGoalEndLess.self.exitPanel();
        PanelSelectChapter.self.exitPanel();
        System.Array.Clear(Data.self.endLessRewardItemData, 0, Data.self.endLessRewardItemData.Length);
        ChapterMgr.self.loadGameLevel(endLessChapterI);
        // Set after the call: loadGameLevel clears endlessMode before its first wait.
        Data.self.endlessMode = true;
    }
}
