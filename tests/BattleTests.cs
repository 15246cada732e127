using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The battle driven through the start's commands: the robot match from the lobby, and the tutorial.
public class BattleTests
{
    const string Js = "Canvas/Controls/playerMoveJS", Bolt = "Canvas/Controls/DirectionSkill(Clone)/Js";
    const string Aim = "Canvas/Controls/DirectionSkill(Clone)#1/";

    // The lobby's robot match, its fight button, then the seconds until the eight robots are in. Skills given: device-5
    // (who owns every active skill) puts them in the window's three slots, as a player picks them.
    static void Fight(params int[] skills)
    {
        Game.Start(skills.Length > 0 ? "device-5" : null);
        Game.Do("click Canvas/Ui_Main/wndMainMono/Btn_battleRobot");
        for (int i = 0; i < skills.Length; i++)
        {
            Game.Do("click Canvas/Ui_Main/wndRobotMatchMono/Btn_Skill" + (i + 1));
            Game.Do("click " + Holder("/Img_Icon: <Icon_Skill_" + skills[i] + ">"));
            Game.Do("click Canvas/Ui_Main/wndSkillListMono/Btn_Save");
        }
        Game.Do("click Canvas/Ui_Main/wndRobotMatchMono/btnFight");
        Assert.Contains("wndWaitMono/Txt_Value: ", Game.Show());
        for (int i = 0; i < 20 && Object.FindObjectsOfType<PlayerCtrl>().Length < 9; i++) EngineLoop.RunFor(1f);
    }

    static PlayerCtrl Me => PlayerCtrl.LocalPlayerInstance;

    // The path of the object under which show prints the given ending ("/CHILD: VALUE").
    static string Holder(string child)
    {
        string line = Game.Show().Split('\n').Select(l => l.TrimEnd()).First(l => l.EndsWith(child));
        return line.Substring(0, line.Length - child.Length);
    }

    // A skill's button cast as a player does: a tap, or a press dragged to the right and let go.
    static void Cast(int skill)
    {
        string js = Holder("/skillImage: <Icon_Skill_" + skill + ">") + "/Js";
        if (js.Contains("ClickSkill")) Game.Do("click " + js);
        else foreach (string c in new[] { "down ", "drag ", "up " }) Game.Do(c + js + (c == "drag " ? " 60 0" : ""));
    }

    [Fact]
    public void MatchStartsWithTheHeroAndRobotsInThreeTeamsAndTheTimerRuns()
    {
        Fight();
        string shown = Game.Show();
        Assert.Contains("Canvas/Ui_Battle/timeText: 04:", shown);
        Assert.Contains("Canvas/rankItemSelf/playerNameTxt: " + BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleName, shown);
        Assert.Contains("Canvas/Scoreboard/Rank8/playerNameTxt: ", shown);
        PlayerCtrl[] all = Object.FindObjectsOfType<PlayerCtrl>();
        Assert.Equal(9, all.Length);
        Assert.Equal(8, all.Count(p => p.isRobot));
        Assert.Equal(new[] { 0, 1, 2 }, all.Select(p => p.SideID).Distinct().OrderBy(t => t));
        Assert.All(all.GroupBy(p => p.SideID), g => Assert.Equal(3, g.Count()));
        int left = Seconds();
        EngineLoop.RunFor(5f);
        Assert.InRange(left - Seconds(), 4, 6);
    }

    static int Seconds() => int.Parse(MyGameManager.Instance.timeText.text.Split(':')[1]);

    [Fact]
    public void JoystickMovesTheHeroWhileHeld()
    {
        Fight();
        Vector3 start = Me.transform.position;
        Game.Do("down " + Js);
        Game.Do("drag " + Js + " 80 0");
        Vector3 moved = Me.transform.position;
        Assert.True(moved.x - start.x > 1f && Mathf.Abs(moved.z - start.z) < 0.1f, start + " -> " + moved);
        Game.Do("up " + Js);
        moved = Me.transform.position;
        Game.Do("wait 1");
        Assert.Equal(moved, Me.transform.position);
    }

    [Fact]
    public void SkillsCastStartTheirCooldown()
    {
        const string Shield = "Canvas/Controls/ClickSkill(Clone)/";
        Fight();
        Game.Do("down " + Aim + "Js");
        Game.Do("drag " + Aim + "Js 60 0");
        Game.Do("up " + Aim + "Js");
        Game.Do("click " + Shield + "Js");
        string shown = Game.Show();
        Assert.Contains(Aim + "skillClock/showNum_Text: ", shown);
        Assert.Contains(Shield + "skillClock/showNum_Text: 14", shown);
        Assert.True(Me.GetPlayerState()[1] > 0);
        Game.Do("click " + Shield + "Js");
        Assert.Contains(Shield + "skillClock/showNum_Text: 13", Game.Show());
    }

    [Fact]
    public void ReleasingAHeldSkillOverTheCancelZoneLeavesItWithoutCooldown()
    {
        Fight();
        Game.Do("down " + Aim + "Js");
        Game.Do("up Canvas/Controls/skillCancel_T");
        string shown = Game.Show();
        Assert.DoesNotContain(Aim + "skillClock/showNum_Text", shown);
        Assert.DoesNotContain("Canvas/Controls/skillCancel_T", shown);
    }

    // Ice Shard's row: Deceleration -0.3 for 2 s, so the hero it hits walks at 0.7 of its pace.
    [Fact]
    public void IceShardSlowsItsTarget()
    {
        Fight();
        PlayerCtrl robot = Object.FindObjectsOfType<PlayerCtrl>().First(p => p.isRobot && p.SideID != Me.SideID);
        Vector3 centre = -Me.transform.position.normalized * 80f;
        Game.Do("down " + Js);
        Game.Do("drag " + Js + " " + (int)centre.x + " " + (int)centre.z);
        Vector3 at = Me.transform.position;
        EngineLoop.RunFor(0.5f);
        float free = Vector3.Distance(at, Me.transform.position);
        Me.OnDamage(0, robot.PlayerID, Me.GetSelfSkillEffectList(2001), robot.transform);
        at = Me.transform.position;
        EngineLoop.RunFor(0.5f);
        Assert.InRange(Vector3.Distance(at, Me.transform.position) / free, 0.65f, 0.75f);
    }

    [Fact]
    public void SettingsPanelSwitchesSoundAndTheJoystickMode()
    {
        const string Panel = "Canvas/Ui_Battle/Obj_SettingPanel/";
        Fight();
        Game.Do("click Canvas/Ui_Battle/Btn_Setting");
        Assert.Contains(Panel + "Tog_OperationFix: [on]", Game.Show());
        Game.Do("toggle " + Panel + "Tog_OperationMove");
        Game.Do("toggle " + Panel + "Tog_Music");
        string shown = Game.Show();
        Assert.Contains(Panel + "Tog_OperationFix: [off]", shown);
        Assert.Contains(Panel + "Tog_OperationMove: [on]", shown);
        Assert.Contains(Panel + "Tog_Music: [off]", shown);
        Assert.True(MgrMusic.Instance.BattleOpType);
        Assert.False(MgrMusic.Instance.isPlayClip);
        Game.Do("click " + Panel + "Btn_Close");
        Assert.DoesNotContain(Panel, Game.Show());
    }

    // In a match of the scene's length, beans gathered one by one bring the 100 exp of level 2 before the end.
    [Fact]
    public void BeansGiveExperienceAndLevelTwoOffersThreePassivesToPickOneBeforeTheMatchEnds()
    {
        const string Choice = "Canvas/Controls/UI_randomPassiveObj/_randomPassiveObj/";
        Fight();
        for (int n = 0; n < 120 && !Game.Show().Contains(Choice) && LaunchManager.instance.gameTime > 0; n++)
        {
            // The richest bean, the farthest from the robots of those, so that none takes it first.
            BeanSystem bean = Object.FindObjectsOfType<BeanSystem>().Where(b => b.beanID > 0).OrderByDescending(b => b.beanType).ThenByDescending(b => Object.FindObjectsOfType<PlayerCtrl>().Where(p => p.isRobot).Min(p => Vector3.Distance(p.transform.position, b.transform.position))).FirstOrDefault();
            if (bean != null) Me.transform.position = bean.transform.position;
            Game.Do("wait 1");
        }
        Assert.InRange(Me.ppData.PlayerScore, 100, 199);
        Assert.True(LaunchManager.instance.gameTime > 0);
        string shown = Game.Show();
        Assert.Contains(Choice + "Passive2/skillName: ", shown);
        int chosen = PlayerButtonEventReg.instance._randomPassiveSkillList[0].GetRefSkill().skillId;
        Game.Do("click " + Choice + "Passive0");
        shown = Game.Show();
        Assert.DoesNotContain(Choice, shown);
        Assert.Contains("Canvas/Controls/UI_randomPassiveObj/MyPassive0/skillImage: <Icon_Skill_" + chosen + ">", shown);
        Assert.Equal(new[] { chosen }, Me.ppData.passiveSkillIdList);
    }

    // The passives' table rows: 5001 adds SkillValue to max health (and to health), 5002 to attack, 5004 shortens
    // cooldowns by SkillValueRate.
    [Fact]
    public void PassivesRaiseTheirStatFromTheirTableRow()
    {
        Fight();
        int max = Me.maxHealth, health = Me.Health, ap = Me.ppData.playerMaxAp;
        foreach (int id in new[] { 5001, 5002, 5004 }) Me.SetPassiveSkill(BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(id));
        Assert.Equal((max + 50, health + 50, ap + 5, 0.1f), (Me.maxHealth, Me.Health, Me.ppData.playerMaxAp, Me.ppData.playerCoolCDRate));
        Game.Do("click Canvas/Controls/ClickSkill(Clone)/Js");
        Assert.Contains("ClickSkill(Clone)/skillClock/showNum_Text: 13", Game.Show());
    }

    [Fact]
    public void KilledByARobotShowsTheDeathPanelScoresTheKillAndRebornsAfterTheCountdown()
    {
        Fight();
        PlayerCtrl robot = Object.FindObjectsOfType<PlayerCtrl>().First(p => p.isRobot && p.SideID != Me.SideID);
        Me.OnDamage(Me.Health, robot.PlayerID, null, robot.transform);
        EngineLoop.RunFor(0.2f);
        string shown = Game.Show();
        Assert.True(Me.HasDead);
        Assert.Contains("DeathPanel(Clone)/_beSkillName: " + robot.ppData.NickName, shown);
        Assert.Contains("DeathPanel(Clone)/_txtRebornTime: ", shown);
        Assert.Contains("Canvas/Ui_Battle/beSkillNum: 1", shown);
        Assert.Contains("Canvas/wndComboMono/Obj_FourPanel/Txt_FourKiller: " + robot.ppData.NickName, shown);
        Assert.Contains("Canvas/wndComboMono/Obj_FourPanel/Txt_FourKilled: " + Me.ppData.NickName, shown);
        Assert.Equal(1, robot.ppData.ScoreArray[0]);
        Assert.DoesNotContain("DeathPanel(Clone)/btnReborn", shown);
        EngineLoop.RunFor(1.6f);
        Assert.Contains("Canvas/wndComboMono/Obj_FourPanel/Txt_FourKiller: ", Game.Show());
        EngineLoop.RunFor(0.3f);
        Assert.DoesNotContain("Canvas/wndComboMono/Obj_FourPanel/", Game.Show());
        Game.Do("wait 4");
        Game.Do("click Canvas/DeathPanel(Clone)/btnReborn");
        Assert.False(Me.HasDead);
        Assert.Equal(Me.maxHealth, Me.Health);
        Assert.DoesNotContain("DeathPanel(Clone)", Game.Show());
    }

    [Fact]
    public void GrassAndInvisibilityHideEnemiesFromTheHero()
    {
        Fight();
        PlayerCtrl robot = Object.FindObjectsOfType<PlayerCtrl>().First(p => p.isRobot && p.SideID != Me.SideID);
        Vector3 grass = GameObject.Find("Grass1").transform.position;
        robot.transform.position = grass;
        EngineLoop.RunFor(0.1f);
        Assert.Equal(1, robot.AreaNumber);
        Assert.False(robot.playerUI.gameObject.activeSelf);
        Me.transform.position = grass + Vector3.right;
        EngineLoop.RunFor(0.1f);
        Assert.Equal(1, Me.AreaNumber);
        Assert.True(robot.playerUI.gameObject.activeSelf);

        robot.Skill_21_Invisible();
        EngineLoop.RunFor(0.1f);
        Assert.False(robot.playerUI.gameObject.activeSelf);
    }

    [Fact]
    public void TheSeekerOf4001HuntsDownARobot()
    {
        Fight(4001, 2001, 1001);
        PlayerCtrl robot = Object.FindObjectsOfType<PlayerCtrl>().First(p => p.isRobot && p.SideID != Me.SideID);
        // A robot standing 3 in front of the hero (its own wandering switched off).
        robot.inductorMgr.enabled = false;
        robot.transform.position = Me.transform.position + Me.playerAni.transform.forward * 3f;
        Cast(4001);
        Game.Do("wait 2");
        // One hit of the Seeker's row: 40 and half the hero's attack; the bolt is gone.
        Assert.Equal(40 + Mathf.CeilToInt(0.5f * Me.ppData.playerMaxAp), robot.ppData.DamageList[Me.PlayerID]);
        Assert.Empty(Object.FindObjectsOfType<TraceSystem>());
    }

    [Fact]
    public void ArcShotOf4003HitsTheRobotInFront()
    {
        Fight(4003, 2001, 1001);
        PlayerCtrl robot = Object.FindObjectsOfType<PlayerCtrl>().First(p => p.isRobot && p.SideID != Me.SideID);
        // A robot standing 3 to the right of the hero, where the cast's drag aims (its own wandering switched off).
        robot.inductorMgr.enabled = false;
        robot.transform.position = Me.transform.position + Vector3.right * 3f;
        Cast(4003);
        Game.Do("wait 1");
        // Arc Shot's row: 40 and 0.6 of the hero's attack.
        Assert.Equal(40 + Mathf.CeilToInt(0.6f * Me.ppData.playerMaxAp), robot.ppData.DamageList[Me.PlayerID]);
    }

    [Fact]
    public void TheIceBoomerangOf2003FliesItsRangeAndComesBack()
    {
        Fight(2003, 2001, 1001);
        Cast(2003);
        SkillSystem boomerang = Object.FindObjectsOfType<SkillSystem>().First(s => s.skillID == 2003);
        float farthest = 0f;
        for (int i = 0; i < 40 && boomerang.gameObject.activeSelf; i++, EngineLoop.RunFor(0.1f))
            farthest = Mathf.Max(farthest, Vector3.Distance(boomerang.transform.position, Me.transform.position));
        Assert.InRange(farthest, 6f, 8f);
        Assert.False(boomerang.gameObject.activeSelf);
    }

    // Every skill that had no table rows, three at a time in the loadout, cast once in a robot match: its cooldown starts
    // and nothing logs an error. 2008 silences the other buttons while it lasts, so it comes last of its three.
    [Fact]
    public void EachSkillOnceInARobotMatchCastsWithoutAnError()
    {
        int[] skills = { 1002, 1003, 1004, 1007, 2002, 2003, 2004, 3002, 2008, 3003, 4001, 4004, 4005, 4007, 4008, 6004, 6007, 6008, 6009, 6010 };
        // Debug's errors and exceptions go to the error stream.
        TextWriter stderr = System.Console.Error;
        StringWriter errors = new StringWriter();
        System.Console.SetError(errors);
        try
        {
            for (int i = 0; i < skills.Length; i += 3)
            {
                int[] three = skills.Skip(i).Concat(new[] { 1001, 2001 }).Take(3).ToArray();
                Fight(three);
                foreach (int skill in three)
                {
                    string button = Holder("/skillImage: <Icon_Skill_" + skill + ">");
                    Cast(skill);
                    Assert.Contains(button + "/skillClock/showNum_Text: ", Game.Show());
                }
                Game.Do("wait 5");
            }
        }
        finally { System.Console.SetError(stderr); }
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void MatchEndGoesBackToTheLobbyWithTheRankScreenThenTheResultTableAndItsGold()
    {
        const string End = "Canvas/Ui_Main/wndBattleEndMono/", Result = "Canvas/Ui_Main/wndBattleResultMono/";
        Fight();
        int gold = BaseMgrSingleton<MgrLogin>.Instance.UserInfo.GoldCoin;
        PlayerCtrl[] all = Object.FindObjectsOfType<PlayerCtrl>();
        Assert.True(all.Where(p => p.isRobot).Select(p => p.ppData.HeroID + ":" + string.Join(",", p.ppData.SkillIDList)).Distinct().Count() > 1);
        EngineLoop.RunFor(300f);
        Assert.Contains(End + "Txt_Rank: ", Game.Show());
        Game.Do("click " + End + "Btn_Close");
        string shown = Game.Show();
        Assert.Contains(Result + "selfItem/playerName: " + BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleName, shown);
        Assert.Contains(Result + "itemGrid/itemPrefab(Clone)#8/playerName: ", shown);
        Assert.Equal(all.Select(p => "<Icon_Hero_" + p.ppData.HeroID + ">").OrderBy(h => h), shown.Split('\n').Where(l => l.StartsWith(Result + "itemGrid/") && l.Contains("/playerIcon: ")).Select(l => l.Split(": ")[1].Trim()).OrderBy(h => h));
        Assert.True(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.GoldCoin > gold);

        // A like from the table, then the match in the profile's history (the template account has 3).
        Assert.Contains(Result + "itemGrid/itemPrefab(Clone)/niceBtn", shown);
        Game.Do("click " + Result + "itemGrid/itemPrefab(Clone)/niceBtn");
        Assert.DoesNotContain(Result + "itemGrid/itemPrefab(Clone)/niceBtn", Game.Show());
        Game.Do("click " + Result + "returnBtn");
        Game.Do("click Canvas/Ui_Main/wndCommonMono/Btn_Player");
        Game.Do("toggle Canvas/Ui_Main/wndPlayerMono/Toggle_List/Tab_History");
        Assert.Contains("Canvas/Ui_Main/wndPlayerMono/Obj_History/historyMono/Txt_AllCount: 4", Game.Show());
    }

    [Fact]
    public void GuideGoesFromTheRingToOneRobotToThreeThenBackToTheLobbyWithTheRewards()
    {
        Game.Start(beforeLogin: () => McDebugCheat.IsOpenGuideAndCG = true);
        for (int i = 0; i < 20 && Me == null; i++) EngineLoop.RunFor(1f);
        EngineLoop.RunFor(2f);
        Assert.Contains("Canvas/Ui_Battle/guidText: ", Game.Show());
        Assert.Equal(1, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.InGuidLargeLevel);
        Game.Do("down " + Js);
        Game.Do("drag " + Js + " 0 -80");
        Game.Do("wait 2");
        Game.Do("up " + Js);
        Assert.Equal(2, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.InGuidLargeLevel);
        Assert.Equal(2, Object.FindObjectsOfType<PlayerCtrl>().Length);
        Assert.Equal(new[] { 1001 }, PlayerButtonEventReg.instance.allSkillButtonJoystick.Where(b => b.gameObject.activeSelf).Select(b => b.skillEventComponent.skillInfo.skillId));
        // Level 2: walk to the guide's robot, then the fire bolt until it falls.
        PlayerCtrl robot = Object.FindObjectsOfType<PlayerCtrl>().First(p => p.isRobot);
        Game.Do("down " + Js);
        for (int i = 0; i < 50 && Vector3.Distance(robot.transform.position, Me.transform.position) > 5f; i++)
            Game.Do("drag " + Js + " " + Toward(robot, 80f));
        Game.Do("up " + Js);
        for (int i = 0; i < 30 && !robot.HasDead; i++)
        {
            Game.Do("down " + Bolt);
            Game.Do("drag " + Bolt + " " + Toward(robot, 60f));
            Game.Do("up " + Bolt);
            Game.Do("wait 2");
        }
        Game.Do("wait 2");
        Assert.Equal(3, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.InGuidLargeLevel);
        Assert.Equal(3, Object.FindObjectsOfType<PlayerCtrl>().Count(p => p.isRobot && !p.HasDead));
        Assert.Equal(4, PlayerButtonEventReg.instance.allSkillButtonJoystick.Count(b => b.gameObject.activeSelf));
        foreach (PlayerCtrl r in Object.FindObjectsOfType<PlayerCtrl>().Where(p => p.isRobot && !p.HasDead)) r.OnDamage(r.Health, Me.PlayerID, null, Me.transform);
        Game.Do("wait 5");
        Assert.Equal(0, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid);
        Assert.Contains("Canvas/Ui_Main/wndRewardMono/Grid_Parents/Obj_Item(Clone)#2/Txt_Name: ", Game.Show());
        Game.Do("click Canvas/Ui_Main/wndRewardMono/Btn_Close");
        string shown = Game.Show();
        Assert.DoesNotContain("wndRewardMono", shown);
        Assert.Contains("Canvas/Ui_Main/wndMainMono/Btn_battleRobot: (button)", shown);
    }

    static string Toward(PlayerCtrl p, float len)
    {
        Vector3 to = (p.transform.position - Me.transform.position).normalized * len;
        return (int)to.x + " " + (int)to.z;
    }

    // A new press barely moved (inside the stick's dead zone) moves nobody; in the mode where the stick's base follows the
    // finger, a press while the last one eases back keeps the base where it was put.
    [Fact]
    public void TheJoystickForgetsTheLastDragAndItsEasingBackOnANewPress()
    {
        Fight();
        Game.Do("down " + Js);
        Game.Do("drag " + Js + " 80 0");
        Game.Do("up " + Js);
        Vector3 at = Me.transform.position;
        Game.Do("down " + Js);
        Game.Do("drag " + Js + " 10 0");
        Assert.Equal(at, Me.transform.position);
        Game.Do("up " + Js);

        Game.Do("click Canvas/Ui_Battle/Btn_Setting");
        Game.Do("toggle Canvas/Ui_Battle/Obj_SettingPanel/Tog_OperationMove");
        Game.Do("click Canvas/Ui_Battle/Obj_SettingPanel/Btn_Close");
        NORRIVIK_JoyStick js = PlayerButtonEventReg.instance.playerMoveJS;
        Transform bg = js.bgImage.transform;
        Game.Do("down " + Js);
        Game.Do("drag " + Js + " 80 0");
        Program.Execute("up", Js);
        js.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { position = new Vector2(bg.position.x + 50f, bg.position.y) });
        EngineLoop.RunFor(0.5f);
        Assert.Equal(50f, bg.localPosition.x, 1f);
    }

    // The hero turned a little left of straight ahead (the camera's way, yaw 0), a shard aimed straight ahead goes off at once.
    [Fact]
    public void AShardAimedStraightAheadFromAHeroTurnedALittleLeftGoesOffAtOnce()
    {
        Fight();
        Game.Do("down " + Aim + "Js");
        Game.Do("drag " + Aim + "Js 0 60");
        Me.playerAni.transform.rotation = Quaternion.Euler(0f, 350f, 0f);
        Program.Execute("up", Aim + "Js");
        EngineLoop.RunFor(2f / 30f);
        Assert.Contains(Object.FindObjectsOfType<SkillSystem>(), s => s.skillID == 2001 && s.fromPC == Me);
    }

    [Fact]
    public void AnEnemyLeavingAnotherGrassForOpenGroundShowsToTheHeroInGrass()
    {
        Fight();
        PlayerCtrl robot = Object.FindObjectsOfType<PlayerCtrl>().First(p => p.isRobot && p.SideID != Me.SideID);
        robot.inductorMgr.enabled = false;
        Me.transform.position = GameObject.Find("Grass1").transform.position;
        robot.transform.position = GameObject.Find("Grass2").transform.position;
        EngineLoop.RunFor(0.1f);
        Assert.False(robot.playerUI.gameObject.activeSelf);
        robot.transform.position += Vector3.forward * 6f;
        EngineLoop.RunFor(0.1f);
        Assert.Equal(0, robot.AreaNumber);
        Assert.True(robot.playerUI.gameObject.activeSelf);
    }

    // Sweep of 1005 is cast from the press; let go over the cancel zone, it ends at once and its cooldown starts.
    [Fact]
    public void AWalkingSkillLetGoOverTheCancelZoneEndsAtOnce()
    {
        Fight(1005, 2001, 1001);
        string button = Holder("/skillImage: <Icon_Skill_1005>");
        Game.Do("down " + button + "/Js");
        Assert.True(Me.InWalkingAim);
        Game.Do("up Canvas/Controls/skillCancel_T");
        Assert.False(Me.InWalkingAim);
        Assert.DoesNotContain(Object.FindObjectsOfType<SkillSystem>(), s => s.skillID == 1005 && s.fromPC == Me);
        Assert.Contains(button + "/skillClock/showNum_Text: ", Game.Show());
    }

    // A robot walking south along the east wall touches it: its right (south-west) is free, its left (south-east) is the
    // wall, so its first steps go west, away from the wall.
    [Fact]
    public void ARobotTouchingAWallStepsToTheFreeSide()
    {
        Fight();
        PlayerCtrl robot = Object.FindObjectsOfType<PlayerCtrl>().First(p => p.isRobot && !p.isAttack && !p.inductorMgr.inSmartMove);
        robot.GetComponent<AI_SkillComponent>().enabled = false;
        robot.randomV3 = -Vector3.forward;
        robot.playerAni.transform.rotation = robot.inductorMgr.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        robot.transform.position = new Vector3(19.2f, 0f, 0f);
        EngineLoop.RunFor(2f / 30f);
        Assert.True(robot.transform.position.x < 19f, robot.transform.position.ToString());
    }

    // Once the first beans are out, a late call for beans made from an older count is dropped and leaves the count, so the
    // next beans are new ones.
    [Fact]
    public void ALateBeanCallLeavesTheBeanCountForTheNextBeans()
    {
        Fight();
        for (int i = 0; i < 15 && Object.FindObjectsOfType<BeanSystem>().Length == 0; i++) EngineLoop.RunFor(1f);
        int beans = Object.FindObjectsOfType<BeanSystem>().Length;
        MyGameManager.Instance.photonView.RPC("MyManagerAddBeans", PhotonTargets.All, new[] { 1 }, new[] { Vector2.zero }, Me.PlayerID, 0, 1, false, Vector3.zero);
        MyGameManager.Instance.CreateBeans(5, 1, Vector3.zero, false);
        Assert.Equal(beans + 5, Object.FindObjectsOfType<BeanSystem>().Length);
    }

    // Eight players join the robot match's room once its countdown has begun: the room is full, and the countdown still
    // makes the teams and takes everyone to the map.
    [Fact]
    public void ARoomThatFillsUpDuringTheCountdownStillGoesToTheMap()
    {
        Game.Start();
        Game.Do("click Canvas/Ui_Main/wndMainMono/Btn_battleRobot");
        Program.Execute("click", "Canvas/Ui_Main/wndRobotMatchMono/btnFight");
        for (int i = 0; i < 100 && PhotonNetwork.room == null; i++) EngineLoop.Step(0.1f);
        var players = (System.Collections.IList)typeof(Room).GetField("players", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(PhotonNetwork.room);
        for (int i = 1; players.Count < LaunchManager.maxPlayersPerRoom; i++) players.Add(new PhotonPlayer { NickName = (9000 + i).ToString() });
        for (int i = 0; i < 20 && Me == null; i++) EngineLoop.RunFor(1f);
        Assert.NotNull(Me);
    }
}
