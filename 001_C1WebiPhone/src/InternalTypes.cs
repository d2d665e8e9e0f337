/*
 * Declares internal types: a read-only flag source, an eight-bit combinable flag set and a
 * three-value mode.
 */
using System;

internal interface IFlagProvider
{
    bool Flag
    {
        get;
    }
}

[Flags]
internal enum InternalFlags
{
    None = 0,
    Option1 = 1,
    Option2 = 2,
    Option3 = 4,
    Option4 = 8,
    Option5 = 16,
    Option6 = 32,
    Option7 = 64,
    Option8 = 128
}

internal enum InternalMode
{
    First = 0,
    Second = 1,
    Third = 2
}
