/*
 * Settings window that mirrors options held on MgrMusic into toggles and writes changes back.
 * OnOpen loads each toggle from MgrMusic. Each change handler plays a click sound, saves the
 * choice in PlayerPrefs as 1 or 0 and then calls a MgrMusic reset method. The window also switches
 * between two tabbed panels and sends a player report to the server, built from six check boxes
 * and a free-text field.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using IO.Operations;

public class WndSetting : BaseWndSingleton<WndSetting, WndSettingMono>
{

    /// <summary>
    /// The last quality level applied here, 0 to 2. OnValueChanged compares against it so the
    /// notice appears only when the level actually changes.
    /// </summary>
    int curQuality = 0;

    #region 重写基类方法

    UnityEngine.Animator Anim;

    /// <summary>
    /// 初始化方法
    /// </summary>
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        // 关闭按钮
        CommonFunction.SetButtonClick(mono.Btn_Back, (obj) =>
        {
            OnClose();
        });
        //游戏背景音乐开关Toggle监听
        mono.Tog_MusicBg.onValueChanged.AddListener((isOn) => { OnMusicBgValueChanged(isOn); });
        //游戏音效开关Toggle监听
        mono.Tog_Music.onValueChanged.AddListener((isOn) => { OnMusicValueChanged(isOn); });
        mono.Tog_Fps.onValueChanged.AddListener((isOn) => { OnTog_FpsValueChanged(isOn); });
        mono.Tog_Ping.onValueChanged.AddListener((isOn) => { OnTog_PingValueChanged(isOn); });

        // Both operation toggles are cleared before the listener is attached, so this reset does
        // not fire OnOpFixChanged. Only Tog_OperationFix has a listener.
        mono.Tog_OperationFix.isOn = false;
        mono.Tog_OperationMove.isOn = false;
        mono.Tog_OperationFix.onValueChanged.AddListener((isOn) => { OnOpFixChanged(isOn); });

        // 举报相关
        CommonFunction.SetButtonClick(mono.Btn_Report, OnReport);

        foreach (Toggle tog in mono.Tog_Tab)
        {
            // Each lambda captures the loop's toggle, so the handler receives the tab that
            // changed.
            tog.onValueChanged.AddListener((isOn) => { OnTabValueChanged(isOn, tog.gameObject); });
        }

        Anim = mono.gameObject.GetComponent<UnityEngine.Animator>();

    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();
        // Setting isOn fires the listeners added in OnInit whenever the value differs, so opening
        // the window can play the click sound and rewrite the same PlayerPrefs values.
        mono.Tog_MusicBg.isOn = MgrMusic.Instance.isPlayBGM;
        mono.Tog_Music.isOn = MgrMusic.Instance.isPlayClip;
        mono.Tog_Fps.isOn = MgrMusic.Instance.isShowFps;
        mono.Tog_Ping.isOn = MgrMusic.Instance.isShowPing;
        // BattleOpType false means Fix on and Move off; true is the reverse.
        mono.Tog_OperationFix.isOn = !MgrMusic.Instance.BattleOpType;
        mono.Tog_OperationMove.isOn = MgrMusic.Instance.BattleOpType;
        mono.Ipt_Other.text = string.Empty;
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Anim is fetched in OnInit, so this must not be called before the window is initialised.
    /// </summary>
    public void PlayAnim()
    {
        Anim.Play("Open");
    }

    #endregion 

    #region 自定义方法

    /// <summary>
    /// Maps Toggle_1, Toggle_2 and Toggle_3 to quality levels 0, 1 and 2, applies the level through
    /// QualitySettings and saves it under GameQualityLevel. Switching a toggle off does nothing.
    /// Example: with curQuality 0, Toggle_3 applies level 2, shows the notice and sets curQuality
    /// to 2.
    /// </summary>
    void OnValueChanged(bool _isOn, GameObject _obj)
    {
        if (_isOn)
        {
            int tmp_currQuality = 0;
            //设置画质
            switch (_obj.name)
            {
                case "Toggle_1":
                    {
                        QualitySettings.SetQualityLevel(0);
                        PlayerPrefs.SetInt("GameQualityLevel", 0);
                        tmp_currQuality = 0;
                        break;
                    }
                case "Toggle_2":
                    {
                        QualitySettings.SetQualityLevel(1);
                        PlayerPrefs.SetInt("GameQualityLevel", 1);
                        tmp_currQuality = 1;
                        break;
                    }
                case "Toggle_3":
                    {
                        QualitySettings.SetQualityLevel(2);
                        PlayerPrefs.SetInt("GameQualityLevel", 2);
                        tmp_currQuality = 2;
                        break;
                    }
            }
            if (curQuality != tmp_currQuality)
            {
                CommonFunction.ShowHit(BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage("QualityChanging"));
                curQuality = tmp_currQuality;
            }
        }
    }


    /// <summary>
    /// 背景音乐开关
    /// </summary>
    /// <param name="_isOn"></param>
    void OnMusicBgValueChanged(bool _isOn)
    {
        MgrMusic.Instance.SoundPlayShot((int)EMusicSoundEffect.button_4);
        // The choice is saved under IsPlayBGMKey as 1 or 0 before ResetIsOn and the pause or play
        // call run.
        PlayerPrefs.SetInt("IsPlayBGMKey", _isOn ? 1 : 0);
        MgrMusic.Instance.ResetIsOn();
        if (!_isOn)
        {
            MgrMusic.Instance.BGMPause();
        }
        else
        {
            MgrMusic.Instance.BGMPlay();
        }
    }
    /// <summary>
    /// 音效开关
    /// </summary>
    /// <param name="_isOn"></param>
    void OnMusicValueChanged(bool _isOn)
    {
        MgrMusic.Instance.SoundPlayShot((int)EMusicSoundEffect.button_4);
        PlayerPrefs.SetInt("IsPlayClipKey", _isOn ? 1 : 0);
        MgrMusic.Instance.ResetIsOn();
    }

    void OnOpFixChanged(bool _isOn)
    {
        MgrMusic.Instance.SoundPlayShot((int)EMusicSoundEffect.button_4);
        if (_isOn)
        {
            // The saved value is the inverse of the toggle: Fix on stores 0 and sets BattleOpType
            // false, Fix off stores 1 and sets it true.
            PlayerPrefs.SetInt("BattleOpTypeKey", 0);
            MgrMusic.Instance.BattleOpType = false;
        }
        else
        {
            PlayerPrefs.SetInt("BattleOpTypeKey", 1);
            MgrMusic.Instance.BattleOpType = true;
        }
    }


    /// <summary>
    /// 点击排行和排位tablbar
    /// </summary>
    /// <param name="_isOn"></param>
    void OnTabValueChanged(bool _isOn, GameObject _obj)
    {
        MgrMusic.Instance.SoundPlayShot((int)EMusicSoundEffect.button_4);
        if (_isOn)
        {
            // Tab_Rank shows Obj_List[0] and Tab_Point shows Obj_List[1]; off events are ignored.
            switch (_obj.name)
            {
                case "Tab_Rank":
                    {
                        CommonFunction.SetObjActive(mono.Obj_List[0], true);
                        CommonFunction.SetObjActive(mono.Obj_List[1], false);
                        break;
                    }
                case "Tab_Point":
                    {
                        CommonFunction.SetObjActive(mono.Obj_List[0], false);
                        CommonFunction.SetObjActive(mono.Obj_List[1], true);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Saved under IsShowFpsKey before ResetFpsIsOn is called.
    /// </summary>
    void OnTog_FpsValueChanged(bool _isOn)
    {
        MgrMusic.Instance.SoundPlayShot((int)EMusicSoundEffect.button_4);
        PlayerPrefs.SetInt("IsShowFpsKey", _isOn ? 1 : 0);
        MgrMusic.Instance.ResetFpsIsOn();
    }

    /// <summary>
    /// Saved under IsShowPingKey before ResetPingIsOn is called.
    /// </summary>
    void OnTog_PingValueChanged(bool _isOn)
    {
        MgrMusic.Instance.SoundPlayShot((int)EMusicSoundEffect.button_4);
        PlayerPrefs.SetInt("IsShowPingKey", _isOn ? 1 : 0);
        MgrMusic.Instance.ResetPingIsOn();
    }

    /// <summary>
    /// A report needs at least one ticked reason or some text in the other field; otherwise a
    /// prompt is shown and nothing is sent.
    /// </summary>
    void OnReport(GameObject Obj)
    {
        bool anySelected = false;
        for (int i = 0; i < mono.Tog_List.Count; i++)
        {
            if (mono.Tog_List[i].isOn)
            {
                anySelected = true;
            }
        }
        if (!anySelected)
        {
            if (mono.Ipt_Other.text.Equals(string.Empty))
            {
                CommonFunction.ShowHit(BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage("PleaseWriteYourReports"));
                return;
            }
        }

        // The payload always carries six flags, Tog1 to Tog6, read by index from Tog_List, so
        // Tog_List must hold at least six toggles.
        JsonValue postValue = new JsonValue();
        postValue.Add("Tog1", mono.Tog_List[0].isOn);
        postValue.Add("Tog2", mono.Tog_List[1].isOn);
        postValue.Add("Tog3", mono.Tog_List[2].isOn);
        postValue.Add("Tog4", mono.Tog_List[3].isOn);
        postValue.Add("Tog5", mono.Tog_List[4].isOn);
        postValue.Add("Tog6", mono.Tog_List[5].isOn);
        postValue.Add("Suggest", mono.Ipt_Other.text);

        // The thank-you notice and the close follow right after sending, without waiting for any
        // reply.
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyReports, MySubOperationCode.AddItem, postValue, true);
        CommonFunction.ShowHit(BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage("WeHadReceiveYourReports"));
        OnClose();
    }

    #endregion

}
