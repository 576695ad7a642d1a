// Replacement for the T_BigInteger plug-in: a whole number of any size, over
// System.Numerics.BigInteger, with the constructors, conversions, operators and ToString the game uses.
using System.Numerics;

public struct T_BigInteger
{
    readonly BigInteger value;

    T_BigInteger(BigInteger value) { this.value = value; }
    public T_BigInteger(long value) { this.value = value; }
    public T_BigInteger(ulong value) { this.value = value; }
    public T_BigInteger(T_BigInteger other) { value = other.value; }
    /// <summary>From decimal digits, with an optional minus sign.</summary>
    public T_BigInteger(string digits) { value = BigInteger.Parse(digits, System.Globalization.CultureInfo.InvariantCulture); }

    public static implicit operator T_BigInteger(int value) { return new T_BigInteger(value); }
    public static implicit operator T_BigInteger(long value) { return new T_BigInteger(value); }

    public static T_BigInteger operator +(T_BigInteger a, T_BigInteger b) { return new T_BigInteger(a.value + b.value); }
    public static T_BigInteger operator -(T_BigInteger a, T_BigInteger b) { return new T_BigInteger(a.value - b.value); }
    public static T_BigInteger operator *(T_BigInteger a, T_BigInteger b) { return new T_BigInteger(a.value * b.value); }
    public static T_BigInteger operator /(T_BigInteger a, T_BigInteger b) { return new T_BigInteger(a.value / b.value); }
    public static T_BigInteger operator %(T_BigInteger a, T_BigInteger b) { return new T_BigInteger(a.value % b.value); }

    public static bool operator ==(T_BigInteger a, T_BigInteger b) { return a.value == b.value; }
    public static bool operator !=(T_BigInteger a, T_BigInteger b) { return a.value != b.value; }
    public static bool operator <(T_BigInteger a, T_BigInteger b) { return a.value < b.value; }
    public static bool operator >(T_BigInteger a, T_BigInteger b) { return a.value > b.value; }
    public static bool operator <=(T_BigInteger a, T_BigInteger b) { return a.value <= b.value; }
    public static bool operator >=(T_BigInteger a, T_BigInteger b) { return a.value >= b.value; }

    public override bool Equals(object obj) { return obj is T_BigInteger other && other.value == value; }
    public override int GetHashCode() { return value.GetHashCode(); }
    public override string ToString() { return value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
}
