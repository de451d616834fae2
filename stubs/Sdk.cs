// Stand-ins for the outside SDKs the game calls: Standard Assets' cross-platform input (reads the
// engine's axes), the Flurry analytics SDK (prints each event with its parameters) and the ad SDK
// GBNHZshow (prints the placement an ad was asked for). Nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return Input.GetAxis(name); }
    }
}

namespace Analytics
{
    /// <summary>
    /// The one instance of T in the scene, made on a kept GameObject when there is none.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance);
                }
                return instance;
            }
        }
    }

    public class Flurry : MonoSingleton<Flurry>
    {
        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            Console.WriteLine("Flurry: " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
        }
    }
}

public class GBNHZshow
{
    public static readonly GBNHZshow Instance = new GBNHZshow();

    public void Show(string placement)
    {
        Console.WriteLine("Ad: " + placement);
    }
}
