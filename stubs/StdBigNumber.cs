// Stand-in for the BigNumber package's StdBigNumber, which no registry serves: a whole number of
// any size over System.Numerics.BigInteger. An unset field reads 0.
using System;
using System.Numerics;

namespace BigNumber
{
    public struct StdBigNumber : IComparable<StdBigNumber>, IEquatable<StdBigNumber>
    {
        readonly BigInteger value;

        StdBigNumber(BigInteger value)
        {
            this.value = value;
        }

        public StdBigNumber(int value) : this((BigInteger)value)
        {
        }

        public StdBigNumber(string digits) : this(BigInteger.Parse(digits))
        {
        }

        public static implicit operator StdBigNumber(int value) => new StdBigNumber(value);
        public static implicit operator StdBigNumber(long value) => new StdBigNumber((BigInteger)value);
        public static implicit operator StdBigNumber(string digits) => new StdBigNumber(digits);

        public static StdBigNumber operator +(StdBigNumber a, StdBigNumber b) => new StdBigNumber(a.value + b.value);
        public static StdBigNumber operator -(StdBigNumber a, StdBigNumber b) => new StdBigNumber(a.value - b.value);
        public static StdBigNumber operator *(StdBigNumber a, StdBigNumber b) => new StdBigNumber(a.value * b.value);
        public static bool operator <(StdBigNumber a, StdBigNumber b) => a.value < b.value;
        public static bool operator >(StdBigNumber a, StdBigNumber b) => a.value > b.value;
        public static bool operator <=(StdBigNumber a, StdBigNumber b) => a.value <= b.value;
        public static bool operator >=(StdBigNumber a, StdBigNumber b) => a.value >= b.value;
        public static bool operator ==(StdBigNumber a, StdBigNumber b) => a.value == b.value;
        public static bool operator !=(StdBigNumber a, StdBigNumber b) => a.value != b.value;

        public bool ISmaller(StdBigNumber other) => value < other.value;
        public int CompareTo(StdBigNumber other) => value.CompareTo(other.value);
        public bool Equals(StdBigNumber other) => value == other.value;
        public override bool Equals(object obj) => obj is StdBigNumber other && Equals(other);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
    }
}
