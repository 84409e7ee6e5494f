/*
 * Three-state serializable enum; Inactive is zero, hence the default.
 */
using System;

[Serializable]
public enum RoomTier
{
    Inactive,
    Active,
    Locked
}
