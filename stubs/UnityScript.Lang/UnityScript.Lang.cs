// Stand-in for the UnityScript.Lang runtime library: the script Array and the helpers of compiled UnityScript.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array() { }

		public int Push(object value) { List.Add(value); return Count; }

		// Elements become the element type: e.g. pushed ints give an enum array.
		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, Count);
			for (int i = 0; i < Count; i++) result.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(List[i], type), i);
			return result;
		}

		public static implicit operator Array(System.Array a)
		{
			Array result = new Array();
			if (a != null) foreach (object o in a) result.Push(o);
			return result;
		}
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }

		// Writes a changed foreach variable back into the collection; the callers only iterate
		// transforms (children, which are not replaced), so there is nothing to write.
		public static void Update(IEnumerator e, object newValue) { }
	}

	public static class UnityBuiltins
	{
		// As script parseInt: the leading integer (optional sign and digits), 0 when there is none.
		public static int parseInt(string value)
		{
			if (value == null) return 0;
			string s = value.TrimStart();
			int i = s.Length > 0 && (s[0] == '-' || s[0] == '+') ? 1 : 0;
			while (i < s.Length && char.IsAsciiDigit(s[i])) i++;
			int n;
			return int.TryParse(s.Substring(0, i), out n) ? n : 0;
		}

		public static int parseInt(int value) { return value; }
	}
}
