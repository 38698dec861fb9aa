// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass: no Android here, each
// call is printed as "[android] Class.method(arg, arg)" (a class's creation as "Class.<init>()")
// and kept in AndroidJavaClass.Calls; an object handed back is named after the field or method
// that gave it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        internal AndroidJavaObject(string className)
        {
            this.className = className;
        }

        internal void Record(string method, object[] args)
        {
            string line = className + "." + method + "(" + string.Join(", ", args) + ")";
            AndroidJavaClass.Calls.Add(line);
            if (!Host.Quiet)
                Console.WriteLine("[android] " + line);
        }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Result<T>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(methodName, args); }
        public T GetStatic<T>(string fieldName) { return Result<T>(fieldName, new object[0]); }

        T Result<T>(string name, object[] args)
        {
            Record(name, args);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);
        }

        public void Dispose() { }

        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>Stand-in's own (not Unity API): every call so far; Host.Reset clears it.</summary>
        public static readonly List<string> Calls = new List<string>();

        public AndroidJavaClass(string className) : base(className)
        {
            Record("<init>", new object[0]);
        }
    }
}
