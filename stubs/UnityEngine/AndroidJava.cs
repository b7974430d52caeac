// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass): no Java runs here; each
// call made is printed. A call or static field that returns a Java object returns a stand-in object named after
// it; other results are the type's default.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string javaName;

        public AndroidJavaObject(string className, params object[] args) : this(className)
        {
            Debug.Log("AndroidJava: new " + className + "(" + Describe(args) + ")");
        }

        protected AndroidJavaObject(string javaName)
        {
            this.javaName = javaName;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJava: " + javaName + "." + methodName + "(" + Describe(args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Result<T>(javaName + "." + methodName + "()");
        }

        public override string ToString()
        {
            return javaName;
        }

        protected static T Result<T>(string javaName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(javaName);
            }
            return default(T);
        }

        private static string Describe(object[] args)
        {
            return string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString()));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("AndroidJava: " + this + "." + fieldName);
            return Result<T>(this + "." + fieldName);
        }
    }
}
