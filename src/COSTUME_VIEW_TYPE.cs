/*
 * Bit flags for costume parts that can be combined with bitwise OR; ALL is zero, with no bits set.
 */
using System;

[Flags]
public enum COSTUME_VIEW_TYPE : byte
{
    ALL = 0,
    Head = 1 << 0,
    Mask = 1 << 1,
    BackSpine = 1 << 2,
    Body = 1 << 3,
    Weapon = 1 << 4,
}
