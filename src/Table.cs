using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The rows of the JSON table Resources/&lt;T's name&gt;, loaded on first use.
/// </summary>
public class Table<T>
{
    private static List<T> _values;
    public static List<T> values
    {
        get
        {
            if (_values == null)
            {
                _values = JsonConvert.DeserializeObject<List<T>>(Resources.Load<TextAsset>(typeof(T).Name).text);
            }
            return _values;
        }
    }
}
