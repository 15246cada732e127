using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 被动技能触摸事件脚本
/// </summary>
public class SkillPassiveCompoent : MonoBehaviour
{
    /// <summary>
    /// 天赋实现按钮
    /// </summary>
    [Tooltip("被动技能专用")]
    public GameObject skillButton;
    /// <summary>
    /// 图标
    /// </summary>
    public Image skillImage;
    /// <summary>
    /// 技能等级
    /// </summary>
    public Text skillLvl;
    /// <summary>
    /// 技能名
    /// </summary>
    public Text skillName;
    /// <summary>
    /// 玩家控制器
    /// </summary>
    private PlayerCtrl localPlayerCtrl;
    /// <summary>
    /// 被动技能参考表数据
    /// </summary>
    private RefSkill refSkill;
    /// <summary>
    /// 设置人物角色控制器
    /// </summary>
    /// <param name="_playerCtrl"></param>
    public void SetPlayerCtrl(PlayerCtrl _playerCtrl)
    {
        localPlayerCtrl = _playerCtrl;
    }
    /// <summary>
    /// 获取人物角色控制器
    /// </summary>
    /// <returns></returns>
    public PlayerCtrl GetPlayerCtrl()
    {
        return localPlayerCtrl;
    }
    /// <summary>
    /// 设置被动技能参考表接口
    /// </summary>
    /// <param name="_refSkill"></param>
    public void SetRefSkill(RefSkill _refSkill)
    {
        refSkill = _refSkill;
    }
    /// <summary>
    /// 获取被动技能参考表数据
    /// </summary>
    /// <returns></returns>
    public RefSkill GetRefSkill()
    {
        return refSkill;
    }


}
