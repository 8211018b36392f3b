// Stand-in of the Boo.Lang and UnityScript.Lang runtime libraries: the generator base classes that Boo's
// compiler emits for coroutines, the runtime helpers for operators on untyped values, and UnityBuiltins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Boo { }
namespace UnityScript { }

namespace Boo.Lang
{
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		protected int _state;
		protected T _current;

		public T Current { get { return _current; } }
		object IEnumerator.Current { get { return _current; } }

		public abstract bool MoveNext();

		protected bool Yield(int state, T value)
		{
			_state = state;
			_current = value;
			return true;
		}

		protected bool YieldDefault(int state)
		{
			_state = state;
			_current = default(T);
			return true;
		}

		public void Reset() { throw new NotSupportedException(); }
		public void Dispose() { }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string a, object b) { return a + b; }
		public static string op_Addition(string a, string b) { return a + b; }

		public static bool EqualityOperator(object a, object b)
		{
			if (a == b) return true;
			if (a == null || b == null) return false;
			if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
			{
				try { return Convert.ToDouble(a, CultureInfo.InvariantCulture) == Convert.ToDouble(b, CultureInfo.InvariantCulture); }
				catch (Exception) { }
			}
			return a.Equals(b);
		}

		public static int UnboxInt32(object value) { return Convert.ToInt32(value, CultureInfo.InvariantCulture); }
		public static float UnboxSingle(object value) { return Convert.ToSingle(value, CultureInfo.InvariantCulture); }
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// UnityScript's parseInt: the leading integer of the text (parseInt("12abc") == 12), 0 when there is none
		public static int parseInt(string value)
		{
			if (value == null) return 0;
			string s = value.Trim();
			int end = 0;
			if (end < s.Length && (s[end] == '-' || s[end] == '+')) end++;
			while (end < s.Length && char.IsDigit(s[end])) end++;
			int result;
			return int.TryParse(s.Substring(0, end), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
		}
	}
}
