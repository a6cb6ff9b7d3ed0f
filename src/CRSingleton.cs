/*
 * Builds one shared T on first Instance access, calling even a non-public constructor.
 */
using System;
using UnityEngine;

public class CRSingleton<T> where T : CRSingleton<T>
{
    private static T _Instance;
    public static T Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = (T)Activator.CreateInstance(typeof(T), true);
            return _Instance;
        }
    }
}
