/*
 * Drives the lobby through the start's commands and checks what the show command prints and what
 * the managers hold afterwards. Each test calls Game.Start first, which clears every manager,
 * table and window singleton and the PUN client and opens a new port and data folder, so no state
 * carries over between tests. Flows are driven with Game.Do, which runs one command and then one
 * simulated second. Later tests skip the UI and feed server-style JSON rows straight into the
 * managers to check the sorting, dot, day-task and skill-slot rules.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IO.Operations;
using Xunit;

/// <summary>Heroes, skills, the loadout, summons and daily quests through the start, then the rules they rest on.</summary>
public class LobbyCollectionTests
{
    /// <summary>
    /// Path prefixes shared by the common window and the daily quest window; the show output is
    /// matched against them as plain substrings.
    /// </summary>
    const string Common = "Canvas/Ui_Main/wndCommonMono/", Quest = "Canvas/Ui_Main/wndDailyQuestMono/";
    static MgrHeroCombatConfig Combat => BaseMgrSingleton<MgrHeroCombatConfig>.Instance;
    static MgrTasks Tasks => BaseMgrSingleton<MgrTasks>.Instance;
    /// <summary>
    /// Yields 0 both when the item row holds 0 and when the player has no row for the item at all.
    /// </summary>
    static int Chips(int itemId) => BaseMgrSingleton<MgrItem>.Instance.GetItemInfoByItemId(itemId)?.count ?? 0;

    // Data tables load into static singletons; a fresh process starts with none, so each start here drops the last ones.
    [Fact]
    public void HeroChipsAreExchangedForTheHero()
    {
        Game.Start();
        // At start the hero tab dot is lit, since enough Guardian chips are held to exchange.
        Assert.Contains(Common + "heroDotObj", Game.Show());

        Game.Do("click " + Common + "toggleList/Tab_Hero");
        // The `#n` suffix picks one of several same-named clones in the grid.
        Game.Do("click Canvas/Ui_Main/wndHeroMono/grid/prefab(Clone)#2");
        string detail = Game.Show();
        Assert.Contains("wndHeroDetailMono/heroName: Guardian", detail);
        Assert.Contains("wndHeroDetailMono/fragSlider/currentFrag: 25", detail);
        Game.Do("click Canvas/Ui_Main/wndHeroDetailMono/Btn_Right");
        Assert.Contains("wndHeroDetailMono/heroName: Hunter", Game.Show());
        // Going right and then left returns to Guardian, so the exchange below applies to that
        // hero.
        Game.Do("click Canvas/Ui_Main/wndHeroDetailMono/Btn_Left");
        Game.Do("click Canvas/Ui_Main/wndHeroDetailMono/btnGet");

        Assert.NotNull(BaseMgrSingleton<MgrHero>.Instance.GetHeroInfo(30002));
        // Guardian is now owned and the chip count fell from 25 to 5, so the exchange cost 20
        // chips.
        Assert.Equal(5, Chips(30002));
        string shown = Game.Show();
        Assert.DoesNotContain("heroDotObj", shown);
        // Splitting on a marker gives one more piece than its number of occurrences, so this
        // asserts exactly two `/Obj_Mask` entries are printed.
        Assert.Equal(2, shown.Split("/Obj_Mask").Length - 1);
    }

    [Fact]
    public void SkillTabsFilterTheListAndChipsAreExchangedForTheSkill()
    {
        Game.Start();
        Game.Do("click " + Common + "toggleList/Tab_Skill");
        Game.Do("click Canvas/Ui_Main/wndSkillMono/Tab_MOVE");
        string list = Game.Show();
        Assert.Contains("grid/prefab(Clone)#1/skillName: <color=#4FC3F7>Vanish</color>", list);
        // With the MOVE tab active there is no third row, so the filter removed the other skill
        // types.
        Assert.DoesNotContain("grid/prefab(Clone)#3/skillName", list);
        Assert.Contains(Common + "skillDotObj", list);

        Game.Do("click Canvas/Ui_Main/wndSkillMono/grid/prefab(Clone)#1");
        Assert.Contains("wndSkillDetailMono/skillDes: Turns you invisible for a few seconds.", Game.Show());
        Game.Do("click Canvas/Ui_Main/wndSkillDetailMono/btnGet");

        Assert.NotNull(BaseMgrSingleton<MgrSkill>.Instance.GetSkillInfo(4002));
        Assert.Equal(0, Chips(4002));
        string shown = Game.Show();
        Assert.DoesNotContain("skillDotObj", shown);
        // After the exchange, the Vanish row prints without a `#n` suffix.
        Assert.Contains("grid/prefab(Clone)/skillName: <color=#4FC3F7>Vanish</color>", shown);
    }

    [Fact]
    public void TheLoadoutKeepsTheChosenHeroAndSkills()
    {
        Game.Start();
        Game.Do("click Canvas/Ui_Main/wndMainMono/Btn_BattleTeam");
        Game.Do("click Canvas/Ui_Main/wndRoomMono/itemList0/playerItem");
        Game.Do("click Canvas/Ui_Main/wndHeroEditMono/Grid_HeroList/Obj_HeroPrefabs(Clone)#1");
        Assert.Contains("wndHeroEditMono/Txt_Name: Ranger", Game.Show());

        Game.Do("click Canvas/Ui_Main/wndHeroEditMono/Btn_Skill1");
        Game.Do("click Canvas/Ui_Main/wndSkillListMono/Grid_Parents/Item_Prefabs(Clone)#3");
        Game.Do("click Canvas/Ui_Main/wndSkillListMono/Btn_Save");
        // The chosen skill's icon now shows in slot 1 of the hero edit window.
        Assert.Contains("wndHeroEditMono/Img_SkillIcon1: <Icon_Skill_4003>", Game.Show());

        // Requests the saved loadout again; the one-second wait lets the reply land before the
        // values are read, so the assert checks what was kept rather than local edits.
        Combat.GetCombatComfig();
        Game.Do("wait 1");
        Assert.Equal(new[] { 30001, 4003, 2001, 3001 }, new[] { Combat.curHero.heroId, Combat.curSkill1.skillId, Combat.curSkill2.skillId, Combat.curSkill3.skillId });
    }

    [Fact]
    public void SummonsGrantTheirRewardUntilTheGoldRunsOut()
    {
        Game.Start();
        Game.Do("click Canvas/Ui_Main/wndMainMono/Btn_Summon");
        Game.Do("click Canvas/Ui_Main/wndSummonMono/Btn_CrystalSummon");
        Game.Do("wait 2");
        string reward = Game.Show();
        // The crystal summon leaves 90 crystals shown in the common window.
        Assert.Contains(Common + "Txt_Crystal: 90", reward);
        Assert.Contains("wndRewardMono/Grid_Parents/Obj_Item(Clone)/Txt_Name: ", reward);
        Game.Do("click Canvas/Ui_Main/wndRewardMono/Grid_Parents/Obj_Item(Clone)");
        Assert.Contains("wndItemDetailMono/Txt_Des: Collect ", Game.Show());
        Game.Do("click Canvas/Ui_Main/wndItemDetailMono");
        Game.Do("click Canvas/Ui_Main/wndRewardMono/Btn_Close");

        string hint = "";
        // Gold summons repeat until the hint appears, giving up after 15 tries; each reward window
        // is closed so the next click reaches the summon button.
        for (int i = 0; i < 15 && !hint.Contains("Not enough gold."); i++)
        {
            Game.Do("click Canvas/Ui_Main/wndSummonMono/Btn_GoldSummon");
            hint = Game.Show();
            Game.Do("click Canvas/Ui_Main/wndRewardMono/Btn_Close");
        }
        Assert.Contains("Not enough gold.", hint);
        // The hint must appear only once gold is below 100.
        Assert.True(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.GoldCoin < 100);
    }

    [Fact]
    public void DailyQuestsAreClaimedSwappedAndTheBoxAndDayTaskOpen()
    {
        Game.Start();
        // Before the event window opens, its red dot is shown on the main window.
        Assert.Contains("wndMainMono/Obj_RedTogEvent", Game.Show());
        Game.Do("click Canvas/Ui_Main/wndMainMono/Btn_Event");
        Game.Do("click " + Quest + "Obj_Grid/Obj_Item(Clone)/Btn_Get");
        // A claimed quest is marked with status -1, and claiming it raises the box score to 60.
        Assert.Equal(-1, Tasks.TasksList[0].taskStatus);
        Assert.Contains("Txt_CurBoxScore: 60", Game.Show());
        Game.Do("click Canvas/Ui_Main/wndRewardMono/Btn_Close");

        Game.Do("click " + Quest + "Obj_Grid/Obj_Item(Clone)#1/Btn_Refresh");
        Game.Do("click Canvas/Ui_Main/wndQuestTipsMono/Btn_Confirm");
        // A confirmed swap replaces task 3 in the second row and sets the TaskRefreshTime common
        // value to 2.
        Assert.NotEqual(3, Tasks.TasksList[1].taskID);
        Assert.Equal(2, BaseMgrSingleton<MgrCommonValue>.Instance.GetValue("TaskRefreshTime"));

        Game.Do("click " + Quest + "Btn_Open");
        Game.Do("click Canvas/Ui_Main/wndRewardMono/Btn_Close");
        Game.Do("click " + Quest + "Obj_DayTaskMono/Btn_Get");
        Game.Do("click Canvas/Ui_Main/wndRewardMono/Btn_Close");
        Game.Do("click " + Quest + "Obj_DayTaskMono/Btn_TipsShow");
        Game.Do("click " + Quest + "Btn_Tips");
        string shown = Game.Show();
        Assert.Contains("Txt_BoxName: Silver Box", shown);
        Assert.Contains("Obj_DayTaskMono/Txt_CurCount: 2", shown);
        Assert.Contains("Obj_GiftTips/Txt_Count: 3", shown);
        Assert.Contains("Obj_BookTips/Txt_Coin: 200~500", shown);
        Assert.Contains("Obj_Grid/Obj_Item(Clone)#2/Img_ItemIcon: <Icon_Hero_Piece>", shown);

        Game.Do("click " + Quest + "Btn_Close");
        Assert.DoesNotContain("Obj_RedTogEvent", Game.Show());
        // Waiting 1800 simulated seconds runs the current day task's countdown to 0.
        Game.Do("wait 1800");
        Assert.Equal(0, Tasks.curDayTaskInfo.dayTaskTime);
    }

    [Theory]
    [InlineData(30005, 20, true, false)]
    [InlineData(30005, 19, false, false)]
    [InlineData(30003, 40, false, false)]
    [InlineData(3005, 10, false, true)]
    [InlineData(1001, 10, false, false)]
    public void AnExchangeableChipLightsItsTabDot(int itemId, int count, bool heroDot, bool skillDot)
    {
        Game.Start();
        // Zero rows for the Guardian and Vanish chips clear the dots they light at start, so only
        // the row under test can light one.
        string rows = "{\"ItemId\":30002,\"ItemCount\":0},{\"ItemId\":4002,\"ItemCount\":0},";
        // Doubled braces in the interpolated string come out as literal JSON braces; for 30005 and
        // 20 the last row reads `{"ItemId":30005,"ItemCount":20}`.
        BaseMgrSingleton<MgrItem>.Instance.GetItemList(JsonUtility.ToObjectFromJS($"[{rows}{{\"ItemId\":{itemId},\"ItemCount\":{count}}}]"));
        string shown = Game.Show();
        Assert.Equal(heroDot, shown.Contains("heroDotObj"));
        Assert.Equal(skillDot, shown.Contains("skillDotObj"));
    }

    [Fact]
    public void OwnedHeroesAndSkillsSortFirstAndTheLoadoutsSkillsLead()
    {
        Game.Start();
        List<HeroInfo> heroes = BaseMgrSingleton<MgrHero>.Instance.list;
        List<RefHero> heroTable = BaseRefDataSingleton<RefHeroList>.Instance.refList;
        // Expected order: owned heroes in reverse table order, then unowned heroes in table order.
        Assert.Equal(heroTable.Where(r => heroes.Any(h => h.heroId == r.heroId)).Reverse().Concat(heroTable.Where(r => heroes.All(h => h.heroId != r.heroId))),
            BaseRefDataSingleton<RefHeroList>.Instance.GetSortList(heroes));

        MgrSkill skills = BaseMgrSingleton<MgrSkill>.Instance;
        foreach (SkillActiveType tab in new[] { SkillActiveType.NONE, SkillActiveType.ATTACK, SkillActiveType.MOVE })
        {
            List<RefSkill> shown = BaseRefDataSingleton<RefSkillList>.Instance.refList
                .Where(r => r.skillType == MySkillType.ACTIVE && (tab == SkillActiveType.NONE || r.skillActiveType == tab)).ToList();
            // Same rule for active skills; the NONE tab keeps every active type and the others
            // keep only their type.
            Assert.Equal(shown.Where(r => skills.GetSkillInfo(r.skillId) != null).Reverse().Concat(shown.Where(r => skills.GetSkillInfo(r.skillId) == null)),
                BaseRefDataSingleton<RefSkillList>.Instance.GetSortList(MySkillType.ACTIVE, tab));
        }

        List<int> owned = skills.GetSortList().Select(s => s.skillId).ToList();
        // The first three owned skills are 1001, 2001 and 3001 in any order, with 4003 fourth.
        Assert.Equal(new[] { 1001, 2001, 3001 }, owned.Take(3).OrderBy(i => i).ToArray());
        Assert.Equal(4003, owned[3]);
    }

    /// <summary>
    /// Time 0 means claimable, -1 claimed and a positive value counting; with rows of -1, 1200 and
    /// 3600 the current task is 2, and if all rows are -1 it is the last one, 3.
    /// </summary>
    [Theory]
    [InlineData("[{\"DayTaskId\":1,\"DayTaskTime\":0},{\"DayTaskId\":2,\"DayTaskTime\":1800},{\"DayTaskId\":3,\"DayTaskTime\":3600}]", 1)]
    [InlineData("[{\"DayTaskId\":1,\"DayTaskTime\":-1},{\"DayTaskId\":2,\"DayTaskTime\":1200},{\"DayTaskId\":3,\"DayTaskTime\":3600}]", 2)]
    [InlineData("[{\"DayTaskId\":1,\"DayTaskTime\":-1},{\"DayTaskId\":2,\"DayTaskTime\":-1},{\"DayTaskId\":3,\"DayTaskTime\":-1}]", 3)]
    public void TheCurrentDayTaskIsTheFirstClaimableOrCountingOne(string rows, int current)
    {
        Game.Start();
        // Clearing the current task makes the result depend only on the rows given here.
        Tasks.curDayTaskInfo = null;
        Tasks.GetDayTaskList(JsonUtility.ToObjectFromJS(rows));
        Assert.Equal(current, Tasks.curDayTaskInfo.refDayTask.DayTaskId);
    }

    /// <summary>
    /// The start loadout is 1001, 2001, 3001; putting 3001 in slot 1 moves 1001 to slot 3, while
    /// 4003, held in no slot, simply replaces slot 3.
    /// </summary>
    [Theory]
    [InlineData(1, 3001, new[] { 3001, 2001, 1001 })]
    [InlineData(2, 1001, new[] { 2001, 1001, 3001 })]
    [InlineData(3, 4003, new[] { 1001, 2001, 4003 })]
    public void ASkillAlreadyInAnotherSlotSwapsWithTheChosenSlot(int slot, int skillId, int[] slots)
    {
        Game.Start();
        if (slot == 1) Combat.UpdateCombatSkill1(skillId);
        else if (slot == 2) Combat.UpdateCombatSkill2(skillId);
        else Combat.UpdateCombatSkill3(skillId);
        Game.Do("wait 1");
        Assert.Equal(slots, new[] { Combat.curSkill1.skillId, Combat.curSkill2.skillId, Combat.curSkill3.skillId });
    }

    // The daily countdown runs to the server's next day, which turns at 00:00 UTC+8 whatever the device's zone,
    // and the server clock keeps pace with the simulated one.
    [Fact]
    public void TheDailyCountdownRunsToTheServersNextDayAndTheClockKeepsPace()
    {
        Game.Start();
        MgrLogin login = BaseMgrSingleton<MgrLogin>.Instance;
        login.serverTime = 1766088000; // 2025-12-19 04:00 UTC+8
        // From 04:00 the next 00:00 is 20 hours away, so the countdown reads 20 hours, 0 minutes
        // and 0 seconds.
        Assert.Equal("20小时0分钟0秒", CommonFunction.GetNextDayCountTime());
        UnityEngine.EngineLoop.RunFor(60f);
        // Sixty simulated seconds must advance the server time by 59 to 61 seconds.
        Assert.InRange(login.serverTime - 1766088000, 59, 61);
    }

    // A new day's list makes its counting day task current, though yesterday's last one was still held.
    [Fact]
    public void ANewDaysListMakesItsCountingDayTaskCurrent()
    {
        Game.Start();
        // Yesterday's list has every task claimed, so its last task is held before the new list
        // arrives.
        Tasks.GetDayTaskList(JsonUtility.ToObjectFromJS("[{\"DayTaskId\":1,\"DayTaskTime\":-1},{\"DayTaskId\":2,\"DayTaskTime\":-1},{\"DayTaskId\":3,\"DayTaskTime\":-1}]"));
        Tasks.GetDayTaskList(JsonUtility.ToObjectFromJS("[{\"DayTaskId\":1,\"DayTaskTime\":600},{\"DayTaskId\":2,\"DayTaskTime\":1800},{\"DayTaskId\":3,\"DayTaskTime\":3600}]"));
        Assert.Equal(1, Tasks.curDayTaskInfo.refDayTask.DayTaskId);
        Game.Do("wait 9");
        // Starting from 600, about ten seconds are counted: the wait plus the one second Game.Do
        // runs after every command, which gives roughly 590.
        Assert.InRange(Tasks.curDayTaskInfo.dayTaskTime, 589, 591);
    }

    // A skill or hero whose table row is missing stays in the lists; a gold summon still goes out, and equal
    // qualities compare as equal.
    [Fact]
    public void AnUnknownSkillLeavesTheGoldSummonAndTheSortsWorking()
    {
        Game.Start();
        // Skill 9999 has no table row, yet it is added to the owned list before the summon.
        BaseMgrSingleton<MgrSkill>.Instance.GetSkillListResult(JsonUtility.ToObjectFromJS("[{\"SkillId\":9999}]"));
        Game.Do("click Canvas/Ui_Main/wndMainMono/Btn_Summon");
        Game.Do("click Canvas/Ui_Main/wndSummonMono/Btn_GoldSummon");
        Assert.Contains("wndRewardMono/Grid_Parents/Obj_Item(Clone)/Txt_Name: ", Game.Show());

        HeroInfo hero = BaseMgrSingleton<MgrHero>.Instance.list[0];
        SkillInfo skill = BaseMgrSingleton<MgrSkill>.Instance.list[0];
        // Comparing an entry with itself must return 0, because equal qualities compare as equal.
        Assert.Equal(0, BaseMgrSingleton<MgrHero>.Instance.SortHerolList(hero, hero));
        Assert.Equal(0, BaseMgrSingleton<MgrSkill>.Instance.SortSkillList(skill, skill));
    }
}
