/*
 * Three-valued logic stored as -1 for False, 0 for Null and 1 for True, so & takes the lower value
 * and | the higher, and Null propagates through comparisons. The true and false operators let &&
 * and || short-circuit, and both report false for Null.
 */
using System;

namespace Ralvorix.Service.Utilities
{
    public class TriState
    {
        private readonly sbyte _value;

        private TriState(int value)
        {
            _value = (sbyte)value;
        }

        public static readonly TriState Null = new(0);

        public static readonly TriState False = new(-1);

        public static readonly TriState True = new(1);

        public bool IsNull
        {
            get { return _value == 0; }
        }

        public bool IsFalse
        {
            get { return _value < 0; }
        }

        public bool IsTrue
        {
            get { return _value > 0; }
        }

        public static implicit operator TriState(bool value)
        {
            return value ? True : False;
        }

        /// <summary>
        /// Converting Null throws InvalidOperationException rather than picking a side.
        /// </summary>
        public static explicit operator bool(TriState value)
        {
            if (value._value == 0)
                throw new InvalidOperationException();
            return value._value > 0;
        }

        /// <summary>
        /// Comparison yields a TriState that is Null when either side is Null, so Null == Null is
        /// Null while Null.Equals(Null) is true.
        /// </summary>
        public static TriState operator ==(TriState x, TriState y)
        {
            if (x._value == 0 || y._value == 0)
                return Null;
            return x._value == y._value ? True : False;
        }

        public static TriState operator !=(TriState x, TriState y)
        {
            if (x._value == 0 || y._value == 0)
                return Null;
            return x._value != y._value ? True : False;
        }

        /// <summary>
        /// Negating the value keeps Null as Null and swaps True and False.
        /// </summary>
        public static TriState operator !(TriState value)
        {
            return new TriState(-value._value);
        }

        /// <summary>
        /// Takes the minimum of the two values: True &amp; Null is Null (the minimum of 1 and 0),
        /// and False &amp; Null is False.
        /// </summary>
        public static TriState operator &(TriState x, TriState y)
        {
            return new TriState(x._value < y._value ? x._value : y._value);
        }

        /// <summary>
        /// Takes the maximum: False | Null is Null and True | Null is True.
        /// </summary>
        public static TriState operator |(TriState x, TriState y)
        {
            return new TriState(x._value > y._value ? x._value : y._value);
        }

        public static bool operator true(TriState value)
        {
            return value._value > 0;
        }

        public static bool operator false(TriState value)
        {
            return value._value < 0;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is TriState))
                return false;
            return _value == ((TriState)obj)._value;
        }

        public override int GetHashCode()
        {
            return _value;
        }

        public override string ToString()
        {
            if (_value > 0)
                return "True";
            if (_value < 0)
                return "False";
            return "Null";
        }
    }
}
