/*
 * Holds an int in an encoded form rather than as its plain bits, and converts both ways implicitly
 * so it can stand in for int. Each operator decodes both sides, computes with plain ints and
 * encodes the result.
 */
using UnityEngine;

public class SInt
{
    int encoded;

    public static implicit operator SInt(int value)
    {
        return new SInt(value);
    }

    public static implicit operator int(SInt v)
    {
        return v.get();
    }

    public static SInt operator +(SInt x, SInt y) { return new SInt(x.get() + y.get()); }
    public static SInt operator -(SInt x, SInt y) { return new SInt(x.get() - y.get()); }
    public static SInt operator *(SInt x, SInt y) { return new SInt(x.get() * y.get()); }
    /// <summary>
    /// Division or remainder by zero throws DivideByZeroException, as with plain ints.
    /// </summary>
    public static SInt operator /(SInt x, SInt y) { return new SInt(x.get() / y.get()); }
    public static SInt operator %(SInt x, SInt y) { return new SInt(x.get() % y.get()); }

    public SInt()
    {
        setZero();
    }

    public SInt(int value)
    {
        set(value);
    }

    public void setZero()
    {
        set(0);
    }

    /// <summary>
    /// Each bit pair is swapped: even bits get the inverted odd bits of value and odd bits get its
    /// even bits. For value 1 the result is 0x55555557.
    /// </summary>
    public void set(int value)
    {
        encoded = ~(value >> 1) & 0x55555555 | value << 1 & unchecked((int)0xAAAAAAAA);
    }

    public int get()
    {
        // Reverses set: bit 2k comes back from encoded bit 2k+1, and bit 2k+1 from inverted bit
        // 2k. So 0x55555557 decodes to 1.
        return encoded >> 1 & 0x55555555 | ~(encoded << 1) & unchecked((int)0xAAAAAAAA);
    }

    public void add(int value)
    {
        set(get() + value);
    }

    public int getEncoded()
    {
        return encoded;
    }

    public static int encode(int value)
    {
        // The same transform as set, for callers that hold a raw int.
        return ~(value >> 1) & 0x55555555 | value << 1 & unchecked((int)0xAAAAAAAA);
    }

    public static int decode(int encoded)
    {
        return encoded >> 1 & 0x55555555 | ~(encoded << 1) & unchecked((int)0xAAAAAAAA);
    }

    public override string ToString()
    {
        return get().ToString();
    }
}
