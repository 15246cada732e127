using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// JSON 值：对象、数组、字符串、数字、布尔或 null。
/// 取不到的键或下标得到 null 值（IsNull 为真），从不返回 null 引用；读取时数字与数字字符串互通。
/// </summary>
public class JsonValue
{
    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    private readonly object value;
    private readonly List<string> keys;
    private readonly Dictionary<string, JsonValue> fields;
    private readonly List<JsonValue> items;

    /// <summary>空对象 {}</summary>
    public JsonValue()
    {
        keys = new List<string>();
        fields = new Dictionary<string, JsonValue>();
    }

    /// <summary>标量（string、bool、数字）或 null</summary>
    internal JsonValue(object _value) { value = _value; }

    /// <summary>数组</summary>
    internal JsonValue(List<JsonValue> _items) { items = _items; }

    public void Add(string _key, string _value) { Set(_key, new JsonValue(_value)); }
    public void Add(string _key, int _value) { Set(_key, new JsonValue(_value)); }
    public void Add(string _key, long _value) { Set(_key, new JsonValue(_value)); }
    public void Add(string _key, float _value) { Set(_key, new JsonValue(_value)); }
    public void Add(string _key, bool _value) { Set(_key, new JsonValue(_value)); }
    public void Add(string _key, byte _value) { Set(_key, new JsonValue(_value)); }
    public void Add(string _key, JsonValue _value) { Set(_key, _value ?? new JsonValue((object)null)); }

    /// <summary>整数列表写成数组</summary>
    public void Add(string _key, IEnumerable<int> _list)
    {
        List<JsonValue> _items = new List<JsonValue>();
        foreach (int i in _list) _items.Add(new JsonValue(i));
        Set(_key, new JsonValue(_items));
    }

    internal void Set(string _key, JsonValue _value)
    {
        if (fields == null) throw new InvalidOperationException("JsonValue is not an object");
        if (!fields.ContainsKey(_key)) keys.Add(_key);
        fields[_key] = _value;
    }

    public JsonValue Get(string _key)
    {
        JsonValue _v;
        return fields != null && _key != null && fields.TryGetValue(_key, out _v) ? _v : new JsonValue((object)null);
    }

    public JsonValue Get(int _index)
    {
        return items != null && _index >= 0 && _index < items.Count ? items[_index] : new JsonValue((object)null);
    }

    public bool IsNull() { return value == null && fields == null && items == null; }

    public int GetLength() { return items != null ? items.Count : fields != null ? fields.Count : 0; }

    public string[] GetKeys() { return keys != null ? keys.ToArray() : new string[0]; }

    public Type GetValueType()
    {
        if (items != null) return typeof(List<object>);
        if (fields != null) return typeof(Dictionary<string, object>);
        return value != null ? value.GetType() : typeof(object);
    }

    public double GetDouble()
    {
        double _d;
        if (value is string) return double.TryParse((string)value, NumberStyles.Float, Inv, out _d) ? _d : 0;
        if (value is bool) return (bool)value ? 1 : 0;
        return value is IConvertible ? Convert.ToDouble(value, Inv) : 0;
    }

    public long GetLong()
    {
        long _l;
        if (value is string && long.TryParse((string)value, NumberStyles.Integer, Inv, out _l)) return _l;
        if (value is int || value is long || value is byte) return Convert.ToInt64(value, Inv);
        return (long)GetDouble();
    }

    public int GetInt() { return (int)GetLong(); }

    public float GetFloat() { return (float)GetDouble(); }

    public bool GetBoolean()
    {
        if (value is bool) return (bool)value;
        if (value is string && string.Equals((string)value, "true", StringComparison.OrdinalIgnoreCase)) return true;
        return GetDouble() != 0;
    }

    /// <summary>字符串原文；数字为不变区域文本；对象与数组为 JSON 文本；null 为 ""</summary>
    public string GetString()
    {
        if (items != null || fields != null) return JsonUtility.ToStringForJS(this);
        if (value is bool) return (bool)value ? "true" : "false";
        if (value is double) return ((double)value).ToString("R", Inv);
        if (value is float) return ((float)value).ToString("R", Inv);
        return value is IFormattable ? ((IFormattable)value).ToString(null, Inv) : (string)value ?? string.Empty;
    }

    public override string ToString() { return GetString(); }
}
