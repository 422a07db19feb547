/*
 * Bit flags selecting no axis, X, Y, or both together.
 */
using System;

namespace UnknownProcessor
{
    [Flags]
    public enum AxisSelection
    {
        None = 0,
        X = 1,
        Y = 2,
        Both = X | Y
    }
}
