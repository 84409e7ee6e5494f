/*
 * Three-state serializable enum; Inactive is zero, hence the default.
 */
using System;

[Serializable]
public enum SpawnTier
{
    Inactive,
    Active,
    Locked
}
