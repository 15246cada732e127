// The start: the lobby scene "Scene_Ui" as the editor's scene holds it: MgrMain, the canvas with every window,
// MyIOPhotonListener and LaunchManager, with what only the scene says (which windows start hidden, overlays, tabs,
// list lengths, item prefabs and the components the code gets from them). Other fields are filled by the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IO.Operations;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class SceneUi
{
    // Windows drawn over the one beneath, which stays open (BaseMono.isALLWnd false).
    static readonly Type[] overlays =
    {
        typeof(WndFpsMono), typeof(WndHintMono), typeof(WndWaitMono), typeof(WndLoadingMono), typeof(WndReConnectMono),
        typeof(WndRewardMono), typeof(WndItemDetailMono), typeof(WndQuestTipsMono), typeof(WndHeroDetailMono),
        typeof(WndSkillDetailMono), typeof(WndMailDetailMono), typeof(WndIconMono), typeof(WndInfoMono), typeof(WndSearchMono),
        typeof(WndInviteMono), typeof(WndHeroEditMono), typeof(WndSkillListMono),
    };

    // Item prefabs whose root the code gets a Button from.
    static readonly Type[] buttons =
    {
        typeof(WndHeroItemMono), typeof(WndMailItemMono), typeof(WndRankItemMono), typeof(WndRelationItemMono),
        typeof(WndRewardItemMono), typeof(WndSkillItemMono), typeof(WndSkillListItemMono),
    };

    public static void Build()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        WndMono w = Child(canvas, "Ui_Main").AddComponent<WndMono>();
        // Made under the canvas so that its wndMono is found through the parents, then moved to the root. It is kept
        // across scenes (its timers run the battle's too; back in the lobby its ReInit finds the new canvas).
        if (MgrMain.instance == null)
        {
            GameObject main = new GameObject("MgrMain");
            main.transform.SetParent(w.transform, false);
            MgrMain m = main.AddComponent<MgrMain>();
            main.transform.SetParent(null, false);
            UnityEngine.Object.DontDestroyOnLoad(main);
            m.Version = 1;
            m.Btn_Duration = 0.1f;
            m.Btn_Strength = 0.2f;
            m.Obj_UpdateWnd.transform.SetParent(canvas.transform, false);
            m.Obj_UpdateWnd.SetActive(false);
        }
        Windows(w);
        new GameObject("MyIOPhotonListener").AddComponent<MyIOPhotonListener>();
        new GameObject("LaunchManager").AddComponent<LaunchManager>().GameTimeSet = 300;
        // The lobby preloads the skill effects; once loaded, WeaponPool starts the guide's match for a new player.
        new GameObject("WeaponPool").AddComponent<WeaponPool>();
    }

    static void Windows(WndMono w)
    {
        foreach (FieldInfo f in typeof(WndMono).GetFields())
            if (f.GetValue(w) is BaseMono b)
            {
                b.gameObject.SetActive(b == w.wndMainMono || b == w.wndCommonMono || b == w.wndFpsMono);
                b.isALLWnd = !overlays.Contains(b.GetType());
            }
        w.subTransObj.gameObject.AddComponent<Image>();
        w.wndMainMono.gameObject.AddComponent<CanvasGroup>();
        w.wndCommonMono.gameObject.AddComponent<CanvasGroup>();
        foreach (BaseMono b in new BaseMono[] { w.wndMailMono, w.wndRelationMono, w.wndSettingMono, w.wndRankMono, w.wndSummonMono, w.wndEventMono })
            b.gameObject.AddComponent<Animator>();

        Tabs(w.wndCommonMono, "toggleList", w.wndCommonMono.toggleList, "Tab_Main", "Tab_Hero", "Tab_Skill");

        GameObject t = Child(w.wndHeroMono.gameObject, "Tab_" + HeroToggleType.ALL);
        w.wndHeroMono.toggleList.Add(new heroToggleInfo { heroType = HeroToggleType.ALL, Obj = t, toggleObj = Child(t, "toggleObj"), toggleImg = Child(t, "toggleImg") });
        foreach (SkillActiveType type in Enum.GetValues(typeof(SkillActiveType)))
        {
            t = Child(w.wndSkillMono.gameObject, "Tab_" + type);
            w.wndSkillMono.toggleList.Add(new skillToggleInfo { skillType = type, skillObj = t, toggleObj = Child(t, "toggleObj"), toggleImg = Child(t, "toggleImg") });
        }
        foreach (teamToggleType type in Enum.GetValues(typeof(teamToggleType)))
        {
            w.wndTeamMono.toggleList.Add(new teamToggleInfo { teamType = type, teamObj = Child(w.wndTeamMono.gameObject, "Tab_" + type) });
            w.wndRoomMono.toggleList.Add(new teamToggleInfo { teamType = type, teamObj = Child(w.wndRoomMono.gameObject, "Tab_" + type) });
        }
        for (int i = 0; i < 3; i++) w.wndTeamMono.teamList.Add(Child(w.wndTeamMono.gameObject, "teamList" + i).AddComponent<WndTeamItemMono>());
        for (int i = 0; i < 9; i++)
            w.wndRoomMono.itemList.Add(new RoomItemInfo { teamId = i / 3 + 1, itemId = i % 3 + 1, itemMono = Child(w.wndRoomMono.gameObject, "itemList" + i).AddComponent<WndRoomItemMono>() });
        // The ready buttons are told apart by name; a seat's player parts, and the invite countdowns, hide with what holds them.
        foreach (WndTeamItemMono item in w.wndTeamMono.teamList) { item.isReadyObj.name = "Button_ready"; item.isReadyCancelObj.name = "Button_ready_cancel"; }
        foreach (WndRoomItemMono seat in w.wndRoomMono.itemList.Select(r => r.itemMono))
            Under(seat.playerItem.transform, seat.playerIcon, seat.playerSkill_1, seat.playerSkill_2, seat.playerSkill_3, seat.playerSkill_tf, seat.playerName);
        Under(w.wndTeamMono.Btn_InviteDisable.transform, w.wndTeamMono.Txt_Invite);
        foreach (WndTeamFriendItemMono friend in new[] { w.wndTeamMono.friendPrefab, w.wndRoomMono.friendPrefab }) Under(friend.Obj_Invited.transform, friend.Txt_Invited);

        WndChatMono chat = w.wndChatMono;
        Tabs(chat, "Tog_List", chat.Tog_List, "Tab_World", "Tab_Team");
        chat.Obj_InviteScrollview.SetActive(false);
        chat.Obj_LeftPrefab.AddComponent<WndChatItemMono>();
        chat.Obj_RightPrefab.AddComponent<WndChatItemMono>();

        Tabs(w.wndRelationMono, "toggleList", w.wndRelationMono.toggleList, "Tab_Follow", "Tab_Follower", "Tab_Blacklist", "Tab_Search");
        WndRelationMono rel = w.wndRelationMono;
        Under(rel.Obj_PanelSearch.transform, rel.Ipt_Content, rel.Txt_Traslate, rel.Btn_Search.transform);
        Under(rel.Obj_PanelScrollview.transform, rel.Grid_Parent);
        rel.Obj_PanelSearch.SetActive(false);

        WndPlayerMono player = w.wndPlayerMono;
        Tabs(player, "Toggle_List", player.Toggle_List, "Tab_Main", "Tab_Rank", "Tab_History");
        player.Obj_Rank.gameObject.SetActive(false);
        player.Obj_History.gameObject.SetActive(false);
        player.Obj_MainList.gameObject.SetActive(false);
        SubPlayerRankMono rank = player.Obj_Rank;
        Objs(rank, "Obj_Star", rank.Obj_Star, 4);
        Objs(rank, "Obj_Star3List", rank.Obj_Star3List, 3);
        Objs(rank, "Obj_Star4List", rank.Obj_Star4List, 4);
        Objs(rank, "Obj_Star5List", rank.Obj_Star5List, 5);
        Objs(rank, "Obj_Star6List", rank.Obj_Star6List, 6);
        foreach (GameObject panel in new[] { rank.Panel_Rule, rank.Panel_Reward })
        {
            panel.SetActive(false);
            panel.AddComponent<Button>().onClick.AddListener(() => panel.SetActive(false));
        }

        WndSettingMono set = w.wndSettingMono;
        Tabs(set, "Tog_Tab", set.Tog_Tab, "Tab_Rank", "Tab_Point");
        Objs(set, "Obj_List", set.Obj_List, 2);
        set.Obj_List[1].SetActive(false);
        for (int i = 0; i < 6; i++) set.Tog_List.Add(Child(set.Obj_List[1], "Tog_List" + i).AddComponent<Toggle>());
        Under(set.Obj_List[0].transform, set.Tog_Music, set.Tog_MusicBg, set.Tog_OperationFix, set.Tog_OperationMove, set.Tog_Fps, set.Tog_Ping);
        Under(set.Obj_List[1].transform, set.Ipt_Other, set.Btn_Report.transform);
        Group(set.gameObject, set.Tog_OperationFix, set.Tog_OperationMove);
        Group(w.wndInfoMono.gameObject, w.wndInfoMono.Tog_Man, w.wndInfoMono.Tog_Women);

        WndEventMono ev = w.wndEventMono;
        Tabs(ev, "Tog_List", ev.Tog_List, "Tab_8day", "Tab_Share");
        for (int i = 0; i < 8; i++) ev.EightDayMono.itemList.Add(Child(ev.EightDayMono.gameObject, "itemList" + i).AddComponent<WndEvent8dayItemMono>());
        ev.ShareMono.gameObject.SetActive(false);

        WndRankMono board = w.wndRankMono;
        Tabs(board, "Tog_RankTypeList", board.Tog_RankTypeList, "Tab_Rank", "Tab_Point", "Tab_Win", "Tab_Follower", "Tab_Like");
        Tabs(board, "Tog_RankTimeTypeList", board.Tog_RankTimeTypeList, "Tab_Daily", "Tab_Weekly", "Tab_All");
        Objs(board, "Obj_RankTitleList", board.Obj_RankTitleList, 5);

        WndBattleEndMono end = w.wndBattleEndMono;
        Objs(end, "Obj_StarList", end.Obj_StarList, 4);
        Objs(end, "Obj_ThreeStarList", end.Obj_ThreeStarList, 3);
        Objs(end, "Obj_FourStarList", end.Obj_FourStarList, 4);
        Objs(end, "Obj_FiveStarList", end.Obj_FiveStarList, 5);
        Objs(end, "Obj_SixStarList", end.Obj_SixStarList, 6);

        // A hero's stats are drawn as up to five marks each (the hero table's values run from 1 to 5).
        WndHeroDetailMono hero = w.wndHeroDetailMono;
        Objs(hero, "initHpList", hero.initHpList, 5);
        Objs(hero, "initApList", hero.initApList, 5);
        Objs(hero, "initSpList", hero.initSpList, 5);
        hero.modelScale = w.wndHeroEditMono.ModelScale = w.wndRobotMatchMono.ModelScale = 1f;
        // Chip counts sit on their progress bars, hidden with them once the hero or skill is owned.
        WndHeroItemMono heroItem = w.wndHeroMono.prefab;
        WndSkillItemMono skillItem = w.wndSkillMono.prefab;
        Under(heroItem.heroSlider, heroItem.heroCurCount, heroItem.heroMaxCount);
        Under(skillItem.skillSlider, skillItem.skillCurCount, skillItem.skillMaxCount);
        Under(hero.fragSlider, hero.currentFrag, hero.maxFrag);
        Under(w.wndSkillDetailMono.fragSlider, w.wndSkillDetailMono.currentFrag, w.wndSkillDetailMono.maxFrag);

        WndDailyQuestMono quest = w.wndDailyQuestMono;
        quest.Obj_GiftTips.gameObject.SetActive(false);
        quest.Obj_BookTips.gameObject.SetActive(false);
        quest.Sld_Slider.GetComponent<RectTransform>().sizeDelta = new Vector2(400f, 24f);
        Objs(quest, "Obj_BookIconList", quest.Obj_BookIconList, 3);
        Objs(quest.Obj_GiftTips, "List_Obj", quest.Obj_GiftTips.List_Obj, 3);

        w.wndRewardMono.AnimTime = 1f;
        // A payback's price sits on its trade mark, hidden with it.
        Under(w.wndRewardMono.Obj_Item.Obj_Trade.transform, w.wndRewardMono.Obj_Item.Txt_currency);
        w.wndRewardMono.Obj_ModelParents.SetActive(false);
        w.wndRewardMono.OBJ_Model.SetActive(false);

        WndFpsMono fps = w.wndFpsMono;
        fps.Col_FpsBetween4560 = fps.Col_PingBelow100 = new Color(0f, 1f, 0f);
        fps.Col_FpsBetween3045 = fps.Col_PingBetween100200 = new Color(1f, 0.92f, 0.016f);
        fps.Col_FpsBelow30 = fps.Col_PingUp200 = Color.red;

        Templates(w.gameObject);
        Marks(w.gameObject);
    }

    // Marks the code only shows or hides (red dots, the selected hero or skill, a skill in use, masks) are images named after
    // their field, hidden until the code shows them.
    static void Marks(GameObject root)
    {
        string[] marks = { "Dot", "RedTog", "Tog_Select", "Obj_Tog", "Obj_HadWorking", "Obj_Mask", "Obj_NewMail", "Obj_HadReadMail", "Obj_Male", "Obj_Female", "Obj_Ready", "Obj_RoomMaster" };
        foreach (BaseMono b in root.GetComponentsInChildren<BaseMono>(true))
            foreach (FieldInfo f in b.GetType().GetFields())
                if (marks.Any(f.Name.Contains) && f.GetValue(b) is GameObject g && g.GetComponent<Image>() == null) Mark(g, f.Name);
    }

    // A mark: a hidden image whose blank sprite is named NAME.
    public static void Mark(GameObject g, string name)
    {
        g.AddComponent<Image>().sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
        g.GetComponent<Image>().sprite.name = name;
        g.SetActive(false);
    }

    // Item prefabs (fields named ...prefab(s), Obj_Item, Obj_MailItem) are inactive copies that the lists instantiate.
    static void Templates(GameObject root)
    {
        foreach (BaseMono b in root.GetComponentsInChildren<BaseMono>(true))
            foreach (FieldInfo f in b.GetType().GetFields())
            {
                string n = f.Name.ToLowerInvariant();
                if (!n.Contains("prefab") && n != "obj_item" && n != "obj_mailitem") continue;
                GameObject g = f.GetValue(b) is Component c ? c.gameObject : f.GetValue(b) as GameObject;
                if (g == null) continue;
                g.SetActive(false);
                BaseMono item = g.GetComponent<BaseMono>();
                if (item == null || !buttons.Contains(item.GetType())) continue;
                g.AddComponent<Button>();
                if (item is WndRewardItemMono) g.AddComponent<Animator>();
            }
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject g = new GameObject(name);
        if (parent.transform is RectTransform) g.AddComponent<RectTransform>();
        g.transform.SetParent(parent.transform, false);
        return g;
    }

    // Tabs the code tells apart by name, in a toggle group kept under an object named after the list; the first is on.
    static void Tabs(Component owner, string list, List<Toggle> toggles, params string[] names)
    {
        GameObject holder = Child(owner.gameObject, list);
        foreach (string name in names) toggles.Add(Child(holder, name).AddComponent<Toggle>());
        toggles[0].isOn = true;
        Group(holder, toggles.ToArray());
    }

    static void Group(GameObject holder, params Toggle[] toggles)
    {
        ToggleGroup group = holder.AddComponent<ToggleGroup>();
        foreach (Toggle t in toggles) t.group = group;
    }

    static void Under(Component parent, params Component[] children)
    {
        foreach (Component c in children) c.transform.SetParent(parent.transform, false);
    }

    static void Objs(Component owner, string list, List<GameObject> objs, int count)
    {
        for (int i = 0; i < count; i++) objs.Add(Child(owner.gameObject, list + i));
    }
}
