/*
 * Runs a Photon match from connecting through lobby, room creation or joining, then a
 * master-client countdown. The countdown locks the room, adds robots, groups players into three
 * teams of three and loads the map for every client, after which it runs the in-game timer and
 * ranks the local team at the end. Only one instance survives scene loads. Room state is shared
 * through room custom properties: per-player JSON keyed by player id, a team-id dictionary, a
 * spawn-order dictionary, the map name and a master step number. Each countdown stage records that
 * step, so a client that becomes master mid-countdown resumes the schedule in
 * LaunchCountDownOnSwitchMasterClient. When build index 0 loads again, the game-over delegate
 * registered at match end hands the collected player data to the listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.UtilityScripts;
using IO.Operations;
using Photon;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Linq;

/// <summary>
/// Singleton Photon callback component that also receives the RPCs sent through the PhotonView
/// added in Awake.
/// </summary>
public class LaunchManager : PunBehaviour {



	/// <summary>
	/// Set by the first Awake; any later copy destroys its own GameObject.
	/// </summary>
	public static LaunchManager instance = null;

	/// <summary>
	/// Build index of the last loaded scene, set in CalledOnLevelWasLoaded. Index 0 gates the wait
	/// window, new-master resumption and the clearing of departed players' data.
	/// </summary>
	public static int nowLevel = 0;

	#region 全局变量

	/// <summary>
	/// Whole seconds of realtimeSinceStartup when EnterGameScene ran, so BeginGameTimeCountDown can
	/// subtract time already spent loading.
	/// </summary>
	public static int GameStartTime = 0;
    /// <summary>
    /// Passed as the argument when OnJoinedRoom starts a countdown coroutine by name.
    /// </summary>
    public  int WaittingEnterRoomTime = 20;

    /// <summary>
    /// Match length in seconds that BeginGameTimeCountDown counts down from.
    /// </summary>
    public  int GameTimeSet = 30;
    [HideInInspector]
	public int gameTime = 30;
    public  int IgnoreReconnectTime = 10;

    /// <summary>
    /// Nine players is three teams of three, matching the per-team cap of 3 used by GetTeamID and
    /// GetEmptyNum.
    /// </summary>
    public const byte maxPlayersPerRoom = 9;
	[HideInInspector]
	public PlayerCtrl LocalPlayerCtrl;
	[HideInInspector]
	public Text timeText;
	[HideInInspector]
	public Text countDownText;
	/// <summary>
	/// Passed to ConnectUsingSettings, so clients only meet players using the same version string.
	/// </summary>
	string _gameVersion = "1";
	[HideInInspector]
	public int heroIndex = 0;
	/// <summary>
	/// Team index 0 to 2 for the local player. It is set by SetAllTeamID on the master, by
	/// EnterGameScene from the room's team dictionary, or by the reconnect path in OnJoinedRoom.
	/// </summary>
	public int localPlayerTeamID = 0;
	/// <summary>
	/// OnConnectedToMaster sets the player name and joins the lobby only while this is true;
	/// OnDisconnectedFromPhoton clears it.
	/// </summary>
	private bool isConnecting;
	/// <summary>
	/// Tracks lobby membership through OnJoinedLobby and OnLeftLobby; WaittingForJoinRoom polls it
	/// before creating a room.
	/// </summary>
	private bool inLobby = false;
	#endregion

	#region 全局变量

	public const string ChosenHeroID_Key = "ChosenHeroID_Key";

	public const string PlayerNickName_Str_Key = "PlayerNickName_Str_Key";
	Dictionary<int, int> masterPlayerIDs_Dic = new Dictionary<int, int>();
	Dictionary<int, string> masterPlayerNickName_Dic = new Dictionary<int, string>();
	[HideInInspector]
	public Dictionary<int, string> masterSkillAndHeroID_Dic = new Dictionary<int, string>();
	[HideInInspector]
	public List<int> ChosenSkillTypeList;

	/// <summary>
	/// Snapshot of every player's data taken when the timer ends; it is used for ranking and handed
	/// over in GameOverCallBack.
	/// </summary>
	List<PlayPrivateData> allPlayerDataList = new List<PlayPrivateData>();

	/// <summary>
	/// Invoked once when scene 0 loads and then set to null. Because SetGameOverDelegate uses +=,
	/// two calls before that load queue the callback twice.
	/// </summary>
	Action GameOverDelegate;

	public List<int> RobotIDs = new List<int>();
	[HideInInspector]
	public GameObject Map_GO;
	[HideInInspector]
	public bool onReconnect = false;//房间重连标签

	#endregion

	#region 队伍分配

	/// <summary>
	/// Number of players already placed in team indexes 0 to 2. GetTeamID adds to it, GetEmptyNum
	/// reads it and OnLeftRoom resets it.
	/// </summary>
	int[] teamSize = new int[] { 0, 0, 0 };

	/// <summary>
	/// Empty until known. OnCreatedRoom, GetRoomName polling or ReconnectLoadRoomMap fill it, and
	/// EnterGameScene passes it to LoadLevel.
	/// </summary>
	string TargetMapName = string.Empty;

	#endregion

	#region 击杀信息

	/// <summary>
	/// Each entry is killer, victim and streak count as a string, queued by AddDyingMsg and shown
	/// one at a time by Update.
	/// </summary>
	Queue<List<string>> KillMsgQueue = new Queue<List<string>>();

	/// <summary>
	/// Seconds left before Update may show the next kill message.
	/// </summary>
	private float updateCounter = 0;

	#endregion

	/// <summary>
	/// Alpha that RefreshUpdateTrans raises step by step; nothing here resets it, so a later ramp
	/// starts from the previous value.
	/// </summary>
	private float transValue;

	/// <summary>
	/// Player ids parsed from NickName, added on disconnect and removed on reconnect; OnLeftRoom
	/// empties it.
	/// </summary>
	private List<int> disconnectPlayerList = new List<int>();//失去连接玩家的队列。

	private void Awake()
	{

		// The surviving instance is marked DontDestroyOnLoad. A duplicate returns before adding a
		// second PhotonView or subscribing to sceneLoaded.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			if (instance != this)
			{
				Destroy(this.gameObject);
				return;
			}
		}

		// The view is created in code rather than in the scene; every RPC below is sent through
		// it, so all clients must give it the same id.
		PhotonView photonView = this.gameObject.AddComponent<PhotonView>();
		photonView.viewID = 999;//需要为特定ID，不然其他客户端无法绑定
		PhotonNetwork.autoJoinLobby = false;//不自动加入大厅
		PhotonNetwork.automaticallySyncScene = true;//自动加载相同场景
		// Drives nowLevel and the game-over callback; OnDisable removes the subscription.
		SceneManager.sceneLoaded += OnSceneLoaded;

	}

	#region 注册与注销系统callBack

	void OnApplicationFocus(bool focus)
	{
	}
	#endregion

	private void Update()
	{
		// Shows at most one kill record per 0.5 s. For example, two messages arriving in the same
		// frame appear at once and about half a second later. While gameTime is 0 or less,
		// messages stay queued.
		if (KillMsgQueue.Count > 0 && gameTime > 0 && updateCounter <= 0)
		{

			updateCounter = 0.5f;
			var msg = KillMsgQueue.Dequeue();
			// AddDyingMsg always adds three items, so this only rejects entries built some other
			// way. int.Parse on the third item needs a numeric string.
			if (msg.Count >= 3)
			{
				BaseWndSingleton<WndCombo, WndComboMono>.Instance.AddRecord(msg[0], msg[1], int.Parse(msg[2]));//方法参数，击杀者，被击杀者，连杀行为】
			}
			else
			{
				Debug.Log("击杀信息有误请检查！msg.Count=" + msg.Count);
			}
		}
		else if (updateCounter > 0)
		{
			// The counter only runs down when no message was shown this frame, so the 0.5 s gap
			// starts after each shown record.
			updateCounter -= Time.deltaTime;
		}

	}

	#region 自定义方法

	/// <summary>
	/// 设置选择英雄的ID
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SetChosenHeroID(int id)
	{
		// Stored in PlayerPrefs, so the choice persists between sessions; GetChosenHeroID returns
		// 0 when nothing was stored.
		PlayerPrefs.SetInt(ChosenHeroID_Key, id);
	}

	/// <summary>
	/// 获取选择英雄的ID
	/// </summary>
	/// <returns>The chosen hero I.</returns>
	public int GetChosenHeroID()
	{
		return PlayerPrefs.GetInt(ChosenHeroID_Key, 0);
	}


	/// <summary>
	/// Begins the game time count down.
	/// </summary>
	public void BeginGameTimeCountDown(Text tText, Text cdText)
	{
		// Example: GameStartTime 100 and realtime 104.7 give elapsed 4 after truncation, so
		// gameTime = 30 - 4 = 26.
		int elapsed = (int)Time.realtimeSinceStartup - GameStartTime;
		gameTime = GameTimeSet - elapsed;
		timeText = tText;
		countDownText = cdText;
		// In guide mode no timer runs; that match ends through OnGuidOverGame instead.
		if (MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1)
		{

		}
		else
		{
			// Started by name so that OnLeftRoom can stop it with
			// StopCoroutine("gameTimeCountDown").
			StartCoroutine("gameTimeCountDown");
		}
	}

	IEnumerator gameTimeCountDown()
	{
		do
		{
			// Each pass waits one real second, refreshes room data, decrements the time, applies
			// regeneration, and updates the display after the decrement.
			yield return new WaitForSecondsRealtime(1.0f);
			if (RoomDataGuiShow.instance != null)
			{
				RoomDataGuiShow.instance.RefreshShowData();
			}
			gameTime--;
			if (PlayerCtrl.LocalPlayerInstance != null)
			{
				if (PlayerCtrl.LocalPlayerInstance.ppData != null)
				{
					// Regeneration applies only while the rate is positive and the local player is
					// alive. Example: maxHealth 1000 and rate 0.015 round up to 15 health every
					// second.
					if (PlayerCtrl.LocalPlayerInstance.ppData.player_5012_Rate > 0 && !PlayerCtrl.LocalPlayerInstance.HasDead)
					{
						int AddHealth = Mathf.CeilToInt(PlayerCtrl.LocalPlayerInstance.maxHealth * PlayerCtrl.LocalPlayerInstance.ppData.player_5012_Rate);
						int value = PlayerCtrl.LocalPlayerInstance.Health + AddHealth;
						PlayerCtrl.LocalPlayerInstance.SetHealth(value);
						DebugGame.Log("<Color=Yellow>" + "生命回复被动加成增幅：" + PlayerCtrl.LocalPlayerInstance.ppData.player_5012_Rate + ",回复的生命值为：" + AddHealth + "</Color>");
					}
				}
			}
			// Fires only for the master and only when a decrement lands exactly on 30. A match
			// that starts at 30 seconds or less goes 30 to 29 on its first tick and never triggers
			// it.
			if (gameTime == 30&&PhotonNetwork.isMasterClient)
			{
				MyGameManager.Instance.AdjustGameTime( );
			}

			ShowTime();
		} while (gameTime > 0);

		// The loop body runs at least once, so this point is reached one second after gameTime is
		// first 0 or less.
		countDownText.gameObject.SetActive(false);
		PlayerButtonEventReg.instance.gameObject.SetActive(false);

		//清空Master客户端使用的队列
		masterPlayerIDs_Dic.Clear();
		masterPlayerNickName_Dic.Clear();

		RoomDataGuiShow.instance.RefreshPPDataSkillID();
		// The same snapshot serves the ranking below and GameOverCallBack, which
		// SetGameOverDelegate queues for when scene 0 loads.
		allPlayerDataList = RoomDataGuiShow.instance.GetAllPlayerData();
		SetGameOverDelegate();
		// Team ids 0 to 2 are pre-seeded with zero so that a team with no players still takes part
		// in the sort.
		Dictionary<int, int> teamScoreDic = new Dictionary<int, int>()
		{
			{0,0 },
			{1,0 },
			{2,0 },
		};

		//用于判断最高分
		int maxScore = 0;
		PlayPrivateData ourInfo = null;
		int _battleRank = 1;
		// One pass finds the highest individual score, the local player's record (matched by user
		// id) and each team's total.
		for (int i = 0; i < allPlayerDataList.Count; i++)
		{
			PlayPrivateData item = allPlayerDataList[i];
			if (maxScore < item.PlayerScore)
			{
				maxScore = item.PlayerScore;
			}
			if (item.PlayerID == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
			{
				ourInfo = item;
			}
			teamScoreDic[item.TeamID] += item.PlayerScore;
		}

		//对字典的分数值进行从大到小的排序
		List<KeyValuePair<int, int>> sortedTeamScores =new List<KeyValuePair<int, int>>( teamScoreDic); sortedTeamScores.Sort(delegate(KeyValuePair<int, int> s1, KeyValuePair<int, int> s2)
																					
			
			{
				//降序
				return -s1.Value.CompareTo(s2.Value);
			}
			);//排序おｋ
		//说明队伍分数排名
		foreach (KeyValuePair<int, int> teamScore in sortedTeamScores)
		{
			// Rank is 1 plus the number of teams sorted ahead of the local team. Example: totals
			// {0:12, 1:20, 2:5} with local team 0 sort as 1, 0, 2, giving rank 2. List.Sort does
			// not keep tied teams in a fixed order.
			if (teamScore.Key == ourInfo.TeamID)
			{
				break;
			}
			else
			{
				_battleRank++;
			}
		}

		// A local player whose own score equals or beats every individual score gets rank 1
		// whatever the team totals are. In the example above, local score 9 with max 9 turns rank
		// 2 into 1.
		if (maxScore <= ourInfo.PlayerScore)
		{
			//得分等于最大的时候自己队伍的名次是第一
			_battleRank = 1;
		}
		DebugGame.LogError("结束游戏，退出场景！");
		BaseMgrSingleton<MgrTeam>.Instance.ReqSendResetRoomInfoToUser();
		// Exactly one of the three rank banners is shown, so only ranks 1 to 3 have a visual.
		CommonFunction.SetObjActive(MyGameManager.Instance.Obj_Rank1, _battleRank == 1);
		CommonFunction.SetObjActive(MyGameManager.Instance.Obj_Rank2, _battleRank == 2);
		CommonFunction.SetObjActive(MyGameManager.Instance.Obj_Rank3, _battleRank == 3);
		MgrMusic.Instance.SoundPlayShot(6, 1.0f);
		// The 1.5 real-second pause lets the banner and sound play before the room is left.
		yield return new WaitForSecondsRealtime(1.5f);
		DebugGame.LogError("Over！Over! Over!");
		MyGameManager.Instance.LeaveRoom();
	}

	/// <summary>
	/// 引导结束处理
	/// </summary>
	public void OnGuidOverGame()
	{
		// Does the same end-of-match cleanup as gameTimeCountDown, but without ranking and with
		// the guide-end object shown instead of a rank banner.
		PlayerButtonEventReg.instance.gameObject.SetActive(false);
		//清空Master客户端使用的队列
		masterPlayerIDs_Dic.Clear();
		masterPlayerNickName_Dic.Clear();
		RoomDataGuiShow.instance.RefreshPPDataSkillID();
		BaseMgrSingleton<MgrTeam>.Instance.ReqSendResetRoomInfoToUser();
		CommonFunction.SetObjActive(MyGameManager.Instance.Obj_GuideEnd, true);
		// The outer callback leaves the room and schedules an inner one. The inner callback builds
		// one reward entry, each with count 1 and no exchange, for every hero in MgrHero's list
		// and every skill in MgrSkill's list.
		BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.UIChangeScenceRefreshPlayInfo, delegate
		{
			MyGameManager.Instance.LeaveRoom();
			BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.UIGuidChangeScenceDelay, delegate
			{
				List<RewardInfo> list = new List<RewardInfo>();
				foreach (HeroInfo item in BaseMgrSingleton<MgrHero>.Instance.list)
				{
					RewardInfo info = new RewardInfo();
					info.summonType = (int)(CompType.Hero);
					info.itemId = item.heroId;
					info.refItem = BaseRefDataSingleton<RefItemList>.Instance.GetRefItemByID(item.heroId);
					info.itemExchangeCount = 1;
					info.itemAddCount = 1;
					info.isExchange = false;
					list.Add(info);
				}
				foreach (SkillInfo item in BaseMgrSingleton<MgrSkill>.Instance.list)
				{
					RewardInfo info = new RewardInfo();
					info.summonType = (int)(CompType.Skill);
					info.itemId = item.skillId;
					info.refItem = BaseRefDataSingleton<RefItemList>.Instance.GetRefItemByID(info.itemId);
					info.itemExchangeCount = 1;
					info.itemAddCount = 1;
					info.isExchange = false;
					list.Add(info);
				}

				// Closes the wait window, sets the main and common windows back to full alpha, and
				// opens the reward window with the built list.
				BaseWndSingleton<WndWait, WndWaitMono>.Instance.OnClose();
				BaseWndSingleton<WndMain, WndMainMono>.Instance.mono.GetComponent<CanvasGroup>().alpha = 1;
				BaseWndSingleton<WndCommon, WndCommonMono>.Instance.mono.GetComponent<CanvasGroup>().alpha = 1;
				BaseWndSingleton<WndReward, WndRewardMono>.Instance.SetRewardAndOpen(list);
			}, 1, false);
		}, 2);
	}

	void ShowTime()
	{
		// Example: gameTime 75 shows as "01:15". The big countdown text appears from 5 down and
		// keeps the last value when the count reaches 0.
		int minute = gameTime / 60;
		int second = gameTime % 60;
		timeText.text = minute.ToString("D2") + ":" + second.ToString("D2");

		if (gameTime <= 5)
		{
			if (!countDownText.gameObject.activeSelf)
			{
				countDownText.gameObject.SetActive(true);
			}
			countDownText.text = gameTime.ToString();
		}
	}

	/// <summary>
	/// Connect this instance.
	/// </summary>
	public void Connect()
	{
		// Set even when already connected; in that case no OnConnectedToMaster follows from this
		// call, so the lobby join happens only on a fresh connection.
		isConnecting = true;
		// The Photon peer counts this timeout in milliseconds, so this is 300 seconds.
		PhotonNetwork.networkingPeer.DisconnectTimeout = 300000;
		if (PhotonNetwork.connected)
		{
			DebugGame.Log("服务器处于连接状态，无需重连");
		}
		else
		{
			DebugGame.Log("Connecting...");
			PhotonNetwork.ConnectUsingSettings(_gameVersion);

		}
	}

	/// <summary>
	/// Joins the room with my options.
	/// </summary>
	public void JoinRoomWithMyOptions(string rankLevel, int rankLvl, string[] friendNames)
	{
		ExitGames.Client.Photon.Hashtable custom = new ExitGames.Client.Photon.Hashtable();
		string[] _expectedCustomRoomPropertiesForLobby = new string[]
		{
			rankLevel,
			"MaxSameTeamNum"
		};
		// The custom hashtable is empty, so the join does not filter on room properties.
		// friendNames go in as expected users, and a failure lands in OnPhotonRandomJoinFailed.
		PhotonNetwork.JoinRandomRoom(custom, maxPlayersPerRoom, MatchmakingMode.FillRoom, TypedLobby.Default, string.Empty, friendNames);
	}

	/// <summary>
	/// Createds the room with my options.
	/// </summary>
	/// <param name="roomName">Room name.</param>
	/// <param name="rankLevel">Rank level.</param>
	/// <param name="rankLvl">Rank lvl.</param>
	/// <param name="friendNames">Friend names.</param>
	public void CreatedRoomWithMyOptions(string roomName, string rankLevel, int rankLvl, string[] friendNames)
	{
		ExitGames.Client.Photon.Hashtable custom = new ExitGames.Client.Photon.Hashtable();

		string[] _expectedCustomRoomPropertiesForLobby = new string[]{
			rankLevel,
			"ai"
		};

		// The room starts without custom values, while rankLevel and "ai" are listed as
		// lobby-visible property keys. CheckUserOnJoin makes the server refuse a second join by
		// the same user id. OnCreatedRoom fills in the real properties.
		PhotonNetwork.CreateRoom(roomName, new RoomOptions()
		{
			CustomRoomProperties = custom,
			CustomRoomPropertiesForLobby = _expectedCustomRoomPropertiesForLobby,
			MaxPlayers = maxPlayersPerRoom,
			CheckUserOnJoin = true
		}, TypedLobby.Default, friendNames);
	}

	/// <summary>
	/// 加入指定名字的房间
	/// </summary>
	public void JoinRoomWithName(string roomName, bool _isConnect)
	{
		// Only the room name is used; a failure arrives in OnPhotonJoinRoomFailed.
		PhotonNetwork.JoinRoom(roomName);
	}

	/// <summary>
	/// Sets the game over delegate.
	/// </summary>
	public void SetGameOverDelegate()
	{
		// Each call adds another copy of the callback, and ClearGameOverDelegate drops all of
		// them.
		GameOverDelegate += GameOverCallBack;
	}

	public void ClearGameOverDelegate()
	{
		GameOverDelegate = null;
	}

	/// <summary>
	/// Creates the robot I.
	/// </summary>
	public void CreateRobotID()
	{
		// Writes robot player data into the room, then records master step 2. In guide mode the
		// room is treated as holding one player, so no robots are added when one player is
		// present.
		RobotIDs.Clear();
		int maxPlayerCount = 0;
		if (MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1)
		{
			maxPlayerCount = 1;
		}
		else
		{
			maxPlayerCount = maxPlayersPerRoom;
		}

		List<RefRandomRobotNameInfo> robotNames = new List<RefRandomRobotNameInfo>(BaseRefDataSingleton<RefRandomRobotName>.Instance.refList);
		// In a team fight, robots come from the team list's robot entries with their own hero and
		// skills. Their 1-based teamId minus one becomes the team index.
		if (BaseMgrSingleton<MgrTeam>.Instance.GetCurrBattleType() == (int)FightType.TeamFight)
		{
			foreach (TeamItemInfo teamItem in BaseMgrSingleton<MgrTeam>.Instance.teamList)
			{
				if (teamItem.IsRobot)
				{
					int robotId = teamItem.userId;
					DebugGame.Log("<Color=Blues>生成机器人Id ：" + robotId + "</Color>");
					// Each picked name is removed from a local copy of the table, so no two robots
					// made in one call share a name.
					RefRandomRobotNameInfo robotName = robotNames[UnityEngine.Random.Range(0, robotNames.Count)];
					robotNames.Remove(robotName);

					string nickName = robotName.name;
					RefHero refhero = BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(int.Parse(teamItem.heroId));
					// A robot whose hero id is missing from the hero table is skipped and gets no
					// room data.
					if(refhero == null)
					{
						DebugGame.Log("<Color=Blues>设置机器人" + robotId + "的英雄找不到</Color>");
						continue;
					}
					SendPPDataToRoomData(robotId, nickName, true, int.Parse(teamItem.heroId), int.Parse(teamItem.skillId1), int.Parse(teamItem.skillId2), int.Parse(teamItem.skillId3), refhero.heroSkillId, teamItem.teamId - 1);
				}
			}
		}
		else
		{
			//检查是否需要补充机器人
			int _missingPlayerCount = maxPlayerCount - PhotonNetwork.room.PlayerCount;
			// Example: cap 9 with 6 players in the room means 3 robots; a full room returns before
			// step 2 is recorded.
			if (_missingPlayerCount <= 0)
			{
				DebugGame.Log("<Color=Green>锁定房间时人数足够，无需生成机器人</Color>");
				return;
			}
			// Robot ids are a timestamp plus the local user id plus the loop index, so one call
			// yields consecutive ids.
			int timeStampID = BaseMgrSingleton<MgrTeam>.Instance.GenerateTimeStamp() + BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id;

			for (int i = 0; i < _missingPlayerCount; i++)
			{
				int needCreateID = timeStampID + i;
				DebugGame.Log("<Color=Blues>生成机器人Id ：" + needCreateID + "</Color>");

				RefRandomRobotNameInfo robotName = robotNames[UnityEngine.Random.Range(0, robotNames.Count)];
				robotNames.Remove(robotName);

				string nickName = robotName.name;

				RefHero refhero = BaseRefDataSingleton<RefHeroList>.Instance.GetRandomHero();
				List<int> skillids = new List<int>();
				// Three random active skills followed by the hero's own skill, matching the
				// SkillIDList order built in SendPPDataToRoomData.
				List<RefSkill> refskills = BaseRefDataSingleton<RefSkillList>.Instance.GetRandomSkill(MySkillType.ACTIVE, 3);
				foreach (RefSkill s in refskills)
				{
					skillids.Add(s.skillId);
				}
				skillids.Add(refhero.heroSkillId);

				// No team is given, so robots land in group 0, which SetAllTeamID treats as
				// individual fillers.
				SendPPDataToRoomData(needCreateID, nickName, true,  refhero.heroId, skillids[0], skillids[1], skillids[2], skillids[3]);
			}
		}


		// Step 2 lets a new single-fight master resume at waitTime 15, so its next tick (16) runs
		// SetAllTeamID.
		PhotonNetwork.room.SetRoomMasterStep(2);
	}

	/// <summary>
	/// Builds Count robot records without writing them to the room (needSend false). SetAllTeamID
	/// writes them later together with the final team assignment.
	/// </summary>
	public List<PlayPrivateData> CreateRobotIDWithCount(int Count)
	{
		List<PlayPrivateData> _robotList = new List<PlayPrivateData>();
		//检查是否需要补充机器人
		int _missingPlayerCount = Count;
		if (_missingPlayerCount <= 0)
		{
			DebugGame.Log("<Color=Green>锁定房间时人数足够，无需生成机器人</Color>");
			return _robotList;
		}


		// Ids for these robots start from this fixed base and increase by one per robot.
		int timeStampID = 999999990;
		for (int i = 0; i < _missingPlayerCount; i++)
		{
			int needCreateID = timeStampID + i;
			DebugGame.Log("<Color=Blues>生成机器人Id ：" + needCreateID + "</Color>");

			string nickName = BaseRefDataSingleton<RefRandomRobotName>.Instance.GetRandomName();

			RefHero refhero = BaseRefDataSingleton<RefHeroList>.Instance.GetRandomHero();
			List<int> skillids = new List<int>();
			List<RefSkill> refskills = BaseRefDataSingleton<RefSkillList>.Instance.GetRandomSkill(MySkillType.ACTIVE, 3);
			foreach (RefSkill s in refskills)
			{
				skillids.Add(s.skillId);
			}
			skillids.Add(refhero.heroSkillId);

			PlayPrivateData data = SendPPDataToRoomData(needCreateID, nickName,  true ,refhero.heroId, skillids[0], skillids[1], skillids[2], skillids[3], 0, false);

			_robotList.Add(data);
		}
		DebugGame.Log("补上了" + _robotList.Count + "个机器人", DebugColor.Cyan);
		return _robotList;
	}

	public void CreateOneRobot(int _teamCount)
	{
		// Each robot from 1 to _teamCount gets a random hero, no active skills (0), its hero skill
		// and team 2. Its data is written to the room, and it is spawned 1.5 s later with its
		// index.
		int timeStampID = BaseMgrSingleton<MgrTeam>.Instance.GenerateTimeStamp() + BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id;

		for (int i = 1; i <= _teamCount; i++)
		{
			RefHero refhero = BaseRefDataSingleton<RefHeroList>.Instance.GetRandomHero();
			int needCreateID = timeStampID + i;

			SendPPDataToRoomData(needCreateID, "新手试炼NPC", true, refhero.heroId, 0, 0, 0, refhero.heroSkillId, 2);
			StartCoroutine(DelayCreateOneRobot(needCreateID, i));
		}
	}

	IEnumerator DelayCreateOneRobot(int rID, int _index)
	{
		// Uses scaled time, unlike the realtime waits in the match timer.
		yield return new WaitForSeconds(1.5f);
		MyGameManager.Instance.CreateOneRobot(rID, false, true, _index);
		
	}

	/// <summary>
	/// 获取所有玩家信息ID以及它相关的英雄ID,技能ID，[0] = heroid; [1] = skillid1...
	/// </summary>
	/// <returns>The create hero data.</returns>
	public Dictionary<int, List<int>> GetHeroIDsAndSkillIDs()
	{
		Dictionary<int, List<int>> resultDic = new Dictionary<int, List<int>>();
		foreach (int playerId in masterSkillAndHeroID_Dic.Keys)
		{
			List<int> ids = new List<int>();
			// Example: "3@101@102@103@9" becomes [3, 101, 102, 103, 9], with the hero id first as
			// the summary describes. A non-numeric part makes int.Parse throw.
			string[] parts = masterSkillAndHeroID_Dic[playerId].Split('@');
			for (int i = 0; i < parts.Length; i++)
			{
				ids.Add(int.Parse(parts[i]));
			}
			resultDic.Add(playerId, ids);
		}
		return resultDic;
	}

	/// <summary>
	/// 简易队伍分配逻辑==需要检查
	/// </summary>
	/// <returns>The team ID.</returns>
	/// <param name="size">Size.</param>
	public int GetTeamFillLocalData(int[] size)
	{

		int id = 0;
		// Returns the index of the smallest of the first three sizes; ties keep the lower index.
		// Example: {2, 1, 1} gives 1.
		int sizeRestore = size[0];
		for (int i = 0; i < 3; i++)
		{
			if (size[i] < sizeRestore)
			{
				sizeRestore = size[i];
				id = i;
			}
		}
		return id;
	}

	/// <summary>
	/// Sets all team I.
	/// </summary>
	/// <returns>The all team I.</returns>
	//注意：存在断线重连的环节导致，队伍人数超过三个！！！
	//解决：重新生成机器人！
	//检查队伍是否存在单个同队伍成员。如果存在加入到剩余空人数队伍之中，如果不足以装下。将该玩家T下线重新加入房间。
	//计算队伍人数总和为27然后队伍>3则将剩余玩家退出房间重新进入。


	public void SetAllTeamID()
	{
		// Master-side team assignment. Every player entry in the room properties is grouped by its
		// pre-match TeamID: a room or team id, or 0 for solo players and robots. Surplus groups
		// beyond three are resolved, then whole groups are placed into three-seat teams where they
		// fit and the rest fill the remaining seats one by one. Finally the JSON, the team
		// dictionary and step 3 are written.
		int currBattleType = BaseMgrSingleton<MgrTeam>.Instance.GetCurrBattleType();
		ExitGames.Client.Photon.Hashtable roomInfo = PhotonNetwork.room.CustomProperties;
		Dictionary<int, List<PlayPrivateData>> sameTeamIDDic = new Dictionary<int, List<PlayPrivateData>>();
		Dictionary<int, PlayPrivateData> allPlayerDataDic = new Dictionary<int, PlayPrivateData>();

		foreach (DictionaryEntry entry in roomInfo)
		{
			int playerId = 0;
			// Only keys that parse as integers are treated as player entries; any other property
			// key is skipped.
			if (int.TryParse(entry.Key.ToString(), out playerId))
			{
				// Null values are players whose data OnPhotonPlayerDisconnected cleared during the
				// launch scene.
				if (entry.Value != null)
				{
					string json = entry.Value.ToString();
					JsonValue jv = JsonUtility.ToObjectFromJS(json);
					PlayPrivateData data = new PlayPrivateData(jv);
					if (!sameTeamIDDic.ContainsKey(data.TeamID))
					{
						List<PlayPrivateData> ppds = new List<PlayPrivateData>();
						ppds.Add(data);
						sameTeamIDDic.Add(data.TeamID, ppds);
					}
					else
					{
						sameTeamIDDic[data.TeamID].Add(data);
					}
				}
				else
				{
					DebugGame.Log("分配队伍取到空数据：" + entry.Key.ToString(), DebugColor.Blue);
				}

			}
		}
		//检查队伍个数，如果队伍数不等于3，那么出问题了。特处理。
		int teamCount = 0;
		int RemoveTeamID = 0;
		// Counts groups above 0 with two or more members. From the fourth such group on, its
		// members are sent LeaveRoomAndReJoin, with isMaster true for the member whose PlayerID
		// equals the group key. RemoveTeamID keeps the last such group.
		foreach (int item in sameTeamIDDic.Keys)
		{
			//排除机器人填充队伍
			if (item > 0)
			{
				if (sameTeamIDDic[item].Count >= 2)
				{
					teamCount++;
					if (teamCount > 3)
					{
						DebugGame.LogWarning("进入踢人模式！", DebugColor.Blue);
						//把卡掉的玩家踢出元队伍
						List<PlayPrivateData> teamPlayerList = sameTeamIDDic[item];
						string[] allPlayerNames = new string[teamPlayerList.Count];
						for (int cur = 0; cur < teamPlayerList.Count; cur++)
						{
							allPlayerNames[cur] = teamPlayerList[cur].PlayerID.ToString();
						}
						RemoveTeamID = item;
						PhotonPlayer[] _allPlayers = PhotonNetwork.playerList;
						for (int p = 0; p < _allPlayers.Length; p++)
						{
							for (int member = 0; member < teamPlayerList.Count; member++)
							{
								// Photon players are matched by NickName parsed as an int, which
								// OnConnectedToMaster sets to the user id.
								if (int.Parse(_allPlayers[p].NickName) == teamPlayerList[member].PlayerID)
								{
									photonView.RPC("LeaveRoomAndReJoin", _allPlayers[p], new object[] { allPlayerNames, teamPlayerList[member].PlayerID == item });
								}
							}
						}
					}
				}
			}
		}

		//发现有两个队伍重复，无法正常分配了。
		if (RemoveTeamID != 0)
		{
			// The kicked group's seats are refilled with the same number of robots in group 0, so
			// the head count stays the same.
			int repRobotCount = sameTeamIDDic[RemoveTeamID].Count;
			sameTeamIDDic.Remove(RemoveTeamID);
			if (!sameTeamIDDic.ContainsKey(0))
			{
				sameTeamIDDic.Add(0, new List<PlayPrivateData>());
			}
			List<PlayPrivateData> repRobotList = CreateRobotIDWithCount(repRobotCount);
			for (int j = 0; j < repRobotList.Count; j++)
			{
				sameTeamIDDic[0].Add(repRobotList[j]);
			}
		}

		List<PlayPrivateData> surplusPlayer = new List<PlayPrivateData>();

		//能合在一起分的队伍分到一起近，合不到一起分的队伍单独进入填补队列
		foreach (int item in sameTeamIDDic.Keys)
		{
			// Group 0, which holds solo players and robots, always goes to the one-by-one fill.
			if (item == 0)
			{
				for (int j = 0; j < sameTeamIDDic[item].Count; j++)
				{
					surplusPlayer.Add(sameTeamIDDic[item][j]);
				}
			}
			else
			{
				// A group stays together only if one team has at least that many free seats.
				// Example: teamSize {3, 1, 0} leaves 3 free at most, so a group of 3 fits and
				// GetTeamID(3) returns index 2.
				if (GetEmptyNum() >= sameTeamIDDic[item].Count)
				{
					int sameTeamCount = sameTeamIDDic[item].Count;//队伍人数
					if (sameTeamCount < 1)
					{
						Debug.LogError("分配队伍出现异常！");
						return;
					}
					// A team fight keeps the group key as the team index; other modes ask
					// GetTeamID for the first team with room.
					int _teamID = 0;
					if (currBattleType == (int)FightType.TeamFight)
					{
						_teamID = item;
					}
					else
					{
						_teamID = GetTeamID(sameTeamCount);
					}
					DebugGame.Log("将一起匹配的队伍" + item + "分配到队伍：" + _teamID, DebugColor.Cyan);
					for (int k = 0; k < sameTeamIDDic[item].Count; k++)
					{
						allPlayerDataDic.Add(sameTeamIDDic[item][k].PlayerID, sameTeamIDDic[item][k]);
						allPlayerDataDic[sameTeamIDDic[item][k].PlayerID].TeamID = _teamID;
						if (sameTeamIDDic[item][k].PlayerID == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
						{
							DebugGame.Log("本地玩家被分配到队伍" + _teamID, DebugColor.Green);
							localPlayerTeamID = _teamID;
						}
					}

				}
				else
				{
					DebugGame.Log("一起匹配的队伍" + item + "无法分配到一个队伍！", DebugColor.Null);
					for (int j = 0; j < sameTeamIDDic[item].Count; j++)
					{
						surplusPlayer.Add(sameTeamIDDic[item][j]);
					}
				}
			}
		}

		//将剩下的玩家随机填补到剩余空位中
		for (int i = 0; i < surplusPlayer.Count; i++)
		{
			// Each leftover player takes the lowest-index team with a free seat. Example: teamSize
			// {3, 2, 0} sends the next player to team 1 and the one after to team 2. When every
			// team is full, GetTeamID returns -1.
			int _teamID = GetTeamID(1);
			DebugGame.Log("将单独匹配的玩家" + surplusPlayer[i].PlayerID + "分配到队伍：" + _teamID, DebugColor.Gray);
			allPlayerDataDic.Add(surplusPlayer[i].PlayerID, surplusPlayer[i]);
			allPlayerDataDic[surplusPlayer[i].PlayerID].TeamID = _teamID;
			if (surplusPlayer[i].PlayerID == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
			{
				DebugGame.Log("本地玩家被分配到队伍" + _teamID, DebugColor.Null);
				localPlayerTeamID = _teamID;
			}
		}

		Dictionary<int, int> teamDic = new Dictionary<int, int>();
		//存储分配队伍完成
		foreach (int playerId in allPlayerDataDic.Keys)
		{
			// Each player's JSON is rewritten so that its TeamID holds the final team index rather
			// than the grouping key.
			string jsonValue = JsonUtility.ToStringForJS(allPlayerDataDic[playerId].ToJson());
			PhotonNetwork.room.SetJson(playerId, jsonValue);
			if (!teamDic.ContainsKey(playerId))
			{
				teamDic.Add(playerId, allPlayerDataDic[playerId].TeamID);
			}
			else
			{
				DebugGame.LogError("不该出现重复设置队伍，请检查，ID=" + playerId);
			}

			DebugGame.Log("存储分配完队伍的Json数据：" + jsonValue, DebugColor.Cyan);
		}

		// EnterGameScene and OnJoinedRoom read this dictionary back through GetTeamID_Dic.
		PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { RoomDataExtensions.TeamID_Dic, teamDic } });
		// Step 3 lets a new single-fight master resume at 18, so its next tick (19) sends
		// EnterGameScene.
		PhotonNetwork.room.SetRoomMasterStep(3);
	}

	/// <summary>
	/// Gets the team I.
	/// </summary>
	/// <returns>The team I.</returns>
	/// <param name="playerNum">Player number.</param>
	public int GetTeamID(int playerNum)
	{
		// Returns the first team where adding playerNum stays within 3 seats and reserves those
		// seats. On -1, teamSize is left unchanged.
		int index = -1;

		for (int i = 0; i < 3; i++)
		{
			if (teamSize[i] + playerNum <= 3)
			{
				index = i;
				break;
			}
		}
		if (index < 0)
		{
			Debug.LogError("分配队伍出错================！！！");
		}
		else
		{
			teamSize[index] += playerNum;
		}
		return index;
	}

	public int GetEmptyNum()
	{
		// Returns the most free seats in any single team, not the total. Example: {1, 2, 3} gives
		// 2.
		int _emptyPlayer = 0;
		for (int team = 0; team < teamSize.Length; team++)
		{
			int _currEmpty = 3 - teamSize[team];
			if (_currEmpty > _emptyPlayer)
			{
				_emptyPlayer = _currEmpty;
			}
		}
		return _emptyPlayer;
	}

	public void StopLaunchCountDown()
	{
		// The name-based stop works because OnJoinedRoom starts LaunchCountDown by name.
		PhotonNetwork.LeaveRoom();
		StopCoroutine("LaunchCountDown");
	}

	private void RefreshUpdateTrans()
	{
		// Raises alpha by 0.1 in each callback and re-registers itself until alpha reaches 1, then
		// turns on raycast blocking for the overlay image.
		BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.UIChangeScenceRefreshPlayInfo, delegate
		{
			transValue += 0.1f;
			MgrMain.instance.wndMono.subTransObj.alpha = transValue;
			if (transValue >= 1)
			{
				MgrMain.instance.wndMono.subTransObj.GetComponent<Image>().raycastTarget = true;
			}
			else
			{
				RefreshUpdateTrans();
			}
		}, 0.1f, false);
	}

	#endregion
	#region 生成点随机生成

	//生成点分配
	private Dictionary<int, int> GetRandomPosID_Dic()
	{
		// Returns a random permutation of 0, 1, 2 keyed by order 0 to 2, which EnterGameScene
		// reads as team index to spawn position. Example: picks 2, then 0, then 1 give {0:2, 1:0,
		// 2:1}.
		Dictionary<int, int> posIDDic = new Dictionary<int, int>();
		List<int> ints = new List<int>();
		ints.Add(0);
		ints.Add(1);
		ints.Add(2);
		int order = 0;//顺序值
		// The bound is captured as 3 before the loop, so removals do not shorten it; the last pick
		// is forced because only one value remains.
		for (int index = ints.Count, i = 0; i < index; i++)
		{
			int ranIndex = 0;
			if (ints.Count > 1)
			{
				ranIndex = UnityEngine.Random.Range(0, ints.Count);
			}
			posIDDic.Add(order, ints[ranIndex]);
			ints.RemoveAt(ranIndex);
			order++;
		}
		DebugGame.Log("生成随机生成点队列" + posIDDic.Count, DebugColor.Null);
		return posIDDic;
	}
	#endregion
	#region 协程

	/// <summary>
	/// Launchs the count down.添加等待人数和倒计时
	/// </summary>
	/// <returns>The count down.</returns>
	IEnumerator LaunchCountDown(int waitTime)
	{
		// Master schedule, one tick per second. Single fight: at 10 the room is hidden and step 1
		// recorded, at 13 robots are added (outside guide mode), at 16 teams are assigned, at 19
		// everyone enters. Team and robot fights: robots at 1, teams at 2, enter at 4.
		bool isEnter = false;
		waitTime = 0;
		// The loop stops after waitTime reaches 31, or earlier when the room is gone.
		while (waitTime <= 30)
		{

			waitTime++;
			// The wait window is only driven in the launch scene.
			if (nowLevel == 0)
			{
				if (!BaseWndSingleton<WndWait, WndWaitMono>.Instance.isOpen)
				{
					BaseWndSingleton<WndWait, WndWaitMono>.Instance.OnOpen();
				}
				BaseWndSingleton<WndWait, WndWaitMono>.Instance.SetTextInfo(waitTime.ToString());
			}

			yield return new WaitForSeconds(1.0f);
			DebugGame.Log("进入房间倒计时:" + waitTime);
			if (PhotonNetwork.room == null)
			{
				DebugGame.Log("组队房间已经解散退出游戏房间！");
				break;
			}

			if (BaseMgrSingleton<MgrTeam>.Instance.GetCurrBattleType() == (int)FightType.SingleFight)
			{

				// isEnter keeps EnterGameScene from being sent twice within this coroutine.
				if (waitTime == 19&& PhotonNetwork.room != null && !isEnter)
				{
					photonView.RPC("EnterGameScene", PhotonTargets.All);
					isEnter = true;
				}

				if (waitTime == 16)
				{
					SetAllTeamID();
				}

				if (waitTime == 13)
				{
					if (!MyIOPhotonListener.instance.IsOpenGuid || BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid != 1)
					{
						CreateRobotID();
					}
				}

				if (waitTime == 10)
				{
					DebugGame.Log("锁定房间");

					// Step 1 makes a master who takes over resume at 12, so its next action is
					// CreateRobotID at 13.
					PhotonNetwork.room.IsVisible = false;//防止关闭房间的同时，因不可见加入到新房间
					PhotonNetwork.room.SetRoomMasterStep(1);
				}


			}
			else if (BaseMgrSingleton<MgrTeam>.Instance.GetCurrBattleType() == (int)FightType.TeamFight)
			{
 				if (waitTime == 1)
				{
					CreateRobotID();
				}
				if (waitTime == 2)
				{
					SetAllTeamID();
				}

				if (waitTime == 4 && PhotonNetwork.room != null && !isEnter)
				{
					photonView.RPC("EnterGameScene", PhotonTargets.All);
					isEnter = true;
				}
			}
			else if (BaseMgrSingleton<MgrTeam>.Instance.GetCurrBattleType() == (int)FightType.RobotFight)
			{

				if (waitTime == 1)
				{
					CreateRobotID();
				}
				if (waitTime == 2)
				{
					SetAllTeamID();
				}

				if (waitTime == 4 && PhotonNetwork.room != null)
				{
					photonView.RPC("EnterGameScene", PhotonTargets.All);
				}
			}
		}
	}

	/// <summary>
	/// 倒计时的另一端客户端
	/// </summary>
	/// <returns>The launch CD count down on other client.</returns>
	IEnumerator LaunchCountDownOnOtherClient(int waitTime)
	{
		// Non-master clients only update the wait window; they stop once the room is gone, a scene
		// other than 0 is loaded, or 31 ticks pass.
		waitTime = 0;
		while (waitTime <= 30 && nowLevel == 0)
		{

			waitTime++;
			if (nowLevel == 0)
			{
				if (!BaseWndSingleton<WndWait, WndWaitMono>.Instance.isOpen)
				{
					BaseWndSingleton<WndWait, WndWaitMono>.Instance.OnOpen();
				}
				BaseWndSingleton<WndWait, WndWaitMono>.Instance.SetTextInfo(waitTime.ToString());
			}

			yield return new WaitForSeconds(1.0f);
			DebugGame.Log("非房主客户端进入房间倒计时:" + waitTime);
			if (PhotonNetwork.room == null)
			{
				DebugGame.Log("组队房间已经解散退出游戏房间！");
				break;
			}
		}
	}

	/// <summary>
	/// 系统交换房主职权，接班人的倒计时
	/// </summary>
	/// <returns>The launch CD count down on switch master client.</returns>
	IEnumerator LaunchCountDownOnSwitchMasterClient()
	{
		bool isEnter = false;
		// Resumes the master schedule from the step the previous master stored, starting one tick
		// before the next pending action. Example: single fight at step 2 starts at 15, and 16
		// then runs SetAllTeamID.
		int battleType = BaseMgrSingleton<MgrTeam>.Instance.GetCurrBattleType();

		int waitTime = 0;
		int step = PhotonNetwork.room.GetRoomMasterStep();
		if (battleType == (int)FightType.SingleFight)
		{
			switch (step)
			{
				case 0:
					waitTime = 9;
					break;
				case 1:
					waitTime = 12;
					break;
				case 2:
					waitTime = 15;
					break;
				case 3:
					waitTime = 18;
					break;
			}
		}
		else if (battleType == (int)FightType.TeamFight)
		{
			// For team and robot fights, step 2 resumes before team assignment and step 3 before
			// entering. Any other step leaves 0, so robot creation at 1 runs again.
			switch (step)
			{
				case 2:
					waitTime = 1;
					break;
				case 3:
					waitTime = 3;
					break;
			}
		}
		else if (battleType == (int)FightType.RobotFight)
		{
			switch (step)
			{
				case 2:
					waitTime = 1;
					break;
				case 3:
					waitTime = 3;
					break;
			}
		}
		DebugGame.Log("接盘倒计时:" + waitTime + "接盘步数:" + step + "接盘类型:" + battleType, DebugColor.Null);
		// Follows the same schedule as LaunchCountDown without updating the wait window.
		while (waitTime <= 30)
		{
			waitTime++;

			yield return new WaitForSeconds(1.0f);
			DebugGame.Log("接盘倒计时:" + waitTime + "接盘步数:" + step + "接盘类型:" + battleType, DebugColor.Null);
			if (battleType == (int)FightType.SingleFight)
			{
					if (waitTime == 19 && PhotonNetwork.room != null && !isEnter)
					{
						photonView.RPC("EnterGameScene", PhotonTargets.All);
						isEnter = true;
					}
	
					if (waitTime == 16)
					{
						SetAllTeamID();
					}
	
					if (waitTime == 13)
					{
						if (!MyIOPhotonListener.instance.IsOpenGuid || BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid != 1)
						{
							CreateRobotID();
						}
					}
	
					if (waitTime == 10)
					{
						DebugGame.Log("锁定房间");
						PhotonNetwork.room.IsVisible = false;//防止关闭房间的同时，因不可见加入到新房间
						PhotonNetwork.room.SetRoomMasterStep(1);
					}

			}
			else if (battleType == (int)FightType.TeamFight)
			{
				if (waitTime == 1)
				{
					CreateRobotID();
				}
				if (waitTime == 2)
				{
					SetAllTeamID();
				}

				if (waitTime == 4 && PhotonNetwork.room != null && !isEnter)
				{
					photonView.RPC("EnterGameScene", PhotonTargets.All);
					isEnter = true;
				}

			}
			else if (battleType == (int)FightType.RobotFight)
			{
				if (waitTime == 1)
				{
					CreateRobotID();
				}
				if (waitTime == 2)
				{
					SetAllTeamID();
				}

				if (waitTime == 4 && PhotonNetwork.room != null)
				{
					photonView.RPC("EnterGameScene", PhotonTargets.All);
				}


			}
		}
	}

	/// <summary>
	/// Gets the name of the room.获取地图名称
	/// </summary>
	/// <returns>The room name.</returns>
	IEnumerator GetRoomName()
	{
		do
		{
			// Re-reads the map name every 0.5 s until it is non-empty; OnLeftRoom stops this by
			// name.
			TargetMapName = PhotonNetwork.room.GetRoomMapName();
			yield return new WaitForSeconds(0.5f);

		} while (TargetMapName.Length < 1);
	}

	/// <summary>
	/// Waittings for join room.等待加入大厅
	/// </summary>
	/// <returns>The for join room.</returns>
	/// <param name="_roomName">Room name.</param>
	/// <param name="_rankLevel">Rank level.</param>
	/// <param name="_rankLvl">Rank lvl.</param>
	/// <param name="_friendNames">Friend names.</param>
	IEnumerator WaittingForJoinRoom(string _roomName, string _rankLevel, int _rankLvl, string[] _friendNames)
	{
		DebugGame.Log("开始等到加入大厅······", DebugColor.Yellow);
		// Waits frame by frame until OnJoinedLobby sets inLobby, because the kicked organizer must
		// be back in the lobby before creating a room.
		while (!inLobby)
		{
			yield return null;
		}
		CreatedRoomWithMyOptions(_roomName, _rankLevel, _rankLvl, _friendNames);
	}


	#endregion

	#region 游戏结束时进入成绩结算面板

	void GameOverCallBack()
	{
		DebugGame.Log("<Color=Cyan>执行游戏结束回调</Color>");
		// Flags the listener that results exist and hands it the end-of-match snapshot.
		MyIOPhotonListener.instance.IsBattleResultData = true;
		MyIOPhotonListener.instance.allPlayerDataList.Clear();
		MyIOPhotonListener.instance.allPlayerDataList = allPlayerDataList;
	}

	#endregion

	#region 各种玩法逻辑


	#region override系列方法

	//成功连接至云服务器
	public override void OnConnectedToMaster()
	{
		DebugGame.Log("成功连接云服务器Region:" + PhotonNetwork.networkingPeer.CloudRegion);
		if (isConnecting)
		{
			// The nickname is the numeric user id; later code parses NickName with int.Parse.
			PhotonNetwork.playerName = BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id.ToString();
			PhotonNetwork.JoinLobby(TypedLobby.Default);
		}

	}

	//加入大厅回调
	public override void OnJoinedLobby()
	{
		inLobby = true;
		DebugGame.Log("加入大厅成功！");
		base.OnJoinedLobby();
	}
	//离开大厅回调
	public override void OnLeftLobby()
	{
		inLobby = false;
		DebugGame.Log("离开大厅成功！");
		base.OnLeftLobby();
	}
	/// <summary>
	/// Raises the master client switched event.
	/// </summary>
	/// <param name="newMasterClient">New master client.</param>
	public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
	{
		DebugGame.Log("<Color=Cyan>更换房主为" + newMasterClient.NickName + "</Color>");
		//非房主客户端一直在等待更换房主，然后让新的房主运行协程内容
		//检查是否是加入房间而进行的换房主
		if (nowLevel == 0 && PhotonNetwork.isMasterClient)
		{

			StartCoroutine(LaunchCountDownOnSwitchMasterClient());

		}
	}

	/// <summary>
	/// Stops all other launch count down.
	/// </summary>
	public void StopAllOtherLaunchCountDown()
	{
		// Both stops rely on the coroutines having been started by name.
		StopCoroutine("LaunchCountDown");
		StopCoroutine("LaunchCountDownOnOtherClient");
	}

	//加入指定房间失败回调
	public override void OnPhotonJoinRoomFailed(object[] codeAndMsg)
	{

		BaseMgrSingleton<MgrTeam>.Instance.OnReConnectOpBak();

		// Photon passes the error code first and the message second.
		DebugGame.Log("<Color=Red>加入指定房间失败</Color>\nErrorCode = " + codeAndMsg[0] + "\n" + codeAndMsg[1]);
	}



	public bool OnPhotonRoomIsExist(string roomName)
	{
		// Linear search by name over the room list the lobby last reported.
		RoomInfo[] infos = PhotonNetwork.GetRoomList();
		foreach (var item in infos)
		{
			DebugGame.Log("获取到房间名：" + item.Name);
			if (item.Name == roomName)
			{
				return true;
			}
		};
		return false;
	}
	//随机加入房间失败回调
	public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
	{
		DebugGame.Log("<Color=Red>随机加入房间失败</Color>\nErrorCode = " + codeAndMsg[0] + "\n" + codeAndMsg[1]);
		// A failed random join creates a new room instead, but only while the team window is
		// shown.
		if (BaseWndSingleton<WndTeam, WndTeamMono>.Instance.IsShow)
		{
			BaseWndSingleton<WndTeam, WndTeamMono>.Instance.OnCreateRoom();
		}
	}


	//云服务器断线回调，同时需要清空标记位

	public override void OnDisconnectedFromPhoton()
	{
		DebugGame.LogError("与云服务断开连接");
        // Clearing the flag means a later connection joins the lobby only after Connect is called
        // again.
        isConnecting = false;
	}

	//加入指定房间成功回调OnJoinedRoom()<–(JoinRandomRoom()
	public override void OnJoinedRoom()
	{
		// On join: sync the map if reconnecting, report the room name (skipped for a guide-mode
		// master), push local data, and decide between reconnect and fresh entry from the stored
		// JSON. Then fetch the map name and restart the countdown that matches this client's role.
		string roomName = PhotonNetwork.room.Name;
		DebugGame.Log("<Color=Green>成功加入房间" + roomName + "</Color>");
		if (BaseMgrSingleton<MgrTeam>.Instance.GetIsCanConnect())
		{
			//断线重连处理
			ReconnectLoadRoomMap();
		}
		//检查是否是引导地图，只有引导地图中使用
		if (PhotonNetwork.isMasterClient)
		{
			if (MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1)
			{

			}
			else
			{
				BaseMgrSingleton<MgrTeam>.Instance.SendRoomNameToTeamRoom(roomName);
			}
		}
		else
		{
			//非房主发送房间名
			BaseMgrSingleton<MgrTeam>.Instance.SendRoomNameToTeamRoom(roomName);
		}
		//发送自己请求的技能Id
		masterSkillAndHeroID_Dic.Clear();
		BaseMgrSingleton<MgrTeam>.Instance.OnSynchroData();
		//检查重连数据。

		string json = PhotonNetwork.room.GetJson(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id);
		// A stored JSON entry for this user means the player was already placed in this room. The
		// old team is restored and no new data is written.
		if (json != null)
		{
			onReconnect = true;
			DebugGame.LogError("处于退出房间重连状态，重连数据尚未处理");
			//处理玩家之前被分配到的队伍。并刷新颜色。
			Dictionary<int, int> teamIDDic = PhotonNetwork.room.GetTeamID_Dic();
			if (teamIDDic.ContainsKey(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id))
			{
				localPlayerTeamID = teamIDDic[BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id];
			}
			else
			{
				localPlayerTeamID = 0;
				DebugGame.LogError("未获取到分配队伍数据请检查！！");//获取不到就先默认

			}

			DebugGame.Log("初始化血条颜色ppData.TeamID:" + localPlayerTeamID);
			// The key here is the team index itself. In each case the local team's slot receives
			// the same first colour value and the other two slots get the remaining values.
			switch (localPlayerTeamID)
			{
				case 0:
					BaseMgrSingleton<MgrTeam>.Instance._teamColor_0 = "5EEE3CFF";
					BaseMgrSingleton<MgrTeam>.Instance._teamColor_1 = "E70000FF";
					BaseMgrSingleton<MgrTeam>.Instance._teamColor_2 = "FF00E3FF";
					break;
				case 1:
					BaseMgrSingleton<MgrTeam>.Instance._teamColor_0 = "E70000FF";
					BaseMgrSingleton<MgrTeam>.Instance._teamColor_1 = "5EEE3CFF";
					BaseMgrSingleton<MgrTeam>.Instance._teamColor_2 = "FF00E3FF";
					break;

				case 2:
					BaseMgrSingleton<MgrTeam>.Instance._teamColor_2 = "5EEE3CFF";
					BaseMgrSingleton<MgrTeam>.Instance._teamColor_1 = "E70000FF";
					BaseMgrSingleton<MgrTeam>.Instance._teamColor_0 = "FF00E3FF";
					break;
			}

		}
		else
		{
			onReconnect = false;

			// In a team fight, a user found in the team dictionary goes in with its 1-based teamId
			// minus one. Otherwise roomId becomes the grouping key that SetAllTeamID uses to keep
			// parties together.
			if (BaseMgrSingleton<MgrTeam>.Instance.GetCurrBattleType() == (int)FightType.TeamFight)
			{
				if (BaseMgrSingleton<MgrTeam>.Instance.teamDic.ContainsKey(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id))
				{
					TeamItemInfo tTeamItemInfo = BaseMgrSingleton<MgrTeam>.Instance.teamDic[BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id];

					SendPPDataToRoomData(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleName, false, GetChosenHeroID(), ChosenSkillTypeList[0], ChosenSkillTypeList[1], ChosenSkillTypeList[2], ChosenSkillTypeList[3], tTeamItemInfo.teamId - 1);
				}
				else
				{
					SendPPDataToRoomData(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleName, false, GetChosenHeroID(), ChosenSkillTypeList[0], ChosenSkillTypeList[1], ChosenSkillTypeList[2], ChosenSkillTypeList[3], BaseMgrSingleton<MgrTeam>.Instance.roomId);
				}
			}
			else
			{
				//同时保存其它数据进入PhotonNetwork.room.CustomProperties。
				SendPPDataToRoomData(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleName, false, GetChosenHeroID(), ChosenSkillTypeList[0], ChosenSkillTypeList[1], ChosenSkillTypeList[2], ChosenSkillTypeList[3], BaseMgrSingleton<MgrTeam>.Instance.roomId);
			}

		}




		// The master already knows the map from OnCreatedRoom; other clients poll for it.
		if (TargetMapName.Length < 1)
		{
			StartCoroutine("GetRoomName");
		}

		// Both countdowns are stopped first, so a rejoin never leaves two of them running.
		StopCoroutine("LaunchCountDown");
		StopCoroutine("LaunchCountDownOnOtherClient");
		if (PhotonNetwork.isMasterClient)
		{
			StartCoroutine("LaunchCountDown",WaittingEnterRoomTime);
		}
		else
		{
			StartCoroutine("LaunchCountDownOnOtherClient",WaittingEnterRoomTime);
		}

		//表示当前正在战斗中
		BaseMgrSingleton<MgrTeam>.Instance.SetIsBattleStart(true);
	}


	/// <summary>
	/// Sends the PP data to room data.非Master端向Master发送个人信息存储
	/// </summary>
	/// <returns>The PP data to room data.</returns>
	/// <param name="_playerID">_player I.</param>
	/// <param name="_nickName">_nick name.</param>
	/// <param name="_heroId">_hero identifier.</param>
	/// <param name="_skillId1">_skill id1.</param>
	/// <param name="_skillId2">_skill id2.</param>
	/// <param name="_skillId3">_skill id3.</param>
	/// <param name="_heroSkillId">_ hero skill identifier.</param>
	/// <param name="teamId">Team identifier.</param>
	public PlayPrivateData SendPPDataToRoomData(int _playerID, string _nickName, bool isRobot,int _heroId, int _skillId1, int _skillId2, int _skillId3, int _heroSkillId, int teamId = 0, bool needSend = true)
	{
		// The skill order is three actives followed by the hero skill. With needSend false the
		// record is only returned and nothing is written to the room.
		PlayPrivateData ppData = new PlayPrivateData();
		ppData.PlayerID = _playerID;
		ppData.NickName = _nickName;
		ppData.isRobot = isRobot;
		ppData.HeroID = _heroId;
		ppData.TeamID = teamId;
		ppData.SkillIDList.Add(_skillId1);
		ppData.SkillIDList.Add(_skillId2);
		ppData.SkillIDList.Add(_skillId3);
		ppData.SkillIDList.Add(_heroSkillId);

		//非房主可能由于全球服务器Lagging，没有收到数据而发送数据导致无法进入房间重连！
		if (needSend)
		{
			string jsonValue = JsonUtility.ToStringForJS(ppData.ToJson());
			PhotonNetwork.room.SetJson(_playerID, jsonValue);
		}

		return ppData;
	}

	/// <summary>
	/// 创建房间后的回调，可以在里面写一些房间初始化逻辑
	/// </summary>
	public override void OnCreatedRoom()
	{
		// Step 0 is recorded first, so a new master starting here begins the single-fight schedule
		// at 9.
		PhotonNetwork.room.SetRoomMasterStep(0);
		DebugGame.Log("<Color=Blue>---------------创建房间回调，理应房主才能看到，如果非房主客户端看到则需改变调用逻辑！---------------</Color>");
		Dictionary<int, int> teamDic = new Dictionary<int, int>();
		string roomMap = string.Empty;
		//所有本地玩家数据都赋值过了之后开始生成地图随机信息！
		if (MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1)
		{
			// Guide mode stores no map name, because EnterGameScene loads the guide scene by a
			// fixed name.
			roomMap = string.Empty;
		}
		else
		{
			roomMap = BaseRefDataSingleton<RefMapList>.Instance.GetRandomMapInfo().mapName;
		}
		TargetMapName = roomMap;
		Dictionary<int, int> teamIDDic = new Dictionary<int, int>();
		Dictionary<int, int> TeamSortDic = GetRandomPosID_Dic();
		//存储到属性值中进入客户端
		ExitGames.Client.Photon.Hashtable roomInfo = new ExitGames.Client.Photon.Hashtable() {
			{RoomDataExtensions.RoomMap,roomMap },
			{RoomDataExtensions.TeamID_Dic,teamIDDic},
			{RoomDataExtensions.TeamPosID_Dic,TeamSortDic},
		};
		PhotonNetwork.room.SetCustomProperties(roomInfo);
		if (BaseMgrSingleton<MgrTeam>.Instance.GetCurrBattleType() == (int)FightType.RobotFight)
		{
			// Closing the room stops anyone from joining. Hiding it in a team fight only keeps it
			// out of random matchmaking while it can still be joined by name. Both record step 1.
			PhotonNetwork.room.IsOpen = false;
			PhotonNetwork.room.SetRoomMasterStep(1);
		}
		else if (BaseMgrSingleton<MgrTeam>.Instance.GetCurrBattleType() == (int)FightType.TeamFight)
		{
			PhotonNetwork.room.IsVisible = false;
			PhotonNetwork.room.SetRoomMasterStep(1);
		}
	}

	//断线重连第一端
	public override void OnPhotonPlayerConnected(PhotonPlayer player)
	{
		// A returning player is removed from the disconnected list.
		int playerID = int.Parse(player.NickName);
		if (disconnectPlayerList.Contains(playerID))
		{
			disconnectPlayerList.Remove(playerID);
		}
	}

	//玩家断开连接  used for reconnecting players.
	public override void OnPhotonPlayerDisconnected(PhotonPlayer player)
	{
		DebugGame.Log("<Color=Blue>失去连接，玩家：</Color>" + player.NickName);
		//使用disconnectPlayerList 保证断网不丢数据
		int playerID = int.Parse(player.NickName);
		if (!disconnectPlayerList.Contains(playerID))
		{
			disconnectPlayerList.Add(playerID);
		}
		//字段归null
		if (PhotonNetwork.isMasterClient)
		{
			//　检查当前是否是启动房间倒计时的阶段。如果不是则不清空。。。
			if (nowLevel == 0)
			{
				PhotonNetwork.room.SetJson(playerID, null);
				DebugGame.Log("<Color=Blue>清空玩家数据：</Color>" + player.NickName);
			}

		}
	}


	/// <summary>
	/// ~离开当前房间要回调方法，可以在里面清空数据
	/// </summary>
	public override void OnLeftRoom()
	{
		//必须要有
		//清空重连队列
		disconnectPlayerList.Clear();

		//房间中存储队伍信息的数组，用于保证三支队伍人数相同为3
		teamSize = new int[] { 0, 0, 0 };
		// Also stops the match timer and map polling, and clears the map name so that the next
		// room fetches its own.
		RobotIDs.Clear();
		StopCoroutine("gameTimeCountDown");
		StopCoroutine("GetRoomName");

		TargetMapName = string.Empty;
	}


	#endregion

	#region RPC
	//RPC进入游戏场景
	[PunRPC]
	void EnterGameScene()
	{

		// Runs on every client. It records the start time for the match timer, resolves the local
		// team, and looks up that team's spawn position. It then colours health bars by that
		// position, reports the battle, and loads the guide scene or the stored map.
		GameStartTime = (int)Time.realtimeSinceStartup;


		Dictionary<int, int> teamIDDic = PhotonNetwork.room.GetTeamID_Dic();
		if (teamIDDic.ContainsKey(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id))
		{
			localPlayerTeamID = teamIDDic[BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id];
		}
		else
		{
			localPlayerTeamID = 0;
			DebugGame.LogError("未获取到分配队伍数据请检查！！");//获取不到就先默认
		}
		//检查随机队伍生成回调
		Dictionary<int, int> SortDic = PhotonNetwork.room.GetTeamPosID_Dic();
		// The colour switch uses the spawn position from the permutation, not the team index used
		// in OnJoinedRoom.
		int index = SortDic[localPlayerTeamID];
		DebugGame.Log("初始化血条颜色ppData.TeamID:" + index);
		//为血条ui赋值颜色
		switch (index)
				{
					case 0:
						BaseMgrSingleton<MgrTeam>.Instance._teamColor_0 = "5EEE3CFF";
						BaseMgrSingleton<MgrTeam>.Instance._teamColor_1 = "FFAE00FF";
						BaseMgrSingleton<MgrTeam>.Instance._teamColor_2 = "FF00E3FF";
						break;
					case 1:
						BaseMgrSingleton<MgrTeam>.Instance._teamColor_0 = "FFAE00FF";
						BaseMgrSingleton<MgrTeam>.Instance._teamColor_1 = "5EEE3CFF";
						BaseMgrSingleton<MgrTeam>.Instance._teamColor_2 = "FF00E3FF";
						break;
		
					case 2:
						BaseMgrSingleton<MgrTeam>.Instance._teamColor_2 = "5EEE3CFF";
						BaseMgrSingleton<MgrTeam>.Instance._teamColor_1 = "FFAE00FF";
						BaseMgrSingleton<MgrTeam>.Instance._teamColor_0 = "FF00E3FF";
						break;
				}

		//在每次触发载入地图之前发送组队时自己的信息给服务器！
		BaseMgrSingleton<MgrTeam>.Instance.ReqSendBattleInfoToUser(PhotonNetwork.room.PlayerCount);
		if (MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1)
		{
			PhotonNetwork.LoadLevel("PunBasics-Room for Guid");
		}
		else
		{
			PhotonNetwork.LoadLevel(TargetMapName);
		}
	}

	[PunRPC]
	void AddScoreToPlayer(int[] scoreArray, bool isRobot, int targetID)
	{
		//接收击杀和死亡分数
		PlayerCtrl targetCtrl = LocalPlayerCtrl;
		// The target is the local player's controller unless the RPC is marked as being for a
		// robot.
		if (isRobot)
		{
			//target不是本地玩家就说明是机器人
			targetCtrl = RoomDataGuiShow.instance.GetPlayerCtrl(targetID);
		}
		// The score string holds three '@'-separated integers. Example: "2@1@30" plus [1, 0, 10]
		// becomes "3@1@40".
		string ppScore = targetCtrl.ppDataScoreStr;
		string[] currentScores = ppScore.Split('@');
		scoreArray[0] += int.Parse(currentScores[0]);
		scoreArray[1] += int.Parse(currentScores[1]);
		scoreArray[2] += int.Parse(currentScores[2]);
		string value = scoreArray[0] + "@" + scoreArray[1] + "@" + scoreArray[2];
		DebugGame.Log("当前客户端接到" + targetID + "分数信息:" + value);
		targetCtrl.ppDataScoreStr = value;

	}

	/// <summary>
	/// Loads the room map.非房主同步地图
	/// </summary>
	/// <returns>The room map.</returns>
	[PunRPC]
	void LoadRoomMap()
	{
		// Only reports a missing map name; it loads nothing.
		if (TargetMapName.Length < 1)
		{
			DebugGame.LogError("未获取到地图名称");
		}

	}
	[PunRPC]
	void AddDyingMsg(string killer, string beKilled, int times)
	{
		//击杀播报信息发送
		List<string> msg = new List<string>();
		// The order must be killer, victim, streak, because Update reads the entries by index.
		msg.Add(killer);
		msg.Add(beKilled);
		msg.Add(times.ToString());
		KillMsgQueue.Enqueue(msg);
	}

	/// <summary>
	/// Reconnects the by kicked.踢出房间重连
	/// </summary>
	/// <param name="allPlayerNames">All player names.</param>
	[PunRPC]
	void LeaveRoomAndReJoin(string[] allPlayerNames, bool isMaster)
	{
		DebugGame.Log("接收到踢出房间重新加入通知，玩家个数：" + allPlayerNames.Length + "|是否是组织者：" + isMaster, DebugColor.Cyan);
		// Every kicked player leaves. Only the one flagged isMaster then creates a new room
		// listing the others as expected users, once it is back in the lobby.
		PhotonNetwork.LeaveRoom();
		if (allPlayerNames.Length < 2)
		{
			Debug.LogError("踢出房间数据出错！!");
			return;
		}
		if (isMaster)
		{
			// Sized on the assumption that the local name appears exactly once in the list.
			string[] reJoinNames = new string[allPlayerNames.Length - 1];//总人数减去自己
			int index = 0;
			//剔除本地玩家
			for (int i = 0; i < allPlayerNames.Length; i++)
			{
				if (allPlayerNames[i] != PhotonNetwork.player.NickName)
				{
					reJoinNames[index] = allPlayerNames[i];
					index++;
				}
			}


			RefRank curRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.PlayerRanking);
			// The room name combines the user id and a timestamp.
			string _roomName = "room_" + BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id + "_" + BaseMgrSingleton<MgrTeam>.Instance.GenerateTimeStamp();

			StartCoroutine(WaittingForJoinRoom(_roomName, "RankLevel", curRank.levelRank, reJoinNames));
		}

	}
	#endregion

	#endregion

	#region 其它关卡的处理脚本{断线重连}

	//如果是断线重连，同步地图信息
	public void ReconnectLoadRoomMap()
	{
		// Takes the map name straight from the room properties, so a reconnecting client can load
		// the same map.
		TargetMapName = PhotonNetwork.room.GetRoomMapName();
		if (TargetMapName.Length < 1)
		{
			DebugGame.LogError("未获取到地图名称");
		}
	}
	//关卡载入回调
	void CalledOnLevelWasLoaded(int level)
	{
		// Returning to build index 0 runs the queued game-over callback once and then clears it.
		nowLevel = level;
		DebugGame.Log("nowLevel=" + level);
		if (level == 0)
		{
			if (GameOverDelegate != null)
			{
				//级别变为0，则需要执行游戏结束回调。
				GameOverDelegate();
				ClearGameOverDelegate();
			}


		}
	}
	void OnSceneLoaded(Scene scene, LoadSceneMode loadingMode)
	{
		// Passes the loaded scene's build index on as the level number.
		CalledOnLevelWasLoaded(scene.buildIndex);
	}
	public void OnDisable()
	{
		// Matches the sceneLoaded subscription made in Awake.
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}
	#endregion

}
