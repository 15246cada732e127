/*
 * One selectable head icon in WndIcon's grid. Its check mark starts on the player's current
 * RoleIcon. A click reports the icon name to WndIcon, which calls SetToggle on every item so only
 * the items with that name stay checked.
 */
using UnityEngine;

public class SubWndIconItem : BaseSubWndItem<WndIconItemMono>
{
    private string iconName;
    
    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);

        CommonFunction.SetButtonClick(mono.gameObject, OnClick);
        CommonFunction.SetObjActive(mono.Obj_Toggle, false);

    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void SetData(RefHeadIcon _refIcon)
    {
        this.iconName = _refIcon.iconName;
        CommonFunction.SetIcon(mono.Icon, _refIcon.iconName);
        CommonFunction.SetObjActive(mono.Obj_Toggle, _refIcon.iconName == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleIcon);
    }


    private void OnClick(GameObject obj)
    {
        WndIcon.Instance.OnSetSelect(iconName);

    }

    public void SetToggle(string _IconName)
    {
        CommonFunction.SetObjActive(mono.Obj_Toggle, _IconName.Equals(iconName));
    }
    
}
