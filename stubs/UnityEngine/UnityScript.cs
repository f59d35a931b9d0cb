// Stand-in for the UnityScript runtime (Boo.Lang.Runtime and UnityScript.Lang) that Unity 4 ships and that the
// scripts, converted from UnityScript, still call: string concatenation, coercion, the JS Array.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static string Text(object o) => Convert.ToString(o, CultureInfo.InvariantCulture);

		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
		public static string op_Addition(string lhs, object rhs) => lhs + Text(rhs);

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}
	}
}

namespace UnityScript.Lang
{
	// UnityScript's growable JavaScript-style Array.
	public class Array
	{
		readonly List<object> items = new List<object>();

		public int length => items.Count;
		public object this[int index] => items[index];
		public int Push(object value) { items.Add(value); return items.Count; }
		public int push(object value) => Push(value);

		public void splice(int index, int howmany, params object[] newItems)
		{
			items.RemoveRange(index, Math.Min(howmany, items.Count - index));
			items.InsertRange(index, newItems);
		}

		public System.Array ToBuiltin(Type type)
		{
			System.Array a = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
			return a;
		}
	}
}
