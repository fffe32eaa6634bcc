using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    // From the main menu of a saved game past the level tutorials and the chapters before (and, with firstSkip, past one
    // level's intro, with a partner owned): the sheep's, the car's and the map's Start, then the goal screen's Start; the level-start
    // dialog is read.
    static string Level(int chapter, bool firstSkip = false, int? partner = null)
    {
        Game.Start();
        foreach (TeachEnum step in new[] { TeachEnum.Teach_Move, TeachEnum.Teach_Attack, TeachEnum.Teach_Skill, TeachEnum.召唤伙伴, TeachEnum.第一关目标牌前 }) TeachMgr.self.setTeachTimes(step, -2);
        if (firstSkip) LPlayerUtils.Save("FirstSkip", 1);
        if (partner != null) LItemManager.Instance.AddItem(30 + partner.Value, 1);
        LItemManager.Instance.AddItem(4, chapter);
        return Game.Do("click BtnBack", "click BtnBack", "click btnBack", "click btnStart", "wait 1", "click btnStart", "wait 3", "click btnStart", "wait 1", "click btnStart", "click btnStart", "wait 2", "click BtnTouch");
    }

    [Fact]
    public void ChapterOnePlaysFromTheGoalScreenThroughPauseToTheSuccessScreen()
    {
        string printed = Level(0);
        Assert.Contains("scene Level1", printed);
        Assert.Contains("panel GamePanel(Clone) opened", printed);
        Assert.Equal("player0(Clone)", Data.self.CurPlayer.name);
        Assert.True(ChapterMgr.self.GameStart);
        Game.Do("click pauseBtn");
        Assert.Equal(0, Time.timeScale);
        Game.Do("click continueBtn");
        Assert.Equal(1, Time.timeScale);
        Data.self.GameWin();
        Assert.Contains("panel PanelSuccess(Clone) opened", Game.Do("wait 5", "click BtnTouch"));
    }

    // Skipping the intro seats the sheep in its car; the HUD's attack (held, its object shown), skill (played and over, its
    // cooldown running) and partner reach it; quitting goes to the garage.
    [Fact]
    public void TheHudsButtonsReachTheCarAndQuitLeavesTheLevel()
    {
        Level(0, true);
        Game.Do("click Skip");
        Player car = Data.self.CurPlayer;
        Assert.Equal(("car0(Clone)", RoleType.T_Car), (car.name, car.curType));
        Game.Do("press attackBtn", "wait 1");
        Assert.Equal((Player.StateEnum.Attack, true), (car.curStateType, car.curNormalAttack.gameObject.activeSelf));
        Game.Do("release");
        Assert.Equal((Player.StateEnum.Move, false), (car.curStateType, car.curNormalAttack.gameObject.activeSelf));
        Game.Do("click skillBtn");
        Assert.Equal((Player.StateEnum.Move, false), (car.curStateType, Data.self.IsPlayerInSkill));
        Assert.InRange(GamePanel.self.skillBtn.skillImgFill.fillAmount, 0.01f, 0.99f);
        Game.Do("click memberBtn0");
        Assert.True(GamePanel.self.memberUseControl.memberBtnList[0].useTimeFill.fillAmount > 0.5f);
        Game.Do("click pauseBtn", "click quitBtn");
        string printed = Game.Do("click btnOK");
        Assert.Contains("scene Clear", printed);
        Assert.Contains("panel PanelSelectRole(Clone) opened", printed);
        Assert.Equal(1, Time.timeScale);
        // The pause silenced the special effects; leaving sets them back.
        Assert.All(SoundSpecialEffectMgr.instance.GetComponentsInChildren<AudioSource>(), source => Assert.Equal(1, source.volume));
    }

    // The car's death opens its repair form, whose repair spends the car's cost and saves its HP.
    [Fact]
    public void TheCarsDeathOpensItsRepairWhichSpendsItsCostAndSavesItsHp()
    {
        Level(0, true);
        TeachMgr.self.setTeachTimes(TeachEnum.Teach_Dead_UP, -2);
        LItemManager.Instance.AddItem((int)ItemEnum.Coin, 1000);
        Game.Do("click Skip");
        Data.self.CurPlayer.SetReceiveAttack(Data.self.CurPlayer.curHp, Vector3.zero, false);
        Assert.Contains("panel PanelGameRelive(Clone) opened", Game.Do("wait 1"));
        PanelGameRelive relive = PanelGameRelive.self;
        Assert.Equal((true, true, false), (relive.btnRepair.gameObject.activeSelf, relive.btnUpLv.gameObject.activeSelf, relive.btnRepairAll.gameObject.activeSelf));
        Game.Do("click btnRepair");
        Assert.Equal((0, 110), (Game.Count(ItemEnum.Coin), LPlayerUtils.GetInt("Car0Hp")));
    }

    // Chapter 3 (60 s): a skill ends back in Move, and a living player wins when the time is up.
    [Fact]
    public void TheTimeLimitWinsTheLevelAfterASkill()
    {
        Assert.Contains("scene Level3", Level(2, true));
        Game.Do("click Skip", "click skillBtn");
        Assert.Equal((Player.StateEnum.Move, false), (Data.self.CurPlayer.curStateType, Data.self.IsPlayerInSkill));
        // A hero with a skill end clip (its wind-up handing on to Skill, as the robot's does) is in its skill until that clip is over.
        Player hero = Data.self.CurPlayer;
        hero.IsHaveSkillAnima = true;
        hero.SetControlSkill(0);
        hero.SetState(Player.StateEnum.Skill);
        Game.Do("wait 1.5");
        Assert.Equal((Player.StateEnum.SkillEnd, true), (hero.curStateType, Data.self.IsPlayerInSkill));
        Game.Do("wait 1");
        Assert.Equal((Player.StateEnum.Move, false), (hero.curStateType, Data.self.IsPlayerInSkill));
        Game.Do("wait 60");
        Assert.True(ChapterMgr.self.CurLimitTm <= 0);
        Assert.True(Data.self.isGameWin);
        Game.Do("wait 5");
        Assert.True(PanelGameSuccess.bePanelActive());
    }

    // The sheep's own partner comes beside the car and leaves once beaten (at the end of its death); one not owned shows its tip.
    [Fact]
    public void APartnerComesBesideTheCarAndLeavesWhenBeaten()
    {
        Level(2, true);
        Game.Do("click Skip", "click memberBtn0");
        RabbitBase partner = RabbitMgr.Instance.rabbitList.Single();
        Assert.Equal(("rabbit0(Clone)", RabbitBase.StateEnum.Move, Player.StateEnum.Move), (partner.name, partner.curStateType, Data.self.CurPlayer.curStateType));
        partner.SetReceiveAttack(partner.curHp, Vector3.zero, false);
        Game.Do("wait 2");
        Assert.False(partner.gameObject.activeSelf);
        Assert.Empty(RabbitMgr.Instance.rabbitList);
        Game.Do("click memberBtn1");
        Assert.True(GamePanel.self.memberUseControl.memberNoUseTip.activeSelf);
    }

    // Partner 4 is its own class, with its own death scripts: beaten, it drops its balloon, comes down to its death's end and leaves.
    [Fact]
    public void PartnerFourGoesThroughItsOwnThreeDeathStatesAndLeaves()
    {
        Level(2, true, 4);
        Game.Do("click Skip", "click memberBtn4");
        RabbitLyy partner = Assert.IsType<RabbitLyy>(RabbitMgr.Instance.rabbitList.Single());
        partner.SetReceiveAttack(partner.curHp, Vector3.zero, false);
        Game.Do("wait 1.5");
        Assert.Equal((RabbitBase.StateEnum.DeadEnd, false, true), (partner.curStateType, partner.qiqiuObj.activeSelf, partner.gameObject.activeSelf));
        Game.Do("wait 1");
        Assert.False(partner.gameObject.activeSelf);
        Assert.Empty(RabbitMgr.Instance.rabbitList);
    }

    // The move pad, pressed on its right or left side, walks the player on or back; a release with nothing pressed does nothing.
    [Fact]
    public void TheMovePadWalksThePlayerOnAndBack()
    {
        Level(2);
        Transform player = Data.self.CurPlayer.transform;
        float start = player.position.z;
        Assert.Equal("", Game.Do("release"));
        Game.Do("press moveControl right", "wait 3", "release");
        float walked = player.position.z;
        Assert.True(walked > start);
        Game.Do("press moveControl left", "wait 1", "release");
        Assert.True(player.position.z < walked);
    }

    // Kills within 3 s of each other chain: 5 and 10 show their hit pictures, and past the last, every 5 more alternate them.
    [Fact]
    public void CombosShowAtTheirThresholdsAndEndAfterTheWindow()
    {
        Level(0);
        HitAni hit = GamePanel.self.gameDoubleHit.hitAni;
        string shown = "";
        for (int kill = 1; kill <= 21; kill++)
        {
            ChapterMgr.self.SetEnemyComboNum();
            if (hit.gameObject.activeSelf) shown += kill + ":" + hit.aniImg.sprite.name + " ";
            Game.Do("wait 1.5");
        }
        Assert.Equal("5:hit0 10:hit1 15:hit0 20:hit1 ", shown);
        Game.Do("wait 3");
        Assert.Equal(0, ChapterMgr.self.CurEnemyComboNum);
        ChapterMgr.self.SetEnemyComboNum();
        Assert.Equal((1, 22), (ChapterMgr.self.CurEnemyComboNum, ChapterMgr.self.CurResucedEnemyNum));
    }

    // Pauses are counted: time runs again, at the normal scale set meanwhile, only when the last is released; extra releases do nothing.
    [Fact]
    public void TimeResumesWhenTheLastPauseIsReleased()
    {
        TimeScale.SetPause(true);
        TimeScale.SetPause(true);
        TimeScale.SetPause(false);
        TimeScale.SetNormalTimeScale(0.5f);
        Assert.Equal((0f, true), (Time.timeScale, TimeScale.GetCurIsPause()));
        TimeScale.SetPause(false);
        TimeScale.SetPause(false);
        Assert.Equal((0.5f, false), (Time.timeScale, TimeScale.GetCurIsPause()));
        TimeScale.SetPause(true);
        TimeScale.SetPause(false);
        Assert.Equal(0.5f, Time.timeScale);
        TimeScale.SetNormalTimeScale(1);
    }
}
