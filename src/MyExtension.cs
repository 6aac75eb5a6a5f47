/*
 * Small helpers: a dictionary lookup that returns default(TValue) for a missing key, and a random
 * check that succeeds with the given chance.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MyExtension
{
    /// <summary>
    /// 取字典的值，没有就返回默认值
    /// </summary>
    public static TValue TryGetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
    {
        TValue value;
        dict.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// 概率（0到1）
    /// </summary>
    public static bool GaiLv(float chance)
    {
        return Random.value < chance;
    }
}
