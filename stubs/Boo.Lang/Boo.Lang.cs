// Stand-in for the Boo.Lang runtime library: Hash and the bases of compiled Boo generators.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	/// <summary>
	/// Unlike Boo's own runtime, Coerce here tries no user-defined implicit or explicit conversion
	/// operators.
	/// </summary>
	public class Hash : Hashtable { }

	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public virtual IEnumerator<T> GetEnumerator() { throw new NotSupportedException(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		protected int _state;
		public T Current { get; private set; }
		object IEnumerator.Current { get { return Current; } }
		public virtual bool MoveNext() { return false; }
		public void Reset() { throw new NotSupportedException(); }
		public void Dispose() { }
		protected bool Yield(int state, T value) { _state = state; Current = value; return true; }
		protected bool YieldDefault(int state) { return Yield(state, default(T)); }
	}
}
