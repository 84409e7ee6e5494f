/*
 * Three-state serializable enum; None is zero, hence the default.
 */
using System;

[Serializable]
public enum ShapeKind
{
    None,
    Open,
    Closed
}
