/*
 * Loads a JSON table from a Resources text asset and passes each row to a subclass. Init reads
 * "RefData/" plus AssetPath and takes the "root" array. It passes that array to InitData, which
 * sends each row's Id to AddKey and every other field to AddValue. LoadSuccess runs only after a
 * parse. Instance is created lazily, once per T, and IsLoaded turns true once Init returns, even
 * when the text was empty.
 */
using UnityEngine;
using System;

public abstract class BaseRefDataSingleton<T> : RefBase
{
    #region Fields

    private static T instance;

    #endregion


    #region 成员变量
    private bool isLoaded;
    protected abstract string AssetPath { get; }
    #endregion
    #region Properties

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Activator.CreateInstance<T>();
            }

            return instance;
        }
    }
    #endregion
    public override bool IsLoaded
    {
        get { return isLoaded; }
    }

    #region 
    /// <summary>
    /// IsLoaded is also set on the empty-text path, so it marks an attempted load rather than a
    /// filled table. LoadSuccess is skipped on that path.
    /// </summary>
    public override void Init()//解析json数据并赋值
    {
        TextAsset textAsset = (TextAsset)Resources.Load("RefData/" + AssetPath, typeof(TextAsset));//加载
        if (textAsset.text.Equals(string.Empty))
        {
            DebugGame.LogError("this json data is null!!!");
            isLoaded = true;
            return;
        }

        string str = textAsset.text;   
        if (str.Length > 0)
        {
            JsonValue _value = JsonUtility.ToObjectFromJS(str).Get("root");
            InitData(_value);
        }
        else
        {
            DebugGame.LogError("this json length is 0!!!");
            isLoaded = true;
            return;
        }
        isLoaded = true;

        LoadSuccess();
    }
    #endregion
    private void InitData(JsonValue _jsonValue)
    {
        for (int j = 0; j < _jsonValue.GetLength(); j++)//遍历数值最大长度
        {
            JsonValue _childJV = _jsonValue.Get(j);
            if (_childJV == null)
            {
                continue;
            }
            string[] _keys = _childJV.GetKeys();
            if (_keys.Length == 0)
            {
                continue;
            }
            // A row without Id ends the whole loop. Rows read before it stay added, and later rows
            // are never read.
            if (_childJV.Get("Id").IsNull())
            {
                DebugGame.LogWarning(AssetPath + "数据表没有设置主键Id！！！", DebugColor.Null);
                return;
            }
            // Keys are handed out in the order GetKeys returns them, so AddValue calls for a row
            // can come before that row's AddKey unless Id is listed first.
            for (int i = 0; i < _keys.Length; i++)
            {
                if (_keys[i] == "Id")
                {
                    this.AddKey(_childJV.Get(_keys[i]).GetInt());
                }
                else
                {
                    this.AddValue(_keys[i], _childJV.Get(_keys[i]));
                }
            }

        }
    }

    protected abstract void AddKey(int _id);
    protected abstract void AddValue(string _name, JsonValue _value);

    protected virtual void LoadSuccess() { }//虚函数
}
