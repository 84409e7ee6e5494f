/*
 * Three-stage serializable enum; Waiting is zero, hence the default.
 */
using System;

[Serializable]
public enum SpawnStage
{
    Waiting,
    Ready,
    Locked
}
