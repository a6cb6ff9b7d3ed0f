// Stand-in for QFramework (LogKit, MonoSingleton, the example's IOC container): plain versions of the members
// that src/ calls. Not QFramework's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QFramework
{
    public static class LogKit
    {
        public static void I(object msg) => Console.WriteLine(msg);

        public static void E(object msg) => Console.Error.WriteLine(msg);
    }

    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance;

        /// <summary>The live T, else a new GameObject named after T holding a new T, kept across scene loads.</summary>
        public static T Instance
        {
            get
            {
                lock (typeof(T))
                {
                    if (instance == null)
                    {
                        var go = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(go);
                        instance = go.AddComponent<T>();
                    }
                    return instance;
                }
            }
        }
    }

    public class IOCContainer
    {
        private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public void RegisterInstance<T>(T instance)
        {
            lock (instances) instances[typeof(T)] = instance;
        }

        public T Resolve<T>()
        {
            lock (instances) return instances.TryGetValue(typeof(T), out var instance) ? (T)instance : default;
        }
    }
}

namespace QFramework.Example
{
    public static class MainContainer
    {
        public static readonly IOCContainer Container = new IOCContainer();
    }
}
