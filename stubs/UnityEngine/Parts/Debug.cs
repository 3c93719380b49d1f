// Stand-in for the Unity engine: Debug logging to the console and EngineHost.Log. Not Unity's code.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(message); }
        public static void LogError(object message) { Write(message); }

        static void Write(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Console.WriteLine(line);
            EngineHost.Log.Add(line);
        }
    }
}
