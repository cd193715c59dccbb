// Plain stand-in for the engine's Java bridge: a call goes by Java class name and method name to
// the stand-in Java classes of JavaSide.cs, whose namespaces are named as the Java packages.
using System;
using System.Reflection;

namespace UnityEngine
{
    public static class JavaVM
    {
        /// <summary>
        /// Returns JNI_OK (0): the stand-in's Java side runs on the calling thread.
        /// </summary>
        public static int AttachCurrentThread()
        {
            return 0;
        }
    }

    public class AndroidJavaObject
    {
        protected Type javaClass;
        protected object javaObject;

        protected AndroidJavaObject()
        {
        }

        AndroidJavaObject(object obj)
        {
            javaObject = obj;
            javaClass = obj.GetType();
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(javaObject, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(javaObject, methodName, args));
        }

        protected object Invoke(object target, string methodName, object[] args)
        {
            object[] javaArgs = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                AndroidJavaObject wrapped = args[i] as AndroidJavaObject;
                javaArgs[i] = wrapped != null ? wrapped.javaObject : args[i];
            }
            // Found by name alone, unlike Unity's bridge, which also matches the Java signature
            // built from the argument types; an overloaded name here throws
            // AmbiguousMatchException.
            MethodInfo method = javaClass.GetMethod(methodName);
            if (method == null)
            {
                // Unity raises AndroidJavaException for a missing method; this stub throws a plain
                // Exception carrying the Java error text.
                throw new Exception("java.lang.NoSuchMethodError: " + javaClass.FullName + "." + methodName);
            }
            return method.Invoke(target, javaArgs);
        }

        protected static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)(value == null ? null : new AndroidJavaObject(value));
            }
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            javaClass = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (javaClass == null)
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(null, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(null, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(javaClass.GetField(fieldName).GetValue(null));
        }
    }
}
