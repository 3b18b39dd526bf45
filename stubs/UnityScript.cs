// Working replacement of the part of UnityScript's runtime (UnityScript.Lang) that the scripts
// converted from UnityScript call. No registry serves this library.
namespace UnityScript.Lang
{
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
