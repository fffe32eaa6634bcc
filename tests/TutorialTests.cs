using System;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    // From the main menu past its pop-ups, the sheep's, the car's, the map's and the goal screen's Start: the next chapter's level.
    static string Level(string prefs = null, Action settings = null)
    {
        Game.Start(prefs, settings);
        return Game.Do("click BtnBack", "click BtnBack", "click btnBack", "click btnStart", "wait 1", "click btnStart", "wait 3", "click btnStart", "wait 1", "click btnStart", "click btnStart", "wait 3");
    }

    [Fact]
    public void ChapterTwosStepPausesShowsItsFingerEndsOnItsButtonAndIsCountedOnce()
    {
        Assert.Contains("panel PanelTeach(Clone) opened", Level(settings: () => GameDataSave.AddPassChapterI(2)));
        Assert.Equal(TeachEnum.召唤伙伴, PanelTeach.self.teachEnum);
        Assert.Equal(0, Time.timeScale);
        Assert.True(PanelTeach.self.teachFingerTX.gameObject.activeSelf);
        Assert.Same(PanelTeach.self.teachParent, GamePanel.self.memberUseControl.memberBtnList[0].transform.parent);
        Assert.Contains("panel PanelTeach(Clone) closed", Game.Do("click memberBtn0"));
        Assert.Equal(1, Time.timeScale);
        Assert.Same(GamePanel.self.memberUseControl.transform, GamePanel.self.memberUseControl.memberBtnList[0].transform.parent);
        Assert.Equal(1, TeachMgr.self.getTeachTimes(TeachEnum.召唤伙伴));
        Assert.DoesNotContain("PanelTeach", Level(EngineHost.PlayerPrefsPath));
    }

    [Fact]
    public void ChapterOnesStartDialogStartsTheLevelAndItsEndDialogTheSuccessScreenOnceEach()
    {
        Assert.Contains("panel PanelStoryDialog(Clone) opened", Level());
        Assert.Equal(0, Time.timeScale);
        string printed = Game.Do("click BtnTouch");
        Assert.Contains("panel PanelStoryDialog(Clone) closed", printed);
        // The level comes in and its first step, the move, points at the joystick; no pause while it runs.
        Assert.Contains("panel PanelTeach(Clone) opened", printed);
        Assert.Equal(TeachEnum.Teach_Move, PanelTeach.self.teachEnum);
        Assert.Same(PanelTeach.self.teachParent, GamePanel.self.moveControl.transform.parent);
        Game.Do("click pauseBtn");
        Assert.Equal(1, Time.timeScale);
        Data.self.GameWin();
        printed = Game.Do("wait 4");
        Assert.Contains("panel PanelStoryDialog(Clone) opened", printed);
        Assert.DoesNotContain("PanelSuccess", printed);
        Assert.Contains("panel PanelSuccess(Clone) opened", Game.Do("wait 1", "click BtnTouch"));
        Assert.Equal((1, 1), (LPlayerUtils.GetInt("StroyDialog_0Path_0_beShow"), LPlayerUtils.GetInt("StroyDialog_0Path_1_beShow")));
    }

    // A new user's hint finger points at each Start on the way to the level; there, with no step running (tutorials
    // cancelled), it points to the right after 5 s without a move.
    [Fact]
    public void ANewUsersHintFingerPointsAtEachStartAndThenToTheRight()
    {
        Game.Start(settings: () => InitSet.self.beCancleTeach = true);
        Game.Do("click BtnBack", "click BtnBack", "click btnBack", "click btnStart", "wait 1");
        Transform finger = PanelTeach.self.teachFingerTX;
        Assert.Same(PanelSelectTank.self.btnStart.transform, finger.parent);
        Game.Do("click btnStart", "wait 3");
        Assert.Same(PanelSelectPlane.self.btnStart.transform, finger.parent);
        Game.Do("click btnStart", "wait 1");
        Assert.Same(PanelSelectChapter.self.btnStartTF, finger.parent);
        Game.Do("click btnStart");
        Assert.Same(PanelLevelGoal.self.btnStartTF, finger.parent);
        Game.Do("click btnStart", "wait 3", "click BtnTouch");
        Assert.Same(PanelTeach.self.transform, finger.parent);
        Assert.False(PanelTeach.bePanelActive());
        Game.Do("wait 4");
        Assert.Same(GamePanel.self.moveControl.rightFlag.transform, finger.parent);
    }

    // A shown dialog (saved) and the cancel switch keep chapter one's start dialog closed.
    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void StartDialogStaysClosedOnceShownOrCancelled(bool shown, bool cancel)
    {
        string printed = Level(settings: () =>
        {
            LPlayerUtils.Save("StroyDialog_0Path_0_beShow", shown ? 1 : 0);
            InitSet.self.beCancleDialog = cancel;
        });
        Assert.Contains("panel GamePanel(Clone) opened", printed);
        Assert.DoesNotContain("PanelStoryDialog", printed);
    }

    // Marked done (-2) or with tutorials cancelled, chapter two's step stays closed and its button shows from the start.
    [Theory]
    [InlineData(-2, false)]
    [InlineData(0, true)]
    public void ChapterTwosStepStaysClosedOnceDoneOrCancelled(int count, bool cancel)
    {
        string printed = Level(settings: () =>
        {
            GameDataSave.AddPassChapterI(2);
            TeachMgr.self.setTeachTimes(TeachEnum.召唤伙伴, count);
            InitSet.self.beCancleTeach = cancel;
        });
        Assert.Contains("panel GamePanel(Clone) opened", printed);
        Assert.DoesNotContain("PanelTeach", printed);
        Assert.Equal(1, Time.timeScale);
        Assert.True(GamePanel.self.memberUseControl.gameObject.activeSelf);
    }
}
