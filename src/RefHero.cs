/*
 * Loads the "refHerosList" table into refList of RefHero records, then sorts them by ascending
 * heroQuality once loading succeeds. AddKey opens a record keyed by the row id, and AddValue fills
 * it column by column, parsing HeroType into an enum and leaving null numeric cells at 0. Callers
 * then look heroes up by heroId, get the table reordered with owned heroes first, or draw a random
 * hero. The random draw skips heroes 30001 and 30002 while both IsOpenGuid flags are on.
 */
using System;
using System.Collections.Generic;


public class RefHeroList : BaseRefDataSingleton<RefHeroList>
{
    protected override string AssetPath
    {
        get
        {
            return "refHerosList";
        }
    }

    public List<RefHero> refList = new List<RefHero>();

    private RefHero tempRef;
    protected override void AddKey(int _id)
    {
        tempRef = new RefHero();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "HeroId":
                tempRef.heroId = _value.GetInt();
                break;

            case "HeroType":
                // Case-insensitive parse; a name that is not a HeroType member throws
                // ArgumentException.
                tempRef.heroType = (IO.Operations.HeroType)Enum.Parse(typeof(IO.Operations.HeroType), _value.GetString(), true);
                break;

            case "HeroIcon":
                tempRef.heroIcon = _value.GetString();
                break;

            case "HeroName":
                tempRef.heroName = _value.GetString();
                break;

            case "HeroModel":
                tempRef.heroModel = _value.GetString();
                break;

            case "HeroExchangeCost":
                tempRef.heroExchangeCost = _value.GetInt();
                break;

            case "HeroDescribe":
                tempRef.heroDescribe = _value.GetString();
                break;

            case "CostItemId":
                tempRef.costItemId = _value.GetInt();
                break;

            case "HeroLvl":
                tempRef.heroLvl = _value.GetInt();
                break;
            case "HeroFont":
                tempRef.heroFont = _value.GetString();
                break;
            case "HeroSkillId":
                // Null cells are skipped here and in the columns below, so those fields keep their
                // default 0.
                if (!_value.IsNull())
                {
                    tempRef.heroSkillId = _value.GetInt();
                }
                break;
            case "HeroQuality":
                if (!_value.IsNull()) {
                    tempRef.heroQuality = _value.GetInt();
                }
                break;
            case "InitHp":
                if (!_value.IsNull()) {
                    tempRef.InitHp = _value.GetInt();
                }
                break;
            case "InitAp":
                if (!_value.IsNull())
                {
                    tempRef.InitAp = _value.GetInt();
                }
                break;
            case "InitSp":
                if (!_value.IsNull()) {
                    tempRef.InitSp = _value.GetInt();
                }
                break;
        }
    }

    protected override void LoadSuccess()
    {
        // List.Sort is not stable, so heroes of equal quality may end up in any relative order.
        refList.Sort(delegate (RefHero a, RefHero b)
        {
            return a.heroQuality.CompareTo(b.heroQuality);
        }); 
    }

    /// <summary>
    /// Linear scan over the quality-sorted list; returns the first heroId match or null.
    /// </summary>
    public RefHero GetRefHeroByHeroId(int _HeroId)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].heroId == _HeroId)
            {
                return refList[i];
            }
        }
        return null;
    }


    /// <summary>
    /// Owned heroes are inserted at the front and unowned ones appended, so owned heroes come first
    /// in reverse quality order. For example, refList A(q1), B(q2), C(q3) with B and C owned gives
    /// C, B, A. A hero listed twice in _heroList is inserted twice.
    /// </summary>
    public List<RefHero> GetSortList(List<HeroInfo> _heroList)
    {
        List<RefHero> _sortList = new List<RefHero>();
        bool _has = false;
        for (int i = 0; i < refList.Count; i++)
        {
            _has = false;
            for (int j = 0; j < _heroList.Count; j++)
            {
                if (refList[i].heroId == _heroList[j].refHero.heroId)
                {
                    _sortList.Insert(0, refList[i]);
                    _has = true;
                }
            }
            if (!_has)
            {
                _sortList.Add(refList[i]);
            }
        }
        return _sortList;
    }

    public RefHero GetRandomHero() {
        Random rd = new Random();
        // Random.Next(0) returns 0, so an empty refList makes this index throw
        // ArgumentOutOfRangeException.
        RefHero _hero = refList[rd.Next(refList.Count)];
        if (MyIOPhotonListener.instance.IsOpenGuid && MgrLogin.Instance.UserInfo.IsOpenGuid == 1)
        {
            int _heroId = _hero.heroId;
            // Redraws until another hero comes up, so the table needs at least one hero besides
            // these two, or this loops forever.
            while (_heroId == 30001 || _heroId == 30002)
            {
                _hero = refList[rd.Next(refList.Count)];
                _heroId = _hero.heroId;
            }
        }
        return _hero;
    }
}

[Serializable]
public class RefHero
{
    public int id;
    /// <summary>
    /// 英雄Id
    /// </summary>
    public int heroId;
    /// <summary>
    /// 英雄职业
    /// </summary>
    public IO.Operations.HeroType heroType;
    /// <summary>
    /// 英雄头像
    /// </summary>
    public string heroIcon;
    /// <summary>
    /// 英雄名称
    /// </summary>
    public string heroName;
    /// <summary>
    /// 英雄模型资源
    /// </summary>
    public string heroModel;
    /// <summary>
    /// 英雄兑换价格
    /// </summary>
    public int heroExchangeCost;
    /// <summary>
    /// 英雄描述
    /// </summary>
    public string heroDescribe;
    /// <summary>
    /// 英雄消耗碎片
    /// </summary>
    public int costItemId;
    /// <summary>
    /// 英雄等级
    /// </summary>
    public int heroLvl;
    //英雄对应的特定字体
    public string heroFont;
    //英雄技能ID
    public int heroSkillId;
    //英雄品质
    public int heroQuality;
    //初始生命
    public int InitHp;
    //初始攻击
    public int InitAp;
    //初始速度
    public int InitSp;
}
