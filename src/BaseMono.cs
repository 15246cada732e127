using UnityEngine;
/// <summary>
/// 每个界面所挂脚本的父类
/// </summary>
public class BaseMono : MonoBehaviour {

    /// <summary>
    /// 是否Main界面生成时，初始跟随主界面消失
    /// 例如：留在大世界主界面中的功能模块的界面将设置为false
    /// </summary>
    public bool isALLWnd = true;

}
