/*
 * Floor surface kinds, with NONE first so that it takes the zero default value.
 */
using UnityEngine;

public enum FloorType
{
    NONE,
    FLOOR,
    PLATFORM,
    BALANCE_BEAM
}
