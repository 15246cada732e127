/*
 * Loads the random tip table, sorts its rows into guide, team and robot lists, and shows tips from
 * one of them on the WndWait window. AddKey starts a row and AddValue fills it field by field,
 * then LoadSuccess buckets the rows by ShowType. Each Show method clears the shared shownTips,
 * shows one tip at once and registers a timed callback that picks again from the same list. Picks
 * avoid repeats until every index of that list has been shown.
 */
using System.Collections.Generic;
using System;
using ExitGames.Client.Photon;
using System.Text;

/// <summary>
/// 提示列表
/// </summary>
public class RefRandomTipsList : BaseRefDataSingleton<RefRandomTipsList>
{
    /// <summary>
    /// Row currently being filled; AddValue writes into whatever AddKey last created, so AddKey
    /// must come first for every row.
    /// </summary>
    private RefRandomTips tempRef;//临时数据
    public List<RefRandomTips> refList = new List<RefRandomTips>();

    /// <summary>
    /// Filled only in LoadSuccess; a row whose ShowType is none of Guid, Team or Robot stays in
    /// refList only.
    /// </summary>
    public List<RefRandomTips> refGuidList = new List<RefRandomTips>();
    public List<RefRandomTips> refTeamList = new List<RefRandomTips>();
    public List<RefRandomTips> refRobotList = new List<RefRandomTips>();
    //根据自定义id，保证数据不重复
    Dictionary<int, RefRandomTips> shownTips = new Dictionary<int, RefRandomTips>();

    protected override string AssetPath
    {
        get { return "RefRandomTipsList"; }
    }


    protected override void AddKey(int _id)
    {
        tempRef = new RefRandomTips();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "Id":
                // Replaces the id given to AddKey when the row also carries an Id column.
                tempRef.id = _value.GetInt();
                break;
            case "Tips":
                tempRef.Tips = _value.GetString();
                break;
            case "ShowType":
                // The parse ignores case, so "team" and "Team" map alike; a name outside
                // RandomTipsShowType makes Enum.Parse throw.
                tempRef.ShowType = (RandomTipsShowType)Enum.Parse(typeof(RandomTipsShowType), _value.GetString(), true);
                break;
        }
    }

    protected override void LoadSuccess()
    {
        base.LoadSuccess();

        for (int i = 0; i < refList.Count; i++)
        {
            switch (refList[i].ShowType)
            {
                case RandomTipsShowType.Guid:
                    refGuidList.Add(refList[i]);
                    break;
                case RandomTipsShowType.Team:
                    refTeamList.Add(refList[i]);
                    break;
                case RandomTipsShowType.Robot:
                    refRobotList.Add(refList[i]);
                    break;
            }
        }
    }

    public void ShowGuidRandomTips()
    {
        // shownTips is shared by all three lists and holds indices, so it is cleared before
        // another list's indices are recorded.
        shownTips.Clear();
        ShowGuideRandomTips(refGuidList);
        // Guide tips go through ShowGuideRandomTips and SetGuideTextValue, and this registration
        // passes 1 where team and robot pass 2.
        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.GuidRandomTips, () =>
        {
            ShowGuideRandomTips(refGuidList);
        }, 1, true);
    }

    public void ShowTeamRandomTips()
    {
        shownTips.Clear();
        ShowRandomTips(refTeamList);
        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.TeamRandomTips, () =>
        {
            ShowRandomTips(refTeamList);
        }, 2, true);
    }

    public void ShowRobotRandomTips()
    {
        shownTips.Clear();
        ShowRandomTips(refRobotList);
        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.RobotRandomTips, () =>
        {
            ShowRandomTips(refRobotList);
        }, 2, true);
    }

    private void ShowRandomTips(List<RefRandomTips> list)
    {
        bool showSuccess = false;
        int tipIndex = 0;

        // Once as many indices are recorded as the list holds, the cycle restarts: with 3 tips,
        // the fourth call finds Count 3 >= 3, clears, and may pick any of the three again.
        if (shownTips.Count >= list.Count)
        {
            shownTips.Clear();
        }
        while (!showSuccess)
        {
            // The int overload of Range excludes its upper bound, so the result is an index from 0
            // to Count-1; the loop redraws until it finds one not yet in shownTips.
            tipIndex = UnityEngine.Random.Range(0, list.Count);

            if (!shownTips.ContainsKey(tipIndex))
            {
                showSuccess = true;
                shownTips.Add(tipIndex, list[tipIndex]);
                break;
            }
        }
        
        // Reads the tip back through the index just added.
        BaseWndSingleton<WndWait, WndWaitMono>.Instance.SetTextValue(shownTips[tipIndex].Tips);
    }
    private void ShowGuideRandomTips(List<RefRandomTips> list)
    {
        bool showSuccess = false;
        int tipIndex = 0;

        if (shownTips.Count >= list.Count)
        {
            shownTips.Clear();
        }
        while (!showSuccess)
        {
            tipIndex = UnityEngine.Random.Range(0, list.Count);

            if (!shownTips.ContainsKey(tipIndex))
            {
                showSuccess = true;
                shownTips.Add(tipIndex, list[tipIndex]);
                break;
            }
        }
        BaseWndSingleton<WndWait, WndWaitMono>.Instance.SetGuideTextValue(shownTips[tipIndex].Tips);
    }
}
