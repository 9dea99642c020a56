// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): there is no Java VM here.
// Each object records the calls made on it; starting an activity prints the intent it is given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public readonly string className;
        public readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        // A static field reads as its full name; an object field as an object of that name.
        public T GetStatic<T>(string fieldName)
        {
            string field = className + "." + fieldName;
            return typeof(T) == typeof(string) ? (T)(object)field : (T)(object)new AndroidJavaObject(field);
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "startActivity")
                Debug.Log(className + ".startActivity: " + string.Join(" ", ((AndroidJavaObject)args[0]).calls));
        }

        // The intent's setters hand the intent back.
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)this;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
