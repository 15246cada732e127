/*
 * Input manager that only stores the MgrMain passed to Init by MgrMain.Start; OnUpdate has an
 * empty body.
 */
using UnityEngine;

/// <summary>
/// 输入管理器
/// </summary>
public class MgrInputController : BaseMgrSingleton<MgrInputController>
{
    private Vector3 PressPos;
    private Vector3 UpPos;
    private SliderControl sliderControl;

    private float YOffset;

    private bool isPress;

    public MgrMain mgrMain;

    public void Init(MgrMain _mgrMain)
    {
        mgrMain = _mgrMain;
    }
	
    public void OnUpdate()
    {
    }
}
