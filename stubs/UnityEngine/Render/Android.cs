// Part of the engine stand-in: Android's Java bridge, which logs each call and hands it to a host-set Handler when there is one.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public static List<string> Calls = new List<string>();
		public static Func<string, string, object[], object> Handler;

		readonly string className;

		public AndroidJavaObject(string className, params object[] args) : this(className) { Invoke(className, "<init>", args); }
		protected AndroidJavaObject(string className) { this.className = className; }

		static object Invoke(string cls, string method, object[] args)
		{
			args = args ?? new object[0];
			Calls.Add(cls + "." + method + "(" + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
			var h = Handler;
			return h != null ? h(cls, method, args) : null;
		}
		static T As<T>(object r)
		{
			if (r is T t) return t;
			return r == null ? default(T) : (T)Convert.ChangeType(r, typeof(T), CultureInfo.InvariantCulture);
		}

		public void Call(string methodName, params object[] args) { Invoke(className, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return As<T>(Invoke(className, methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(className, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Invoke(className, methodName, args)); }
		public T GetStatic<T>(string fieldName) { return As<T>(Invoke(className, fieldName, new object[0])); }
		/// <summary>
		/// Releases nothing in this stub, unlike Unity, where Dispose frees the reference to the
		/// underlying Java object.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
