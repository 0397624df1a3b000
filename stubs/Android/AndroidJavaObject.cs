// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject,
// AndroidJavaRunnable). There is no Java VM: a Java class is the C# class of the same full name
// in this folder, its static members are the class's static members and a Java object is an
// instance of it. Each call on a JavaObject is recorded on it.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		internal readonly object instance;

		internal AndroidJavaObject(object instance)
		{
			this.instance = instance;
		}

		protected AndroidJavaObject()
		{
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(instance.GetType(), instance, methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Convert<T>(Invoke(instance.GetType(), instance, methodName, args));
		}

		public IntPtr GetRawObject()
		{
			return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(instance));
		}

		public void Dispose()
		{
		}

		internal static object Invoke(Type type, object target, string methodName, object[] args)
		{
			object[] values = (args ?? new object[0]).Select(a => a is AndroidJavaObject o ? o.instance : a).ToArray();
			if (target is JavaSide.JavaObject javaObject)
				javaObject.Record(methodName, values);
			BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == values.Length);
			if (method == null)
				throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
			return method.Invoke(target, values);
		}

		internal static T Convert<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return value == null ? default(T) : (T)(object)new AndroidJavaObject(value);
			return (T)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		private readonly Type javaClass;

		public AndroidJavaClass(string className)
		{
			javaClass = typeof(AndroidJavaClass).Assembly.GetType(className);
			if (javaClass == null)
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Invoke(javaClass, null, methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Convert<T>(Invoke(javaClass, null, methodName, args));
		}

		public T GetStatic<T>(string fieldName)
		{
			MemberInfo member = javaClass.GetMember(fieldName, BindingFlags.Public | BindingFlags.Static).First();
			return Convert<T>(member is FieldInfo field ? field.GetValue(null) : ((PropertyInfo)member).GetValue(null));
		}
	}

	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message)
		{
		}
	}
}

namespace UnityEngine
{
	public static class AndroidJNIHelper
	{
		/// <summary>The Java array behind a raw object pointer, as GetRawObject gave it.</summary>
		public static ArrayType ConvertFromJNIArray<ArrayType>(IntPtr array)
		{
			return (ArrayType)System.Runtime.InteropServices.GCHandle.FromIntPtr(array).Target;
		}
	}
}
