/*
 * Gathers the per-button parts a skill needs: joystick, cooldown clock, optional click button,
 * icon and cover objects. SkillEventComponent reads them through its skillJs field. Awake hides
 * the silence overlay, or logs an error when the overlay is not assigned.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 为摇杆提供一个释放,指示技能的接口,比如操作手柄开启指示器需要记录位置和调整方向
/// </summary>
public class SkillJsComponent : MonoBehaviour
{
    /// <summary>
    /// 技能对应摇杆
    /// </summary>
    public NORRIVIK_JoyStick Js;
    /// <summary>
    /// 技能对应时钟控件
    /// </summary>
    public SkillClockSystem skillClock;
    /// <summary>
    /// 非摇杆单击技能专用
    /// </summary>
    [Tooltip("非摇杆单击技能专用")]
    public Button skillButton;
    /// <summary>
    /// 挂载在摇杆下方接受事件,NORRIVIK_JoyStick脚本会在是否有这个子元素和这个脚本，决定是一次性技能
    /// 还是摇杆技能
    /// </summary>
    [HideInInspector]
    public SkillEventComponent skillEventComponent;

    [Tooltip("沉默遮罩")]
    public Transform slienceShow_Trans;

    public Image skillImage;

    public GameObject Obj_SkillCover;
    //天赋技能按钮释放界面遮罩显隐
    public GameObject Obj_HeroSkillCover;


    private void Awake()
    {
        if (slienceShow_Trans != null)
        {
            slienceShow_Trans.gameObject.SetActive(false);
        }
        else
        {
            DebugGame.LogError("请配置技能按钮沉默图片！");
        }
    }
}
