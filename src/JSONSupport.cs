/*
 * Wraps MiniJSON's dictionary and list trees in typed accessors. JSONObject and JSONArray each
 * hold a reference to an underlying Dictionary or List, and their setters store a nested wrapper's
 * root, so nested wrappers share storage with their parent. JSONType wraps any value and turns it
 * into an object or array wrapper only when the runtime type matches; otherwise it returns null.
 * Classes derived from JSONSupport supply toJSON and fromJSON, and the static read and toArray
 * helpers map lists of them to and from arrays.
 */
using Facebook.MiniJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for model classes; the defaults produce an empty object and ignore input, so a subclass
/// overrides both to carry data.
/// </summary>
[Serializable]
public class JSONSupport
{
    public virtual JSONObject toJSON() {
        return new JSONObject();
    }

    public virtual void fromJSON(JSONObject obj) { }
}

public class JSONType
{
    /// <summary>
    /// May hold any parsed value, including null or a scalar.
    /// </summary>
    private readonly object _root;

    public JSONType(object obj) {
        _root = obj;
    }

    public JSONObject toObject() {
        return toObject(_root);
    }

    public JSONArray toArray() {
        return toArray(_root);
    }

    /// <summary>
    /// Returns null instead of throwing when the value is not exactly a Dictionary&lt;string,
    /// object&gt;, for example a string or a List; an IDictionary of another concrete type also
    /// gives null.
    /// </summary>
    public static JSONObject toObject(object obj) {
        if (obj is Dictionary<string, object>) {
            return new JSONObject(obj as Dictionary<string, object>);
        }
        return null;
    }

    public static JSONArray toArray(object obj) {
        if (obj is List<object>) {
            return new JSONArray(obj as List<object>);
        }
        return null;
    }

    /// <summary>
    /// Builds a JSONType over a fresh empty dictionary, so toObject on it succeeds and toArray
    /// gives null.
    /// </summary>
    public static JSONType createEmptyObject() {
        return new JSONType(new JSONObject().root);
    }
}

public class JSONObject
{
    private readonly IDictionary<string, object> _root;

    public JSONObject() {
        _root = new Dictionary<string, object>();
    }

    /// <summary>
    /// Keeps the given reference as it is, so edits through this wrapper change the caller's
    /// dictionary.
    /// </summary>
    public JSONObject(IDictionary<string, object> obj) {
        _root = obj;
    }

    /// <summary>
    /// If parsing throws, the exception is logged; if the result is not a JSON object, such as
    /// "[1,2]", the root falls back to an empty dictionary so later lookups have something to read.
    /// </summary>
    public JSONObject(string json) {
        try {
            _root = Json.Deserialize(json) as Dictionary<string, object>;
        } catch (Exception e) {
            Debug.LogException(e);
        }

        if (_root == null) {
            _root = new Dictionary<string, object>();
        }
    }

    public bool hasKey(string key) {
        return _root.ContainsKey(key);
    }

    public ICollection<string> Keys {
        get {
            return _root.Keys;
        }
    }

    /// <summary>
    /// A key that holds JSON null still returns a non-null JSONType whose conversions give null;
    /// only a missing key returns null.
    /// </summary>
    public JSONType get(string key) {
        if (_root.ContainsKey(key)) {
            return new JSONType(_root[key]);
        }
        return null;
    }

    public JSONObject getObject(string key) {
        object val = null;
        if (_root.TryGetValue(key, out val)) {
            return JSONType.toObject(val);
        }
        return null;
    }

    /// <summary>
    /// Stores the nested object's own dictionary, so later changes made through obj also show up
    /// here.
    /// </summary>
    public void set(string key, JSONObject obj) {
        _root[key] = obj.root;
    }

    public string getString(string key) {
        if (hasKey(key)) {
            // The as cast gives null for a stored number or bool, not its text.
            return _root[key] as string;
        }
        return null;
    }

    public void set(string key, string val) {
        _root[key] = val;
    }

    /// <summary>
    /// Any conversion failure, such as a non-numeric string, returns 0, the same as a missing key;
    /// a fractional number is rounded by Convert, so 2.5 gives 2 and 3.5 gives 4.
    /// </summary>
    public int getInt(string key) {
        try {
            if (hasKey(key)) {
                return Convert.ToInt32(_root[key]);
            }
        } catch (Exception) {
        }
        return 0;
    }

    /// <summary>
    /// Unlike getInt, conversion errors here are not caught and reach the caller; getLong and
    /// getBool behave the same way.
    /// </summary>
    public float getFloat(string key) {
        if (hasKey(key)) {
            return Convert.ToSingle(_root[key]);
        }
        return 0;
    }

    public void set(string key, int val) {
        _root[key] = val;
    }

    public long getLong(string key) {
        if (hasKey(key)) {
            return Convert.ToInt64(_root[key]);
        }
        return 0;
    }

    public void set(string key, long val) {
        _root[key] = val;
    }

    public bool getBool(string key) {
        if (hasKey(key)) {
            return Convert.ToBoolean(_root[key]);
        }
        return false;
    }

    public void set(string key, bool val) {
        _root[key] = val;
    }

    public JSONArray getArray(string key) {
        object val = null;
        if (_root.TryGetValue(key, out val)) {
            return JSONType.toArray(val);
        }
        return null;
    }

    public void set(string key, JSONArray obj) {
        _root[key] = obj.root;
    }

    public void set(string key, float val) {
        _root[key] = val;
    }

    /// <summary>
    /// Each element is turned into JSON through its toJSON, and the resulting array is stored under
    /// key.
    /// </summary>
    public void set<T>(string key, List<T> obj) where T : JSONSupport {
        set(key, JSONArray.toArray(obj));
    }

    public override string ToString() {
        return Json.Serialize(_root);
    }

    public static JSONObject createEmpty() {
        return new JSONObject();
    }

    public static JSONObject createFromString(string json) {
        return new JSONObject(json);
    }

    public IDictionary<string, object> root {
        get { return _root; }
    }

    /// <summary>
    /// Creates T with its parameterless constructor and fills it from obj; obj is passed on as it
    /// is, so a null obj reaches fromJSON.
    /// </summary>
    public static T read<T>(JSONObject obj) where T : JSONSupport, new() {
        var cl = new T();
        cl.fromJSON(obj);
        return cl;
    }
}

public class JSONArray
{
    private readonly List<object> _root;

    public JSONArray() {
        _root = new List<object>();
    }

    public JSONArray(List<object> list) {
        _root = list;
    }

    /// <summary>
    /// Null or empty text skips parsing; text that fails to parse (logged) or is not a JSON array
    /// leaves an empty list.
    /// </summary>
    public JSONArray(string json) {
        try {
            if (!string.IsNullOrEmpty(json)) {
                _root = Json.Deserialize(json) as List<object>;
            }
        } catch (Exception e) {
            Debug.LogException(e);
        }

        if (_root == null) {
            _root = new List<object>();
        }
    }

    public List<object> root {
        get { return _root; }
    }

    public int Count {
        get { return _root.Count; }
    }

    /// <summary>
    /// Only the upper bound is checked; a negative index makes the list indexer throw, and that
    /// exception is caught here and gives 0.
    /// </summary>
    public int getInt(int index) {
        if (index < Count) {
            try {
                return Convert.ToInt32(_root[index]);
            } catch (Exception) {
            }
        }
        return 0;
    }
        
    public long getLong(int index) {
        if (index < Count) {
            return Convert.ToInt64(_root[index]);
        }
        return 0;
    }

    public float getFloat(int index) {
        if (index < Count) {
            return Convert.ToSingle(_root[index]);
        }
        return 0;
    }

    /// <summary>
    /// An index past the end gives an empty string, while an element that is not a string gives
    /// null.
    /// </summary>
    public string getString(int index) {
        if (index < Count) {
            return _root[index] as string;
        }
        return string.Empty;
    }
    /// <summary>
    /// The new wrapper shares the element's dictionary, so edits through it change this array.
    /// </summary>
    public JSONObject getObject(int index) {
        if (index < Count) {
            if (_root[index] is Dictionary<string, object>) {
                return new JSONObject(_root[index] as Dictionary<string, object>);
            }
        }
        return null;
    }

    public JSONArray getArray(int index) {
        if (index < Count) {
            object val = _root[index];
            return JSONType.toArray(val);
        }
        return null;
    }

    public void Add(JSONObject obj) {
        _root.Add(obj.root);
    }

    /// <summary>
    /// A null arr gives an empty list; an element that is not an object becomes null in getObject,
    /// and that null is passed to the subclass's fromJSON.
    /// </summary>
    public static List<T> read<T>(JSONArray arr) where T : JSONSupport, new() {
        List<T> result = new List<T>();
        if (arr != null)
        {
            int count = arr.Count;
            for (int i = 0; i < count; i++)
            {
                result.Add(JSONObject.read<T>(arr.getObject(i)));
            }
        }
        return result;
    }

    public static List<int> readInt(JSONArray arr) {
        List<int> result = new List<int>();
        if (arr != null)
        {
            int count = arr.Count;
            for (int i = 0; i < count; i++)
            {
                result.Add(arr.getInt(i));
            }
        }
        return result;
    }

    public static List<long> readLong(JSONArray arr) {
        List<long> result = new List<long>();
        if (arr != null)
        {
            int count = arr.Count;
            for (int i = 0; i < count; i++)
            {
                result.Add(arr.getLong(i));
            }
        }
        return result;
    }

    public static List<string> readString(JSONArray arr) {
        List<string> result = new List<string>();
        if (arr != null)
        {
            int count = arr.Count;
            for (int i = 0; i < count; i++)
            {
                result.Add(arr.getString(i));
            }
        }
        return result;
    }

    /// <summary>
    /// Calls toJSON on every item and appends the root of each result, not a copy.
    /// </summary>
    public static JSONArray toArray<T>(IEnumerable<T> arr) where T : JSONSupport
    {
        var result = new JSONArray();
        foreach (T obj in arr)
        {
            var js = obj.toJSON();
            result._root.Add(js.root);
        }
        return result;
    }

    /// <summary>
    /// Adds each value as it is, with no conversion, so Json.Serialize writes strings and ints
    /// directly.
    /// </summary>
    private static JSONArray toArraySimple<T>(IEnumerable<T> arr) {
        var result = new JSONArray();

        var res = result._root;
        foreach (T obj in arr) {
            res.Add(obj);
        }

        return result;
    }

    public static JSONArray toArray(IEnumerable<string> arr) {
        return toArraySimple(arr);
    }

    public static JSONArray toArray(IEnumerable<int> arr) {
        return toArraySimple(arr);
    }

    /// <summary>
    /// Serialises the list as it is now, so wrappers added earlier appear as nested JSON.
    /// </summary>
    public override string ToString() {
        return Json.Serialize(_root);
    }
}
