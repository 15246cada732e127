/*
 * Computes a new ranking and protect score on the client from a match placement, the user's
 * current ranking and the rank table. It then shows the score change on the battle-end window and
 * sends the result with the hero used. ReqBattleAddResult separately reports per-match stats and
 * then clears the task skill-use counter.
 */
using UnityEngine;
using IO.Operations;

public class MgrBattleResult : BaseMgrSingleton<MgrBattleResult>
{
    #region 战斗结果相关

    /// <summary>
    /// 请求战斗结果
    /// </summary>
    public void RequestBattlerResult(int _battleRank)
    {
        // The rank stays unchanged for a placement between the two thresholds, apart from the
        // protect-score rules below.
        int _changeRank = MgrLogin.Instance.UserInfo.PlayerRanking;
        int _playerRanking = MgrLogin.Instance.UserInfo.PlayerRanking;
        int _protectScore = MgrLogin.Instance.UserInfo.ProtectScore;

        RefRank _curRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(_playerRanking);

        bool _isAdd = false;
        // A smaller placement number is better. With addStarRank 3, placements 1 to 3 count as a
        // win.
        if (_curRank.addStarRank >= _battleRank)
        {
            // Steps up one entry, held at the last table index. With 20 entries, ranking 19 stays
            // 19.
            _changeRank = _playerRanking < BaseRefDataSingleton<RefRankList>.Instance.refList.Count - 1 ? _playerRanking + 1 : _playerRanking;

            //判断是否要提级
            RefRank _changeRefRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(_changeRank);

            // If the next entry has a different levelRank, moves one entry further.
            if (_changeRefRank.levelRank != _curRank.levelRank)
            {
                _changeRank++;
            }
            _isAdd = true;
        }
        else if (_curRank.deletStarRank <= _battleRank)
        {
            // Steps down one entry, held at 0.
            _changeRank = _playerRanking != 0 ? _playerRanking - 1 : _playerRanking;
            //判断是否要掉级
            RefRank _changeRefRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(_changeRank);

            if (_changeRefRank.levelRank != _curRank.levelRank)
            {
                // Crossing into a lower level drops one more entry. At 0 it falls back to the
                // original ranking, so ranking 1 going to 0 in a new level ends at 1.
                _changeRank = _changeRank != 0 ? _changeRank - 1 : _playerRanking;
            }
        }

        int _addScore = 0;

        // Both losses and middle-band placements take the else branch and add loseScore. All
        // thresholds come from the current entry, not the new one.
        if (_isAdd)
        {
            _protectScore += _curRank.winScore;
            _addScore = _curRank.winScore;
            // Reaching updateProtectScore grants one more step up, held at the last index, and
            // resets the score.
            if (_protectScore >= _curRank.updateProtectScore)
            {
                _changeRank = _changeRank < BaseRefDataSingleton<RefRankList>.Instance.refList.Count - 1 ? _changeRank + 1 : _changeRank;
                _protectScore = 0;
            }
        }
        else
        {
            _protectScore += _curRank.loseScore;
            _addScore = _curRank.loseScore;
            // Reaching the threshold cancels any drop and resets the score. For example, loseScore
            // 10 on a score of 40 with threshold 50 keeps the rank.
            if (_protectScore >= _curRank.enableProtectScore)
            {
                _changeRank = _playerRanking;
                _protectScore = 0;
            }
        }

        // The window gets the change itself, not the new total.
        BaseWndSingleton<WndBattleEnd, WndBattleEndMono>.Instance.SetAddProtectScore(_addScore);

        JsonValue _jsonSend = new JsonValue();
        _jsonSend.Add("ChangeRank", _changeRank);
        _jsonSend.Add("ProtectScore", _protectScore);
        _jsonSend.Add("CombatHero",MgrHeroCombatConfig.Instance.curHero.heroId);

        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyBattleResult, MySubOperationCode.UpdateItem, _jsonSend, true);
    }

    /// <summary>
    /// 请求增量战斗结果
    /// </summary>
    /// <param name="_resultInfo"></param>
    /// <param name="_personRank"></param>
    public void ReqBattleAddResult(BattleResultInfo _resultInfo, int _personRank, int _otherAddGold)
    {
        // FightSeason is always sent as 1.
        JsonValue _jsonSend = new JsonValue();
        _jsonSend.Add("FightSeason", 1);
        _jsonSend.Add("FightType", MgrTeam.Instance.GetCurrBattleType());
        _jsonSend.Add("BattleScore", _resultInfo.battleScore);
        _jsonSend.Add("BattleRank", _resultInfo.battleRank);
        _jsonSend.Add("BattleKillNum", _resultInfo.battleKillNum);
        _jsonSend.Add("BattleBeKillNum", _resultInfo.battleBeKillNum);
        _jsonSend.Add("BattleAssistNum", _resultInfo.battleAssistNum);
        _jsonSend.Add("PresonRank", _personRank);

        _jsonSend.Add("OtherAddGold", _otherAddGold);
        _jsonSend.Add("Task6Value", MgrTasks.Instance.skillUseCount);

        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyBattleResult, MySubOperationCode.AddItem, _jsonSend, true);
        // Cleared right after the request is queued, so skill uses counted from here on go to the
        // next report.
        MgrTasks.Instance.skillUseCount=0;
    }



    #endregion
}
