// Stand-in for UnityScript.Lang, UnityScript's runtime library: its growable Array, only as far
// as the game uses it.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	// UnityScript's untyped, growable list; the game reads items back with a cast.
	public class Array
	{
		List<object> items = new List<object>();

		public int length
		{
			get { return items.Count; }
		}

		public object this[int index]
		{
			get { return items[index]; }
		}

		public void Push(object item)
		{
			items.Add(item);
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public void Clear()
		{
			items.Clear();
		}
	}
}
