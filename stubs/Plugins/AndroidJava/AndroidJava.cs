// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject / AndroidJavaClass): calls
// go to JavaSide, the host's stand-in for the app's Java classes, instead of a Java VM.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;

        /// <summary>
        /// The args are ignored here, while Unity passes them to the matching Java constructor;
        /// this stub only checks the class name against JavaSide.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (!JavaSide.HasClass(className))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public void Call(string methodName, params object[] args)
        {
            JavaSide.Invoke(this, methodName, false, args ?? new object[0]);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Convert<ReturnType>(JavaSide.Invoke(this, methodName, false, args ?? new object[0]));
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Convert<ReturnType>(JavaSide.Invoke(this, methodName, true, args ?? new object[0]));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Convert<FieldType>(JavaSide.GetStatic(this, fieldName));
        }

        /// <summary>
        /// Empty in this stub, whereas Unity's Dispose releases the reference to the Java object.
        /// </summary>
        public void Dispose()
        {
        }

        static T Convert<T>(object value)
        {
            if (value == null)
                return default(T);
            if (value is T t)
                return t;
            return (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }
}
