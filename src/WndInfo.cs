/*
 * Profile editor for name, signature and sex. OnSave sends the values to MgrLogin.UpdateUserInfo
 * as a JsonValue with RoleName, RoleSign and UserSex, then closes the window.
 */
using IO.Operations;
using UnityEngine;

public class WndInfo : BaseWndSingleton<WndInfo,WndInfoMono>
{

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.Btn_Back, obj => 
            {
                OnClose();
            });

        CommonFunction.SetButtonClick(mono.Btn_Save, OnSave);

        // Only the male toggle has a listener, and it only plays the click sound.
        mono.Tog_Man.onValueChanged.AddListener((isOn) =>
            {
                OnTog_Changed(isOn);
            });

    }

    public override void OnOpen()
    {
        base.OnOpen();

        // Inputs start empty; a field left empty on save keeps the stored value.
        mono.Ipt_Name.text = string.Empty;
        mono.Ipt_Sign.text = string.Empty;
        // Unknown sex is shown as Man, so saving without changing it stores Man.
        mono.Tog_Man.isOn = BaseMgrSingleton<MgrLogin>.Instance.UserInfo.userSex == UserSexType.Man || BaseMgrSingleton<MgrLogin>.Instance.UserInfo.userSex == UserSexType.Unknown;
        mono.Tog_Women.isOn = BaseMgrSingleton<MgrLogin>.Instance.UserInfo.userSex == UserSexType.Women;

    }

    public override void OnClose()
    {
        base.OnClose();
    }


    private void OnTog_Changed(bool _isOn)
    {
        MgrMusic.Instance.SoundPlayShot(MusicType.Clip_Click, 1f);
    }

    private void OnSave(GameObject obj)
    {

        // Sex depends only on Tog_Man: off means Women.
        UserSexType sex = mono.Tog_Man.isOn ? UserSexType.Man : UserSexType.Women;

        JsonValue js = new JsonValue();
        string roleName = mono.Ipt_Name.text;
        string roleSign = mono.Ipt_Sign.text;

        if(roleName.Equals(string.Empty))
        {
            roleName = BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleName;
        }

        js.Add("RoleName", roleName);

        if(roleSign.Equals(string.Empty))
        {
            roleSign = BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleSign;
        }

        js.Add("RoleSign", roleSign);
        // Sent as the enum's integer value.
        js.Add("UserSex", (int)sex);


        BaseMgrSingleton<MgrLogin>.Instance.UpdateUserInfo(js);

        OnClose();
    }

}
