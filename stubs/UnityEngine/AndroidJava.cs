// The engine's stand-in (UnityEngine): the Android Java bridge. Java classes are C# types that the
// Java side's stand-in registers (AndroidJavaClass.Register, the stand-in's own hook); calls reach
// their public members by reflection, by name and argument count.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly object target;

        internal AndroidJavaObject(object target) { this.target = target; }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

        public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, args)); }

        object Invoke(string methodName, object[] args)
        {
            Type type = target as Type ?? target.GetType();
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                ParameterInfo[] ps = m.GetParameters();
                // The first public method with this name and argument count wins, after its
                // arguments are converted. Unity instead builds a JNI signature from the argument
                // types, so there overloads of equal arity are told apart.
                if (m.Name != methodName || ps.Length != args.Length || !m.IsStatic && target is Type) continue;
                object[] converted = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                    converted[i] = args[i] == null || ps[i].ParameterType.IsInstanceOfType(args[i]) ? args[i]
                        : Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
                try
                {
                    return m.Invoke(m.IsStatic ? null : target, converted);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            throw new Exception("java.lang.NoSuchMethodError: no method " + methodName + " with " + args.Length + " arguments in " + type.Name);
        }

        internal static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return value == null ? default(T) : (T)(object)new AndroidJavaObject(value);
            if (value == null || value is T) return (T)value;
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Does nothing here, while Unity's Dispose releases the Java reference the object holds.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();

        // Stand-in hook (not engine API): the C# type that plays the Java class of that name.
        public static void Register(string javaClassName, Type type) { classes[javaClassName] = type; }

        public AndroidJavaClass(string className) : base(Lookup(className)) { }

        static Type Lookup(string className)
        {
            Type t;
            if (!classes.TryGetValue(className, out t)) throw new Exception("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        // A public static field or property of the class.
        public T GetStatic<T>(string fieldName)
        {
            Type type = (Type)target;
            FieldInfo f = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (f != null) return Wrap<T>(f.GetValue(null));
            PropertyInfo p = type.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (p != null) return Wrap<T>(p.GetValue(null));
            throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
        }
    }
}
