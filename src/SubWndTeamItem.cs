/*
 * Shows one member slot in the team room, with name, rank text and icon, a room-owner marker, the
 * three chosen skill icons and a 3D hero model under an anchor. The local player's slot gets an
 * edit button. Unless that player owns the room, the slot also gets a ready or cancel-ready button
 * that sends the new state to the team manager. Other members show a ready marker instead. The
 * owner is the member whose userId equals roomId. The model is fetched through a callback and
 * replaces the previous instance each time SetData runs.
 */
using UnityEngine;
using IO.Operations;

public class SubWndTeamItem : BaseSubWndItem<WndTeamItemMono>
{ 
	public int GetUserId { get { return _userId; } }

    private int _userId;
    private TeamItemInfo _itemInfo;
    /// <summary>
    /// Hero model instance currently shown in this slot; destroyed and replaced on each model load.
    /// </summary>
    private GameObject model;

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        CommonFunction.SetButtonClick(mono.editBtn, OnClickEdit);
        // Both ready buttons share one handler, which tells them apart by GameObject name.
        CommonFunction.SetButtonClick(mono.isReadyObj, OnClickReadyObj);
        CommonFunction.SetButtonClick(mono.isReadyCancelObj, OnClickReadyObj);
    }
    public void SetData(TeamItemInfo _info)
    {
        _itemInfo = _info;
        _userId = _info.userId;
        CommonFunction.SetText(mono.friendName, _info.roleName);
        CommonFunction.SetText(mono.friendLevel, CommonFunction.GetRankShowDes(_info.playerRanking));
        CommonFunction.SetText(mono.Txt_Rank, CommonFunction.GetRankShowDes(_info.playerRanking));
        CommonFunction.SetIcon(mono.Img_rank, CommonFunction.GetRankIconName(_info.playerRanking));
        //显示房间主标记
        CommonFunction.SetObjActive(mono.Obj_RoomMaster, _info.userId == _info.roomId);

        // Own slot: the edit button replaces the ready marker; the player's own state is shown by
        // the ready buttons set below.
        if (_info.userId == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
        {
            CommonFunction.SetObjActive(mono.editBtn, true);
            CommonFunction.SetObjActive(mono.Obj_Ready, false);
        }
        else
        {
            CommonFunction.SetObjActive(mono.editBtn, false);
            CommonFunction.SetObjActive(mono.Obj_Ready, _info.IsReady);
        }
        SetSkillInfo();

        //设置状态显示
        CommonFunction.SetObjActive(mono.isReadyObj, false);
        CommonFunction.SetObjActive(mono.isReadyCancelObj, false);
        // The owner check must come first, otherwise the room owner would also fall into the next
        // branch and get ready buttons.
        if (_info.roomId == _info.userId && _info.userId == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
        {
            //自己是房主  无状态显示
        }
        else if (_info.userId == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
        {
            //如果改状态是未准备   那么显示未准备但是可以点击
            if (_info.IsReady)
            {
                // Already ready shows only the cancel button; not ready shows only the ready
                // button.
                CommonFunction.SetObjActive(mono.isReadyCancelObj, true);
            }
            else {
                CommonFunction.SetObjActive(mono.isReadyObj, true);
            }
        }

        // Each callback destroys the current model before instantiating the new one, so a single
        // model stays under the anchor.
        BaseMgrSingleton<MgrModel>.Instance.GetModelObj(_info.heroModel, (UiModelItem item) =>
        {
            {
                GameObject.Destroy(model);
                model = GameObject.Instantiate(item.obj);
                var _modelMono = model.GetComponent<ModelMono>();
				// ModelMono is disabled on this copy, whereas the robot match window enables it.
				_modelMono.enabled = false;
                model.transform.SetParent(mono.Obj_ModelAnchors.transform);
                Vector3 pos = model.transform.localPosition;
                // Placed at local z -999 with x and y zeroed, centred on the anchor.
                pos.z = -999f;
                pos.x = 0;
                pos.y = 0;
                model.transform.localPosition = pos;
                Vector3 _scale = model.transform.localScale;
                // The uniform scale comes from the team window, so every slot uses the same size.
                _scale.x = BaseWndSingleton<WndTeam, WndTeamMono>.Instance.mono.modelScale;
                _scale.y = BaseWndSingleton<WndTeam, WndTeamMono>.Instance.mono.modelScale;
                _scale.z = BaseWndSingleton<WndTeam, WndTeamMono>.Instance.mono.modelScale;
                model.transform.localScale = _scale;
                Transform[] ts = model.GetComponentsInChildren<Transform>();
                foreach (var t in ts)
                {
                    // Layer 5 is Unity's built-in UI layer; every child transform is moved onto
                    // it.
                    t.gameObject.layer = 5;
                }
            }
        });
    }

    public void SetSkillInfo()
    {
		// A null skill id leaves the previous icon in place; the id string is parsed as an integer
		// before lookup.
		if (_itemInfo.skillId1 != null)
			CommonFunction.SetIcon(mono.itemSkill_1, BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(int.Parse(_itemInfo.skillId1)).skillIcon);
        if (_itemInfo.skillId2 != null)
            CommonFunction.SetIcon(mono.itemSkill_2, BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(int.Parse(_itemInfo.skillId2)).skillIcon);
        if (_itemInfo.skillId3 != null)
            CommonFunction.SetIcon(mono.itemSkill_3, BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(int.Parse(_itemInfo.skillId3)).skillIcon);
    }

    public void SetInfoReadyVisible()
    {
        // Hides only the ready button; the cancel button is left as it is.
        CommonFunction.SetObjActive(mono.isReadyObj, false);
    }

    public override void Show()
    {
        base.Show();
    }
    public override void Hide()
    {
        base.Hide();
    }
    public override void Discard()
    {
        base.Discard();
    }
    void OnClickEdit(GameObject obj)
    {
        BaseWndSingleton<WndHeroEdit, WndHeroEditMono>.Instance.OnOpen();
        BaseWndSingleton<WndHeroEdit, WndHeroEditMono>.Instance.SetInfo();
        // Asks the team window to hide its models while the hero editor is open.
        BaseWndSingleton<WndTeam, WndTeamMono>.Instance.ShowModel(false);
    }


    /// <summary>
    /// 处理房间内的人准备的状态
    /// </summary>
    /// <param name="obj"></param>
    void OnClickReadyObj(GameObject obj)
    {
        //只能点自己的
        if (_itemInfo.userId != BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
        {
            // Clicks on other members' slots are ignored.
            return;
        }

        // The names must match the button objects; any other name sends nothing.
        if (obj.name == "Button_ready")
        {
            BaseMgrSingleton<MgrTeam>.Instance.ReqSendReadyInfoToUser(true);
        }
        else if (obj.name == "Button_ready_cancel")
        {
            BaseMgrSingleton<MgrTeam>.Instance.ReqSendReadyInfoToUser(false);
        }
    }

    public void ShowModel(bool _isShow)
    {
        // Toggles the anchor object, which hides or shows the model parented under it.
        CommonFunction.SetObjActive(mono.Obj_ModelAnchors, _isShow);
    }
}
