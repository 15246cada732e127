/*
 * Bridges game events to an Android analytics SDK through Unity's JNI wrappers. A singleton, found
 * in the scene or created on demand, survives scene loads. Each report method creates an
 * AndroidJavaClass for the SDK's Java class, calls one static method with its arguments boxed in
 * an object array, and disposes the class handle. Init, login and custom events are sent only when
 * MyIOPhotonListener.instance.OpenKTPlay is true, while registration, payment, economy, quest and
 * device ID calls go out unconditionally.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System;
public class ReYunGame : MonoBehaviour
{
    private static ReYunGame _instance = null;
    /// <summary>
    /// Looks first for an existing component in the scene and builds a new GameObject only when
    /// none is found, so a component placed in a scene is reused.
    /// </summary>
    public static ReYunGame Instance
    {
        get
        {
            //只有1个实例
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(ReYunGame)) as ReYunGame;
                if (!_instance)
                {
                    GameObject o = new GameObject("ReYunGame");

                    //和脚本组件挂钩
                    _instance = o.AddComponent(typeof(ReYunGame)) as ReYunGame;   //自动添加组件
                }
            }
            //返回
            return _instance;

        }
    }

    void Awake()
    {    //禁止销毁
        // DontDestroyOnLoad applied to the component keeps its whole GameObject, and so the
        // singleton, alive across scene loads.
        DontDestroyOnLoad(this);
    }

    public struct strutDict
    {
        public string key;
        public string value;
    }

    //获得android上下文环境对象方法
    public static AndroidJavaObject getApplicationContext()
    {
        // Reads currentActivity from UnityPlayer and returns its application context. The using
        // blocks dispose the class and activity handles, but the returned context object is left
        // to the caller.
        using (AndroidJavaClass uc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) //找到安卓 activity 类
        {
            //获得Android 当前activity的上下文合作对象
            using (AndroidJavaObject currentActivity = uc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                //获得安卓applicationContext对象
                return currentActivity.Call<AndroidJavaObject>("getApplicationContext");
            }
        }
    }

    //1.0初始化函数： key---appid  channelId--渠道的id
    public void Game_Init(string appId, string channelId)
    {
        // When the OpenKTPlay switch is off, no Java class is touched and the SDK is not
        // initialised.
        if (MyIOPhotonListener.instance.OpenKTPlay)
        {
            using (AndroidJavaClass ReYunClass = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
            {
                ReYunClass.CallStatic("initWithKeyAndChannelId", new object[] { getApplicationContext(), appId, channelId });
            }
        }
    }

    public enum Gender
    {
        reyun_m,   //男性
        reyun_f,   //女性
        reyun_o    //其他
    }
    //注册调用
    public void Game_Register(string account, Gender gender, string age, string serverId, string accountType, string rolename)
    {
        using (AndroidJavaClass ReYunClass = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            // Enum.GetName turns the value into its member name, so Gender.reyun_f is sent as the
            // string "reyun_f".
            string genders = System.Enum.GetName(typeof(Gender), gender);   //方法获得枚举名字
            // The Java call takes the account type before the gender, which differs from this
            // method's parameter order.
            ReYunClass.CallStatic("setNRegisterWithAccountID", new object[] { account, accountType, genders, age, serverId, rolename });
        }

    }
    //登录注册
    public void Game_Login(string account, Gender genders, string age, string serverId, int level, string rolename)
    {
        if (MyIOPhotonListener.instance.OpenKTPlay)
        {
            using (AndroidJavaClass ReYunClass = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
            {
                string gender = System.Enum.GetName(typeof(Gender), genders);
                // The argument order here (account, level, server, role name, gender, age) differs
                // from the C# signature and must match the Java method.
                ReYunClass.CallStatic("setNLoginWithAccountID", new object[] { account, level, serverId, rolename, gender, age });
            }
        }
    }
    //充值开始   1.transactionId--guid   2.paymentType--付费方式名称 3.currencyType--货币类型 4.currencyAmount--货币金额  5.virtualCoinAmount--虚拟币金额  6.iapName--物品名称  7.iapAmount--物品数量
    public void Game_SetPaymentStart(string transactionId, string paymentType, string currencyType, float currencyAmount, float virtualCoinAmount, string iapName, int iapAmount)
    {
        using (AndroidJavaClass ReYunClass = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            // Amounts are boxed as floats and the item count as an int. Unity builds the JNI
            // signature from these boxed types, so changing a parameter type changes which Java
            // method is looked up.
            ReYunClass.CallStatic("setPaymentStart", new object[] { transactionId, paymentType, currencyType, currencyAmount, virtualCoinAmount, iapName, iapAmount });
        }
    }

    //充值成功 1.transactionId--guid   2.paymentType--付费方式名称 3.currencyType--货币类型 4.currencyAmount--货币金额  5.virtualCoinAmount--虚拟币金额  6.iapName--物品名称  7.iapAmount--物品数量 8--LEVEL--玩家等级
    public void Game_SetPayment(string transactionId, string paymentType, string currencyType, float currencyAmount, float virtualCoinAmount, string iapName, int iapAmount, int level)
    {
        using (AndroidJavaClass ReYunClass = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            ReYunClass.CallStatic("setPayment", new object[] { transactionId, paymentType, currencyType, currencyAmount, virtualCoinAmount, iapName, iapAmount, level });
        }
    }

    //经济系统购买 1.itemName--商品名称 2itemAmount--商品数量 3.itemTotalPrice--商品金额
    public void Game_SetEconomy(string itemName, int itemAmount, float itemTotalPrice)
    {
        using (AndroidJavaClass ReYunClass = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            ReYunClass.CallStatic("setEconomy", new object[] { itemName, itemAmount, itemTotalPrice });
        }
    }

    //任务系统响应的的参数说明： 1：--questId 任务ID或名称
    public enum QuestStatus
    {
        reyun_start,   //任务开始
        reyun_done,   //任务完成
        reyun_fail    //任务失败
    }

    //2：--questSatus ：第二个参数调用枚举值QuestStatus.  3: --questType  任务状态.首次进入关卡选择
    public void Game_Quest(string questId, QuestStatus questStatu, string questType)
    {
        using (AndroidJavaClass ReYunClass = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            string questSta = System.Enum.GetName(typeof(QuestStatus), questStatu);

            // The status goes as its enum name; for example, QuestStatus.reyun_done becomes
            // "reyun_done".
            ReYunClass.CallStatic("setNQuest", new object[] { questId, questSta, questType });
        }
    }

    //用户自定义事件
    public void Game_SetEvent(string eventName, Dictionary<string, string> dict)
    {
        if (MyIOPhotonListener.instance.OpenKTPlay)
        {
            // A null dictionary sends a null map argument instead of building an empty HashMap.
            if (dict == null)
            {
                using (AndroidJavaClass ReYunClass = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
                {
                    ReYunClass.CallStatic("setEvent", new object[] { eventName, null });
                }
            }
            else
            {
                using (AndroidJavaClass ReYunClass = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
                {
                    using (AndroidJavaObject map = new AndroidJavaObject("java.util.HashMap"))
                    {
                        // The put method ID is looked up once on the HashMap class and reused for
                        // every entry.
                        var methodID = AndroidJNIHelper.GetMethodID(map.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
                        // One argument array is reused; each pair overwrites both slots before the
                        // call.
                        object[] args = new object[2];
                        foreach (var item in dict)
                        {
                            // Keys and values are wrapped as java.lang.String. The using blocks
                            // release the C# wrappers after put, while the Java map keeps its own
                            // references to the strings.
                            using (var k = new AndroidJavaObject("java.lang.String", item.Key))
                            {
                                using (var v = new AndroidJavaObject("java.lang.String", item.Value))
                                {
                                    args[0] = k;
                                    args[1] = v;
                                    AndroidJNI.CallObjectMethod(map.GetRawObject(), methodID, AndroidJNIHelper.CreateJNIArgArray(args));
                                }
                            }
                        }
                        // The map is passed while it is still inside its using block, so it is
                        // alive when the SDK reads it.
                        ReYunClass.CallStatic("setEvent", new object[] { eventName, map });
                    }
                }
            }
        }
    }

    //获得设备ID
    public string Game_getDeviceId()
    {
        string deviceId = "unkonow";
        using (AndroidJavaClass ReYunClass = new AndroidJavaClass("com.reyun.sdk.ReYunGame"))
        {
            deviceId = ReYunClass.CallStatic<string>("getDeviceId", new object[] { });
            return deviceId;
        }

    }


    public void Game_setPrintLog(bool print)
    {
    }
}
