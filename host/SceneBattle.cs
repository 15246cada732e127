// The start: a battle map (and the guide map) as its Unity scene holds it: camera, ground, walls and grass, reborn
// points, the combat canvas (timer, scores, scoreboard, settings, death panel), MyGameManager with RoomDataGuiShow,
// the pools and PlayerButtonEventReg with its joystick, skill-button prefabs, cancel zone and passive-skill choice.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the battle scene's objects directly. Build is the entry point; Map, Controls, Spot,
/// Prefab and Child are helpers that only it reaches.
/// </summary>
static class SceneBattle
{
    /// <summary>
    /// Order: event system and following camera, then the map, then the canvas whose Ui_Battle
    /// holds MyGameManager. Team flags, reborn points and hero prefabs are filled into that manager
    /// next, then the pools and finally the controls.
    /// </summary>
    public static void Build()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0f, 12f, -8f);
        cam.AddComponent<MyCameraFollow>();
        Map();

        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        GameObject ui = Child(canvas, "Ui_Battle");
        ui.AddComponent<PhotonView>();
        MyGameManager m = ui.AddComponent<MyGameManager>();
        ui.AddComponent<RoomDataGuiShow>();
        m.Canvas_T = canvas.transform;
        // With alpha 0 this overlay is skipped by Program.Show's listing, and its image takes no
        // raycasts, so pointer commands pass through it.
        m.SubTrans.alpha = 0f;
        m.SubTrans.gameObject.AddComponent<Image>().raycastTarget = false;
        // The six setting toggles are moved under the setting panel so they hide and show with it.
        foreach (Toggle t in new[] { m.Tog_Music, m.Tog_MusicBg, m.Tog_OperationFix, m.Tog_OperationMove, m.Tog_Fps, m.Tog_Ping })
            t.transform.SetParent(m.Obj_SettingPanel.transform, false);
        // One group over the two operation toggles keeps at most one of fix and move on.
        ToggleGroup op = m.Obj_SettingPanel.AddComponent<ToggleGroup>();
        m.Tog_OperationFix.group = m.Tog_OperationMove.group = op;
        Child(m.Obj_SettingPanel, "Btn_Close").AddComponent<Button>().onClick.AddListener(m.CloseSettingWnd);
        Child(ui, "Btn_Setting").AddComponent<Button>().onClick.AddListener(m.OpenSettingWnd);
        foreach (BaseMono b in new BaseMono[] { m.wndFpsMono, m.wndComboMono, m.rankItemSelf }) b.transform.SetParent(canvas.transform, false);
        // The team's rank at the match's end and the guide's end, shown by LaunchManager.
        foreach (GameObject g in new[] { m.Obj_Rank1, m.Obj_Rank2, m.Obj_Rank3, m.Obj_GuideEnd }) SceneUi.Mark(g, g.name);
        // The guide's first goal: a glowing ring on the map, in front of the guide's spawn (Reborn0).
        GameObject ring = m.GuidLevel_1;
        // Detached from the canvas with its local values kept, so it becomes a world object at (0,
        // 0, 4) rather than a UI element.
        ring.transform.SetParent(null, false);
        ring.transform.position = new Vector3(0f, 0f, 4f);
        // A trigger box, so a hero entering the ring is reported to SingleGuidSystem instead of
        // blocking it.
        ring.AddComponent<BoxCollider>().isTrigger = true;
        ring.AddComponent<MeshRenderer>();
        ring.AddComponent<SingleGuidSystem>();
        WndComboMono combo = m.wndComboMono;
        // The four- and super-kill texts go under their panels, so hiding the panels below hides
        // the texts too.
        combo.Txt_FourKiller.transform.SetParent(combo.Obj_FourPanel.transform, false);
        combo.Txt_FourKilled.transform.SetParent(combo.Obj_FourPanel.transform, false);
        combo.Txt_SuperKiller.transform.SetParent(combo.Obj_SuperPanel.transform, false);
        combo.Txt_SuperKilled.transform.SetParent(combo.Obj_SuperPanel.transform, false);
        // Six markers, Kill2 to Kill7, under the four-kill panel.
        for (int i = 2; i <= 7; i++) combo.killCountList.Add(Child(combo.Obj_FourPanel, "Kill" + i));
        combo.Obj_FourPanel.SetActive(false);
        combo.Obj_SuperPanel.SetActive(false);
        GameObject board = Child(canvas, "Scoreboard");
        // Nine scoreboard rows, Rank0 to Rank8, each with its own WndPlayerRankMono.
        for (int i = 0; i < 9; i++) m.rankItemList.Add(Child(board, "Rank" + i).AddComponent<WndPlayerRankMono>());
        m.deathPanelPrefab = DeathPanel();
        // Team is i % 3, so teams 0, 1 and 2 get three flags each. All three flags of a team share
        // one spot at radius 12; for example i = 4 gives team 1, rotated 120 degrees.
        for (int i = 0; i < 9; i++)
        {
            GameObject flag = new GameObject("TeamFlag" + i);
            flag.transform.position = Spot(i % 3, 12f);
            flag.SetActive(false);
            m.teamFlagList.Add(new RebornPosition { teamId = i % 3, transformPos = flag.transform });
        }
        for (int i = 0; i < 12; i++)
        {
            GameObject p = new GameObject("Reborn" + i);
            // Radius is 8 + i / 3 with integer division: Reborn0 to Reborn2 at 8, Reborn9 to
            // Reborn11 at 11. Team 1 at radius 8 comes to about (6.93, 0, -4).
            p.transform.position = Spot(i % 3, 8f + i / 3);
            m.teamRebornPositionList.Add(new RebornPosition { teamId = i % 3, transformPos = p.transform });
            // Only Reborn0 to Reborn4 join the random list, so it mixes points of all three teams.
            if (i < 5) m.randomRebornPositionList.Add(p.transform);
        }
        // Each entry of the hero table's "root" array gives a HeroId. Loading "Hero_<id>" reaches
        // the "Hero_" prefix factory, which builds a hero object.
        JsonValue heroes = JsonUtility.ToObjectFromJS(Resources.Load<TextAsset>("RefData/refHerosList").text).Get("root");
        for (int i = 0; i < heroes.GetLength(); i++)
        {
            int id = heroes.Get(i).Get("HeroId").GetInt();
            m.playerPrefabList.Add(new MyGamePlayer { HeroId = id, HeroPrefab = Resources.Load<GameObject>("Hero_" + id) });
        }

        GameObject pools = new GameObject("Pools");
        // Both pools share one root object named Pools.
        pools.AddComponent<BuildingPool>();
        pools.AddComponent<WeaponPool>();
        Controls(canvas);
    }

    // Three team corners on a circle around the centre.
    static Vector3 Spot(int team, float r) => Quaternion.Euler(0f, team * 120f, 0f) * new Vector3(0f, 0f, r);

    // Ground, four walls round a 40x40 field (its bounds), two grass patches.
    static void Map()
    {
        int wall = LayerMask.NameToLayer("Wall");
        for (int i = 0; i < 4; i++)
        {
            GameObject w = new GameObject("Wall" + i) { layer = wall, tag = "BoundWall" };
            // The offset (0, 1, 20) is rotated by 90 degrees per wall: Wall0 at z = 20, Wall1 at x
            // = 20, Wall2 at z = -20, Wall3 at x = -20.
            w.transform.position = Quaternion.Euler(0f, i * 90f, 0f) * new Vector3(0f, 1f, 20f);
            // Even walls span x and odd walls span z, each 40 long, so together they close the
            // 40x40 field.
            w.AddComponent<BoxCollider>().size = i % 2 == 0 ? new Vector3(40f, 2f, 1f) : new Vector3(1f, 2f, 40f);
        }
        for (int i = 1; i <= 2; i++)
        {
            GameObject g = new GameObject("Grass" + i);
            // Grass1 sits at x = -6 and Grass2 at x = 6. Each is a 4x2x4 trigger carrying its area
            // number.
            g.transform.position = new Vector3(i == 1 ? -6f : 6f, 0f, 0f);
            BoxCollider c = g.AddComponent<BoxCollider>();
            c.isTrigger = true;
            c.size = new Vector3(4f, 2f, 4f);
            g.AddComponent<MeshRenderer>();
            g.AddComponent<SingleGrassSystem>().GrassAreaNumber = i;
        }
    }

    // The joystick, the skill buttons' places and prefabs, the cancel zone and the three passive-skill choices.
    static void Controls(GameObject canvas)
    {
        GameObject root = Child(canvas, "Controls");
        PlayerButtonEventReg r = root.AddComponent<PlayerButtonEventReg>();
        JoyStick(r.playerMoveJS);
        // Four skill slots, SkillPos0 to SkillPos3, one per skill button.
        r.allSkillPos_T = new Transform[4];
        for (int i = 0; i < 4; i++) r.allSkillPos_T[i] = Child(root, "SkillPos" + i).transform;
        // Each call registers a "Scene/<name>" factory and loads it, so every prefab here is made
        // off the scene.
        r.ClickSkillButtonPrefab = SkillButton("ClickSkill");
        r.DirectionAimSkillJsPrefab = SkillButton("DirectionSkill");
        r.CircleAimSkillJsPrefab = SkillButton("CircleSkill");
        r.WalkingAimSkillJsPrefab = SkillButton("WalkingSkill");
        // EventTrigger gives the cancel zone pointer handlers, so pointer commands reach it and
        // Program.Show lists it as a button.
        r.skillCancel_T.gameObject.AddComponent<EventTrigger>();
        r._randomPassiveObj.transform.SetParent(r.UI_randomPassiveObj.transform, false);
        for (int i = 0; i < 3; i++)
        {
            SkillPassiveCompoent p = Child(r._randomPassiveObj, "Passive" + i).AddComponent<SkillPassiveCompoent>();
            // The old skillButton is destroyed and replaced by the choice's own object, so a click
            // on Passive<i> itself selects it.
            Object.DestroyImmediate(p.skillButton);
            p.skillButton = p.gameObject;
            r._randomPassiveSkillList.Add(p);
        }
        // One learnt-passive slot per level-up (five levels in refPlayerLeve).
        for (int i = 0; i < 4; i++)
        {
            r._myPassiveSkillList.Add(Child(r.UI_randomPassiveObj, "MyPassive" + i).AddComponent<SkillPassiveCompoent>());
            r._myPassiveSkillInfoList.Add(Child(r.Obj_MyPassiveSkillInfo, "Info" + i).AddComponent<PassiveSkillInfoMono>());
        }
        r.Btn_OpenPassiveSkillInfo.AddComponent<Button>();
        r.Btn_ClosePassiveSkillInfo.AddComponent<Button>();
        // The learnt-passive info and its close button start hidden.
        r.Obj_MyPassiveSkillInfo.SetActive(false);
        r.Btn_ClosePassiveSkillInfo.SetActive(false);
    }

    static void JoyStick(NORRIVIK_JoyStick js)
    {
        ((RectTransform)js.bgImage.transform).sizeDelta = new Vector2(200f, 200f);
        // The thumb is kept under the 200x200 background, so it moves and hides with it.
        js.thumbTransform.SetParent(js.bgImage.transform, false);
        js.thumbTransform.gameObject.AddComponent<Image>();
    }

    static GameObject SkillButton(string name) => Prefab(name, g =>
    {
        SkillJsComponent s = g.AddComponent<SkillJsComponent>();
        JoyStick(s.Js);
        s.skillButton.gameObject.AddComponent<Image>();
        s.skillClock.fillImage_T.gameObject.AddComponent<Image>();
        // The cooldown fill and its background stay hidden until a cooldown shows them.
        s.skillClock.fillImage_T.gameObject.SetActive(false);
        s.skillClock.fillImage_Bg.SetActive(false);
    });

    static GameObject DeathPanel() => Prefab("DeathPanel", g =>
    {
        DeathPanel d = g.AddComponent<DeathPanel>();
        // Five seconds before reborn is offered.
        d._rebornTime = 5;
        d.btnReborn.AddComponent<Button>();
        d.btnInvited.AddComponent<Button>();
        // The reborn listener is added by DeathPanelClicks rather than here.
        g.AddComponent<DeathPanelClicks>();
    });

    // The death panel prefab's persistent OnClick entry: the reborn button.
    class DeathPanelClicks : MonoBehaviour
    {
        void Awake()
        {
            // Runs on each instance as it wakes, wiring that instance's reborn button to its own
            // DeathPanel.
            DeathPanel d = GetComponent<DeathPanel>();
            d.btnReborn.GetComponent<Button>().onClick.AddListener(d.ClickRebornButton);
        }
    }

    // A prefab of the scene's inspector, made as an asset (out of the scene).
    static GameObject Prefab(string name, System.Action<GameObject> fill)
    {
        // The factory runs again on every load of the name and runs fill each time, so each load
        // gets a fully built object.
        Resources.Register("Scene/" + name, () => { GameObject g = new GameObject(name, typeof(RectTransform)); fill(g); return g; });
        return Resources.Load<GameObject>("Scene/" + name);
    }

    static GameObject Child(GameObject parent, string name)
    {
        // Always adds a RectTransform, unlike SceneUi.Child, which adds one only under a
        // RectTransform parent.
        GameObject g = new GameObject(name, typeof(RectTransform));
        g.transform.SetParent(parent.transform, false);
        return g;
    }
}
