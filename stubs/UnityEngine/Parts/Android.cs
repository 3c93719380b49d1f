// Stand-in for the Unity engine: AndroidJavaObject/AndroidJavaClass; no device, calls are only logged. Not Unity's code.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { Debug.Log("Android call: " + methodName); }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("Android call: " + methodName);
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            // Only currentActivity gives an object in this stub; Unity reads any named static Java
            // field.
            if (fieldName == "currentActivity" && typeof(T).IsAssignableFrom(typeof(AndroidJavaObject)))
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
