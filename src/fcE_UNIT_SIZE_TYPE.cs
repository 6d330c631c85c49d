/*
 * Nine sized unit classes and NoAgent, numbered 0 to 9; Count is 10.
 */
using UnityEngine;

public enum fcE_UNIT_SIZE_TYPE
{
    Size05 = 0,
    Size07,
    Size09,
    Size10,
    Size12,
    Size15,
    Size20,
    Size25,
    Size30,
    NoAgent,
    Count
} // enum fcE_UNIT_SIZE_TYPE
