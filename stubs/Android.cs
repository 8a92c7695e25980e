// Stand-in for the Unity engine's Java bridge (AndroidJavaClass, AndroidJavaObject): there is no
// Java here, so a Java class name finds the C# class of that full name in stubs/, fields are read
// and methods called on it by name.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected Type type;
		protected readonly object target;

		public AndroidJavaObject(object target)
		{
			this.target = target;
			type = target?.GetType();
		}

		protected T Read<T>(string fieldName)
		{
			object value = type.GetField(fieldName).GetValue(target);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value;
		}

		public T Get<T>(string fieldName)
		{
			return Read<T>(fieldName);
		}

		public void Call(string methodName, params object[] args)
		{
			Call<object>(methodName, args);
		}

		/// <summary>
		/// A string array passed alone arrives as its strings, as params object[] spreads it; it is
		/// packed again for a method that takes one string array.
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			MethodInfo[] methods = type.GetMethods().Where(m => m.Name == methodName).ToArray();
			MethodInfo method = methods.FirstOrDefault(m => m.GetParameters().Length == args.Length
				&& m.GetParameters().Zip(args, (p, a) => p.ParameterType.IsInstanceOfType(a)).All(ok => ok));
			if (method == null)
			{
				method = methods.First(m => m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(string[]) }));
				args = new object[] { args.Cast<string>().ToArray() };
			}
			return (T)method.Invoke(target, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(null)
		{
			type = typeof(AndroidJavaClass).Assembly.GetType(className);
		}

		public T GetStatic<T>(string fieldName)
		{
			return Read<T>(fieldName);
		}
	}
}
