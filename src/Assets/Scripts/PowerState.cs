/*
 * Two-state serializable enum; Off is zero, hence the default.
 */
using System;

[Serializable]
public enum PowerState
{
    Off,
    On
}
