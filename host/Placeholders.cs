// The start: blank stand-ins for the art the code loads from Resources, registered by path prefix and shaped as each
// caller uses them: "Sprite/<name>" an object whose SpriteRenderer holds a blank sprite named <name> (MgrSprite),
// "ModelUi/<name>" a hero model for the windows (MgrModel), "Audio/<name>" a one-second clip (MgrMusic); for the
// battle the hero prefabs "Hero_<id>", skill effects "ZX_Skill/..." (pooled bullets, areas, hits; the trace of 4001),
// beans and "+exp".
using UnityEngine;

static class Placeholders
{
    public static void Register()
    {
        Resources.RegisterPrefix("Sprite/", path =>
        {
            GameObject g = new GameObject(Name(path));
            Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
            s.name = g.name;
            g.AddComponent<SpriteRenderer>().sprite = s;
            return g;
        });
        Resources.RegisterPrefix("ModelUi/", path => new GameObject(Name(path)));
        Resources.RegisterPrefix("Audio/", path => AudioClip.Create(Name(path), 44100, 1, 44100, false));
        Resources.RegisterPrefix("Hero_", Hero);
        Resources.RegisterPrefix("ZX_Skill/", Effect);
        Resources.Register("DoNotDeleteThisPrefab", () => Effect("DoNotDeleteThisPrefab"));
        Resources.Register("ZX_Skill/Effect/Skill_4001_Projectile", Trace);
        for (int i = 1; i <= 3; i++)
        {
            string name = "Bean_Prefab_" + i;
            Resources.Register(name, () => Trigger(new GameObject(name, typeof(BuildingPoolTick)), 0.3f).AddComponent<BeanSystem>().gameObject);
        }
        Resources.Register("Exp_Prefab", () => new GameObject("Exp_Prefab", typeof(BuildingPoolTick)).AddComponent<OnDestory>().gameObject);
    }

    // A hero: tagged "Player" on layer Player, with its body, rigidbody, PhotonView, PlayerCtrl and the children it reads.
    static Object Hero(string path)
    {
        GameObject g = new GameObject(Name(path)) { tag = "Player", layer = LayerMask.NameToLayer("Player") };
        g.AddComponent<CapsuleCollider>();
        g.AddComponent<Rigidbody>();
        g.AddComponent<PhotonView>();
        PlayerCtrl pc = g.AddComponent<PlayerCtrl>();
        Trigger(pc.search_T.gameObject, 6f).AddComponent<SearchSystem>();
        foreach (Transform aim in new[] { pc.AimAtTarget_T, pc.CircleAimRoot_T })
        {
            SkillAimShow a = aim.gameObject.AddComponent<SkillAimShow>();
            for (int i = 0; i < 4; i++)
            {
                GameObject mark = new GameObject("Mark" + i);
                mark.transform.SetParent(aim, false);
                mark.AddComponent<SpriteRenderer>();
                a.needChangeColorImageList.Add(mark.transform);
            }
            Trigger(aim.gameObject, 1f).SetActive(false);
        }
        // The inductor senses walls with its own trigger; a blink lands 5 units ahead.
        Object.DestroyImmediate(pc.inductorMgr.AiCollider.gameObject);
        pc.inductorMgr.AiCollider = Trigger(pc.inductorMgr.gameObject, 0.5f).GetComponent<SphereCollider>();
        pc.inductorMgr.flashDistancePoint_T.localPosition = pc.inductorMgr.flashTargetPoint_T.localPosition = new Vector3(0f, 0f, 5f);
        pc.inductorMgr.AiPointRight_T.localPosition = new Vector3(1f, 0f, 1f);
        pc.inductorMgr.AiPointLeft_T.localPosition = new Vector3(-1f, 0f, 1f);
        return g;
    }

    // A skill effect, a one-shot particle: the weapon pool's bullets and areas ("_Projectile", "_Cast"; 1007 a smoke area
    // with a FireSmokeSystem in its place) and the hits SkillSystem starts as areas (1001, 1003) carry a SkillSystem with
    // its trigger; other hits and the attack pool's cast of 6007 only show.
    static Object Effect(string path)
    {
        GameObject g = new GameObject(Name(path));
        bool weapon = path.EndsWith("_Projectile") && !path.Contains("30002") || path.Contains("_Cast") && !path.Contains("6007") || path.EndsWith("1001_Hit") || path.EndsWith("1003_Hit");
        if (weapon && !path.Contains("1007") || path == "DoNotDeleteThisPrefab")
        {
            SkillSystem s = g.AddComponent<SkillSystem>();
            if (s.fromPC != null) Object.DestroyImmediate(s.fromPC.gameObject);
            s.fromPC = null;
        }
        if (weapon) Trigger(g, 0.5f);
        if (path.Contains("1007")) g.AddComponent<FireSmokeSystem>();
        ParticleSystem.MainModule m = g.AddComponent<ParticleSystem>().main;
        m.loop = false;
        m.duration = 1f;
        return g;
    }

    // The trace of 4001 (PhotonNetwork.Instantiate): a networked TraceSystem with its trigger, and the trigger of its
    // TraceComponent, which grows to find the target.
    static Object Trace()
    {
        GameObject g = Trigger(new GameObject("Skill_4001_Projectile", typeof(PhotonView)), 0.5f);
        Trigger(g.AddComponent<TraceSystem>().traceCom.gameObject, 1f);
        return g;
    }

    static GameObject Trigger(GameObject g, float radius)
    {
        SphereCollider c = g.AddComponent<SphereCollider>();
        c.isTrigger = true;
        c.radius = radius;
        return g;
    }

    static string Name(string path) => path.Substring(path.LastIndexOf('/') + 1);
}
