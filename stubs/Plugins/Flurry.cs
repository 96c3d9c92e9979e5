// A plain stand-in for the Flurry analytics SDK, which can't be had here: it sends nothing. It
// keeps the session and logs the events it would record while logging is on.
using UnityEngine;

namespace Analytics
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        /// <summary>
        /// Finds or makes the one GameObject holding T.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject holder = GameObject.Find(typeof(T).Name);
                    instance = holder != null ? holder.GetComponent<T>() : new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }
    }

    public class Flurry : MonoSingleton<Flurry>
    {
        private string apiKey;
        private bool sessionStarted;

        public void StartSession(string iOSApiKey, string androidApiKey)
        {
            apiKey = androidApiKey;
            sessionStarted = true;
            if (FlurryAndroid.logEnabled) Debug.Log("Flurry: session started with key " + apiKey);
        }

        public EventRecordStatus LogEvent(string eventName)
        {
            if (!sessionStarted) return EventRecordStatus.Failed;
            if (FlurryAndroid.logEnabled) Debug.Log("Flurry: event " + eventName);
            return EventRecordStatus.Recorded;
        }
    }

    public static class FlurryAndroid
    {
        internal static bool logEnabled;

        public static void SetLogEnabled(bool enabled)
        {
            logEnabled = enabled;
        }
    }
}
