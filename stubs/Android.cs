// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject) and for the host Android
// activity with its ad SDK, which cannot be had here. Every call logs one line. A rewarded video
// (GameVideo1) counts as watched and is reported on the next frame, as UnitySendMessage would;
// Version answers with the GAME_CHANNEL setting (Vivo, Oppo or Other). Not the SDK's code.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            string arg = args.Length > 0 ? args[0]?.ToString() : null;
            Debug.Log("[activity] " + methodName + "(" + arg + ")");
            switch (methodName)
            {
                case "GameVideo1":
                    Host.Later(() => Send("AdSuccessCallBack", arg));
                    break;
                case "Version":
                    string channel = Environment.GetEnvironmentVariable("GAME_CHANNEL");
                    Host.Later(() => Send("SetVersion", channel == "Vivo" || channel == "Oppo" ? channel : "Other"));
                    break;
            }
        }

        /// <summary>UnitySendMessage: the named active object gets the call.</summary>
        static void Send(string method, string arg) => GameObject.Find("AndroidObj")?.SendMessage(method, arg);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        /// <summary>"currentActivity" is the only static that the game reads.</summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject();
    }
}
