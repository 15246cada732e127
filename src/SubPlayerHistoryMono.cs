/*
 * Groups a toggle list with three history sub-panels, whose types are declared in the
 * SubSubPlayerHistory files.
 */
using UnityEngine;
using 	UnityEngine.UI;
using System.Collections.Generic;

public class SubPlayerHistoryMono : BaseMono
{
    public List<Toggle> Tog_List;
    public SubSubPlayerHistoryHistoryMono historyMono;
    public SubSubPlayerHistoryMatchMono matchMono;
    public SubSubPlayerHistorySeasonMono seasonMono;
}
