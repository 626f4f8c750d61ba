// Stand-in for Unity's bridge to Java (AndroidJavaClass, AndroidJavaObject): a Java class is reached
// through the C# stand-in of the same simple name in this library, its members called by name.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected Type m_type;
		protected object m_object;

		protected AndroidJavaObject()
		{
		}

		internal AndroidJavaObject(object obj)
		{
			m_object = obj;
			m_type = obj.GetType();
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Result<T>(Invoke(methodName, args));
		}

		public T Get<T>(string fieldName)
		{
			return Result<T>(Read(fieldName));
		}

		protected object Invoke(string methodName, object[] args)
		{
			object[] values = args.Select(a => (a is AndroidJavaObject) ? ((AndroidJavaObject)a).m_object : a).ToArray();
			MethodInfo method = m_type.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == values.Length);
			return method.Invoke(m_object, values);
		}

		protected object Read(string fieldName)
		{
			return m_type.GetField(fieldName).GetValue(m_object);
		}

		protected static T Result<T>(object value)
		{
			if (value != null && typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(value);
			}
			return (T)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			string simpleName = className.Substring(className.LastIndexOf('.') + 1);
			// Finds a C# type in this assembly by the name after the last dot, unlike Unity, which
			// loads the Java class through JNI; an unknown name throws here.
			m_type = typeof(AndroidJavaClass).Assembly.GetTypes().First(t => t.Name == simpleName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Result<T>(Invoke(methodName, args));
		}

		public T GetStatic<T>(string fieldName)
		{
			return Result<T>(Read(fieldName));
		}
	}
}
