// Working replacement of the parts of UnityScript's runtime (Boo.Lang and UnityScript.Lang) that the
// scripts converted from UnityScript call. No registry serves these libraries.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>UnityScript's + where either side is a string: the concatenation.</summary>
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(string s) { return s.Length; }
	}

	/// <summary>UnityScript's dynamic Array: made from a .NET array by copying its items.</summary>
	public class Array
	{
		readonly object[] items;
		public Array(System.Array source)
		{
			items = new object[source.Length];
			source.CopyTo(items, 0);
		}
		public object this[int index] { get { return items[index]; } }
		public static implicit operator Array(System.Array source) { return new Array(source); }
	}
}
