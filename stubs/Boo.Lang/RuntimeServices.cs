// Stand-in for Boo.Lang.Runtime.RuntimeServices: the run-time conversions and string "+" of compiled Boo code.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType.IsEnum) return Enum.ToObject(toType, value);
			return Convert.ChangeType(value, toType);
		}

		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }
	}
}
